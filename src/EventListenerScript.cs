/*
 * Turns in-app billing and native dialog callbacks into game state. On Awake the object survives
 * scene loads and subscribes its handlers to static events. When billing is supported and the
 * internet is reachable, it queries the inventory for every product ID in GameManager.AllItem.
 * Each owned item is then either batched for consumption or granted at once. Purchases go through
 * PurchaseSucceededEvent, which turns on ad-free mode, grants non-consumables directly and sends
 * consumables to be consumed. Consumable amounts are credited only in the consume callback.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Json;

public class EventListenerScript : MonoBehaviour
{
	public GameObject m_oFeedBonus;
	/// <summary>
	/// Raised with the product ID after a purchase is handled, and skipped when nothing is
	/// subscribed.
	/// </summary>
	public static event Action<string> PurchasedViewEvent;

	private void Awake() {
		// Keeps this object and its static-event subscriptions alive across scene changes, so
		// billing callbacks still reach a listener.
		DontDestroyOnLoad (this);
		AddEventListnerAndroid();
	}

	void AddEventListnerAndroid()
	{
		GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += AndroidConsumSucceededEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		EtceteraManager.twoFieldPromptTextEntered += twoFieldPromptTextEntered;
	}

	/// <summary>
	/// Removes each handler that AddEventListnerAndroid adds, so the two lists must stay in step.
	/// </summary>
	void Disable()
	{
		GoogleIABManager.billingSupportedEvent -= BillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= BillingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= AndroidConsumSucceededEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		EtceteraManager.twoFieldPromptTextEntered -= twoFieldPromptTextEntered;
	}

	void twoFieldPromptTextEntered(string textOne,string textTwo)
	{
	}

	void queryInventorySucceededEvent( List<GooglePurchase> purchaseInfo, List<GoogleSkuInfo> skuInfo )
	{
		// Consumables found in the inventory are consumed together in one call, while
		// non-consumables are granted again right away through PurchaseSucceededEvent.
		List<string> consumeList = new List<string>();
		for(int i = 0;i < purchaseInfo.Count ; i++)
		{
			if(GameManager.instance.GetIdItem(purchaseInfo[i].productId).bConsume)
				consumeList.Add(purchaseInfo[i].productId);
			else
				PurchaseSucceededEvent(purchaseInfo[i].productId);
		}

		// consumeList can be empty, and is then passed as an empty array.
		GoogleIAB.consumeProducts(consumeList.ToArray());
	}

	void AndroidConsumSucceededEvent(GooglePurchase response)
	{
		SItem sItem = GameManager.instance.GetIdItem(response.productId);
		
		// Credits the item only when it is marked consumable, so a consume callback for any other
		// product grants nothing.
		if(sItem.bConsume)
			SuccesConsumable(sItem);
	}

	void AndroidPurchaseSucceededEvent(GooglePurchase response)
	{
		PurchaseSucceededEvent(response.productId);
	}
	void AndroidPurchaseTstoreSucceededEvent(string productId)
	{
		PurchaseSucceededEvent (productId);
	}
	void BillingSupportedEvent()
	{
		// With no internet, items are disabled and no inventory query is made.
		if(!GameSetting.instance.CanInternet())
		{
			GameSetting.instance.CAN_ITEM = false;
			return;
		}

		GameSetting.instance.CAN_ITEM = true;
		// If AllItem holds three items, listItem holds their three product IDs in the same order.
		ArrayList allItem = GameManager.instance.AllItem;
		string[] listItem = new string[allItem.Count];
		for(int i = 0;i < allItem.Count;i++)
		{
			SItem sItem = (SItem)allItem[i];
			listItem[i]=sItem.strProductID;
		}
		
		GoogleIAB.queryInventory(listItem);
	}

	void BillingNotSupportedEvent( string respones )
	{
		GameSetting.instance.CAN_ITEM = false;
	}

	void PurchaseSucceededEvent(string productId)
	{
		SItem sItem = GameManager.instance.GetIdItem(productId); 
		// Every successful purchase, consumable or not, turns on ad-free mode and removes ads.
		GameSetting.instance.ADFREE = true;
		GameSetting.instance.DestoryAd();
		if(!sItem.bConsume)
		{
			SuccesNonConsumable(sItem);
		}
		else
		{
			// Consumables are not credited here; SuccesConsumable adds the amount once consumption
			// succeeds.
			GoogleIAB.consumeProduct(productId);
		}

		if(PurchasedViewEvent != null)
			PurchasedViewEvent(productId);
	}

	void SuccesConsumable(SItem sItem)
	{
		// Adds iPurchaseCount to the matching counter: a GP item with iPurchaseCount 500 raises Gp
		// by 500. Item types other than these four add nothing.
		if(sItem.iType == (int)ITEM.ITEM_BULLETTIME)
		{
			GameManager.instance.BlitTime += sItem.iPurchaseCount;
		}
		else if(sItem.iType == (int)ITEM.ITEM_GP)
		{
			GameManager.instance.Gp += sItem.iPurchaseCount;
		}
		else if(sItem.iType == (int)ITEM.ITEM_GRENADE)
		{
			GameManager.instance.Grenade += sItem.iPurchaseCount;
		}
		else if(sItem.iType == (int)ITEM.ITEM_STAMINA)
		{
			GameManager.instance.PurchaseStamina(sItem.iPurchaseCount);
		}
	}

	void SuccesNonConsumable(SItem sItem)
	{
		if(sItem.iType == (int)ITEM.ITEM_GUN)
		{
			GunData gunData = GunManager.instance.GetCashGunData(sItem.iId);
			// The Purchase flag stops a repeated success for an owned gun from raising its tier's
			// purchase count again.
			if(!gunData.Purchase)
			{
				int iPurchaseCount = GunManager.instance.GetGunPurchaseCount(gunData.iTier);
				iPurchaseCount ++;
				gunData.Purchase =true;
				gunData.LoadKill();
				gunData.TotalKill = 10000;
				gunData.SaveTotalKill();
				GunManager.instance.SetGunPurchaseCount(gunData.iTier,iPurchaseCount);
				AchievementManager.instance.AllGunPurchaseCheak();
			}

		}

		// Unlike the gun branch, these flags and the achievement report run on every call,
		// including repeats.
		sItem.Purchased =true;
		sItem.Equip = true;
		AchievementManager.instance.ReportSameCount(ACHIEVEMENT_TYPE.ITEM,sItem.iType);
	}

	void alertButtonClickedEvent(string positiveButton)
	{
		if(Language.Get("popup_quityes") == positiveButton) {
			// Click을 통해 종료 가능하도록 
			Application.Quit();
		}
	}

	void SetGameCenterId() {
		GameSetting.instance.ACCOUNT_NAME = GameCenterBinding.playerAlias();
		StartCoroutine( SetMyIp() );
	}
	
	IEnumerator SetMyIp() {
		WWW www = new WWW(NetworkManager.instance.strIpMyIpAdress);
		yield return www;
		
		// Uses the first dotted-number match in the response. If there is no match or the request
		// fails, it falls back to the first address resolved for the local host name.
		if (www.error==null) {
			string strDownloadString = www.text;
			// Each part may have zero digits, so a bare "..." also matches.
			string getIpRegex = @"\d*\.\d*\.\d*\.\d*";
			System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(getIpRegex);
			System.Text.RegularExpressions.Match m = r.Match(strDownloadString);
			if (m.Success) {
				NetworkManager.instance.strMyIp         = m.Value;
			} else {
				NetworkManager.instance.strMyIp		= Dns.Resolve(Dns.GetHostName()).AddressList[0].ToString();	
			}
		} else {
			NetworkManager.instance.strMyIp = Dns.Resolve(Dns.GetHostName()).AddressList[0].ToString();	
		}
		
		// Login starts only after strMyIp has been set, whichever branch set it.
		NetworkManager.instance.LogIn();
		NetworkManager.instance.m_bAccountLogin = true;
		
	}
	
	void ItemPurchaseSuccessful(StoreKitTransaction transaction) {
	}

	void ItemPurchaseFail(string strMessage)
	{
		EtceteraBinding.showAlertWithTitleMessageAndButton("ItemPurchaseFail", strMessage, Language.Get("update_yes"));
		EtceteraBinding.hideActivityView();
	}

	void ItemPurchaseCancel(string strMessage)
	{
		EtceteraBinding.hideActivityView();
	}

	void restoreTransactionsFailed(string error)
	{
		EtceteraBinding.showAlertWithTitleMessageAndButton(Language.Get("popup_datatransfail") , error, Language.Get("update_yes"));
	}

	void restoreTransactionsFinished()
	{
		EtceteraBinding.showAlertWithTitleMessageAndButton(Language.Get("select_datatrans1") + Language.Get("select_datatrans2"), Language.Get("popup_datatransFinished"), Language.Get("update_yes"));
		// The data transfer is marked done before PurchaseCheck runs.
		GameSetting.instance.DataTrans = true;
		PurchaseCheck();
	}

	void PurchaseCheck()
	{
	}
}
