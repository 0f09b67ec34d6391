/*
 * Runs a store screen that shows items as a horizontal row of slots the player can scroll by
 * dragging or with arrow buttons, and that buys or equips the item in view. Start builds the
 * slots, fills them through ChangeItem and jumps the row to a random eligible item. After a failed
 * mission it also queues result popups: gun level up, tips, daily quests and achievements. Update
 * either animates a running scroll or reads touch input, never both in one frame. Popups wait in
 * m_arrPopUp and SetPopUp shows one per call; when the queue is empty it refreshes the display and
 * re-enables the script. Google purchase events subscribed in Start refresh the slots.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml.Serialization;


public class StoreManagerScript : MonoBehaviour
{
	/// <summary>
	/// Horizontal finger travel since the drag began. On release, under 6 units in size counts as a
	/// tap; otherwise Scroll may use its sign to pick the snap direction.
	/// </summary>
	private float fDeltaX;
	
	public Camera m_cCamera;      

	public AudioClip m_sndSelect;

	private Vector2 touchPosition;

	/// <summary>
	/// Row position when the current drag or scroll started; drag offsets and scroll targets are
	/// measured from it.
	/// </summary>
	private Vector3 m_vBasePosition;
	/// <summary>
	/// Scroll bounds of the row, set in CreateItemSlot; ButtonScroll clamps targets to them.
	/// </summary>
	private Vector3 m_vLeft;
	private Vector3 m_vRight;
	private Vector3 m_vMove;

	/// <summary>
	/// True while AutoScroll moves the row toward m_vTarget; Update reads no input then, and
	/// Store_Buy and Store_Equip taps are ignored.
	/// </summary>
	private bool m_bScroll = false;
	private float m_fScrollSpeed;
	private float m_fDir;
	private Vector3 m_vTarget;
	
	public GameObject m_objSlot;
	public GameObject m_objSlotGacha;
	public GameObject m_objSmallItem;
	public GameObject m_objBarScroll;
	
	private float m_fTouchTime;
	
	/// <summary>
	/// Indexed by item index; entry 10 stays null because the gacha item gets no slot.
	/// </summary>
	private GameObject[] m_arrItemSlot = new GameObject[(int)ITEM.MAX_ITEM];
	private SItem[] m_arrItemData;
	private SItem m_Item;
	private int m_iSelectItem = 0;
	
	private bool m_bTouch = false;
	
	/// <summary>
	/// Width of one slot: slot spacing, the step of one scroll, and the unit for turning row
	/// position into an item index.
	/// </summary>
	private const float ITEM_INTERVAL=480;
	
	private	const float POPICORN_X = 85.0f;
	private	const float POPICORN_Y = 52.0f;
	
	/// <summary>
	/// Popup queue, shown from the front. AddPopUp keeps it unique and sorted, but SetDaily,
	/// PurchaseFunc and SetItemKill append directly, so a category can appear more than once.
	/// </summary>
	private ArrayList m_arrPopUp = new ArrayList();
	private ArrayList m_arrSmallItem = new ArrayList();
	
	/// <summary>
	/// World position of the first small icon; each further icon sits one SMALLITEM_INTERVAL
	/// further left.
	/// </summary>
	public Vector3 VSmallITem =  new Vector3(376.0f, -21f, -12.0f);
	
	public bool bTestDaily = false;
	public bool bTestGunUpgrade = false;
	public bool bTestTip = false;
	
	/// <summary>
	/// Copied from the last mission's result in Start and read by SetItemKill to queue achievement
	/// popups.
	/// </summary>
	private bool m_bBlitKill = false;
	private bool m_bGranadeKill = false;
	
	private ArrayList m_arrObjective;
	
	private ArrayList m_arrShotGunData = new ArrayList();
	/// <summary>
	/// Kill thresholds, taken in order, one per DAILYQUESTRESULT entry in m_arrPopUp.
	/// </summary>
	private ArrayList m_arrDailyQuest = new ArrayList();
	/// <summary>
	/// ACHIEVEMENTINFO entries, taken in order, one per ACHIEVEMENT_REWARD entry in m_arrPopUp.
	/// </summary>
	private ArrayList m_arrAchievenment = new ArrayList();
	
	/// <summary>
	/// Creates a slot for each item index except 10 at local x = index * 480, so item 3 sits at
	/// 1440. Item 11 moves to 4800 to close the gap. Each slot gets a large icon, and a small one
	/// only when the item has one and is not the gun.
	/// </summary>
	private void CreateItemSlot()
	{
		Time.timeScale = 1.0f;
		Vector3 newPosition = new Vector3(0,0,0);
		
		m_arrItemData = GameManager.instance.ItemData;
		
		for(int i=0;i<(int)ITEM.MAX_ITEM;i++)
		{
			if(i==10)
				continue;
            
            newPosition.x = i * ITEM_INTERVAL;
            if(i==11)
                newPosition.x = (i-1) * ITEM_INTERVAL;
			
			SItem item = m_arrItemData[i];
			
			GameObject gObj = (GameObject)Instantiate(m_objSlot);
			m_arrItemSlot[i] = gObj;
			gObj.transform.parent = transform;
			gObj.transform.localPosition = newPosition;
			
			gObj.transform.FindChild("StoreItem").renderer.material.mainTexture = GameSetting.instance.ItemIconTex(true, item.iType);
			//Check icon exist
			if (GameSetting.instance.HasSmallIcon(item) && item.iType != (int)ITEM.ITEM_GUN) //if gacha item, don't show icon
				gObj.transform.FindChild("StoreItemSmall").renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, item.iType);
			else
				GameManager.instance.SetView(gObj.transform.FindChild("StoreItemSmall").gameObject, false);
			
			// GetPuchaseItem maps a tapped button's parent name back to the item through this
			// name.
			gObj.name = "Slot" + i.ToString();
		}
		
		// The right bound is x 240 and the left bound 4800 (ten slot widths) further left, so the
		// row can move across slot positions 0 to 10.
		m_vRight = new Vector3(240, -168, -1);
		m_vLeft = m_vRight;
		m_vLeft.x -= 4800;
	}
	
	/// <summary>
	/// Keeps the index in range: negatives become 0 and anything at or past MAX_ITEM becomes 11.
	/// Then updates m_Item and sends the index to the scroll bar.
	/// </summary>
	private void SetCurrentItem()
	{
		if(0 > m_iSelectItem)
			m_iSelectItem = 0;
		if((int)ITEM.MAX_ITEM  <= m_iSelectItem)
			m_iSelectItem = 11;

		m_Item = m_arrItemData[m_iSelectItem];
		m_objBarScroll.SendMessage("SetNum", m_iSelectItem);
	}
	
	/// <summary>
	/// For each of the three kill thresholds that today's total crossed during this mission (before
	/// count below it, total at or above it), queues that threshold and one DAILYQUESTRESULT popup.
	/// Nothing is queued when DAILYQUESTRESULT is already waiting, such as from a test flag added
	/// earlier.
	/// </summary>
	private void SetDaily()
	{
		if(!m_arrPopUp.Contains(POPUP_CATEGORY.DAILYQUESTRESULT))
		{
			GameManager.instance.DailyQuestDayCheck();
			int iTotalKill = GameManager.instance.TodayTotalKill;
			int iBeforTotalKill = GameManager.instance.BeforTodayTotalKill;
				
			int QKill300 = (int)DAILYKILLCHECK.KILL_BULLET;
			int QKill600 = (int)DAILYKILLCHECK.KILL_GRENADE;
			int QKill1000 = (int)DAILYKILLCHECK.KILL_GP;
			
			if(iTotalKill >= QKill300 && iBeforTotalKill < QKill300)
			{				
				m_arrDailyQuest.Add(QKill300);
				m_arrPopUp.Add(POPUP_CATEGORY.DAILYQUESTRESULT);
			}				
			if(iTotalKill >= QKill600 && iBeforTotalKill < QKill600)
			{				
				m_arrDailyQuest.Add(QKill600);
				m_arrPopUp.Add(POPUP_CATEGORY.DAILYQUESTRESULT);
			}
			if(iTotalKill >= QKill1000 && iBeforTotalKill < QKill1000)
			{
				m_arrDailyQuest.Add(QKill1000);
				m_arrPopUp.Add(POPUP_CATEGORY.DAILYQUESTRESULT);
			}
		}
	}	
	
	/// <summary>
	/// Adds a category only once and re-sorts, so popups show in enum order rather than in the
	/// order they were added.
	/// </summary>
	private void AddPopUp(POPUP_CATEGORY ePopUp)
	{
		if(!m_arrPopUp.Contains(ePopUp))
		{
			m_arrPopUp.Add(ePopUp);
			m_arrPopUp.Sort();
		}
	}
		
	/// <summary>
	/// Queues popups chosen by the inspector flags, and only when GameManager reports test mode.
	/// </summary>
	private void TestPopUp()
	{
		if (GameManager.instance.Test())
		{
			if (bTestDaily)
				AddPopUp(POPUP_CATEGORY.DAILYQUESTRESULT);
			if (bTestGunUpgrade)
				AddPopUp(POPUP_CATEGORY.GUNLEVELUP);
			if (bTestTip)
				AddPopUp(POPUP_CATEGORY.GAMETIP);
		}
	}		
	
	/// <summary>
	/// Slots must exist before ChangeItem fills them. SetItemPosition moves the row before its
	/// position is saved as the drag base. SetPopUp runs last so it sees every queued popup.
	/// </summary>
	void Start ()
	{
		GameSetting.instance.FadeIn(Camera.main.gameObject);
		CreateItemSlot();
		
		ChangeItem();
		
		m_bScroll = false;
		m_iSelectItem = 0;
		SetItemPosition();
		
		// Save position for move vector
		m_vBasePosition = transform.position;
		
		m_bTouch = false;
		
		GoogleIABManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += ConsumSucceededEvent;
		
		
		if (!GameManager.instance.m_bMissionFailed)
		{
			// The Revenge button is hidden unless the store was entered after a failed mission.
			GameObject revenge = GameObject.Find("Revenge").gameObject;
			GameManager.instance.SetView(revenge, false);
		}
			
		else
		{
			if(!GameSet.instance.m_baAttack)
				AchievementManager.instance.ReportSameCount(ACHIEVEMENT_TYPE.SPECIAL, 0);
			
			// Gun Level Up
			GameManager.instance.MissionFailCount++;
			
			// Levels are read from the total kills before and after adding this mission's kills,
			// before the new total is stored. For example, kills that lift the total across a
			// level boundary make GetLevel differ and queue GUNLEVELUP.
			GunData gun = GunManager.instance.GetGunData("");
			int iMissionKill = ZombieManagerScript.ResultGameData.iCountZombieKill;			
			m_bBlitKill = ZombieManagerScript.ResultGameData.bBlitTimeKill;
			m_bGranadeKill = ZombieManagerScript.ResultGameData.bGrenadeKill;
					
			gun.LoadKill();		
			int iTotalKillNew = gun.TotalKill + iMissionKill;
			int iGunLevelOld = gun.GetLevel(gun.TotalKill);
			int iGunLevelNew = gun.GetLevel( iTotalKillNew );
			
			// Show GUN Level UP Popup
			if (iGunLevelOld < iGunLevelNew)
				AddPopUp(POPUP_CATEGORY.GUNLEVELUP);	
			
			// Set tip
			if (4 >= GameManager.instance.MissionFailCount)
				AddPopUp(POPUP_CATEGORY.GAMETIP);
			
			gun.TotalKill = iTotalKillNew;
			gun.SaveTotalKill();
			
			SetDaily();
		}
		
		m_arrShotGunData.Add("M1014");
		m_arrShotGunData.Add("M870");
		m_arrShotGunData.Add("SPAS-12");
		m_arrShotGunData.Add("AN-94");
		

		ChangeUserMp();
		TestPopUp();
		SetItemKill();
		SetPopUp();
	}
	
	/// <summary>
	/// Re-enables input and shows the next queued popup; when none is left, SetPopUp refreshes the
	/// screen.
	/// </summary>
	private void Resume()
	{
		enabled = true;
		SetPopUp();
	}
	
	/// <summary>
	/// Disabling the component stops Update, so no input is read while paused.
	/// </summary>
	private void Pause()
	{
		enabled = false;
	}
	
	/// <summary>
	/// Destroys the previous small icons and rebuilds them. The stamina, grenade and bullet-time
	/// counts come first. Then every item with a small icon follows, except the gun, walking from
	/// the last index down and using its level-up version.
	/// </summary>
	private void ChanageSmalItem()
	{
		if (0 < m_arrSmallItem.Count)
		{
			for (int i = 0; i < m_arrSmallItem.Count; ++i)
			{						
				GameObject objIcon = (GameObject)m_arrSmallItem[i];
				Destroy(objIcon);
			}
				
			m_arrSmallItem.Clear();
		}
		
		SItem[] itemData = GameManager.instance.ItemData;

		int count = 0;
		GameObject obj = GameObject.Find("Bar_Upper").gameObject;

		
		CreateSmallIcon(ref count, GameManager.instance.Stamina, itemData[(int)ITEM.ITEM_STAMINA]);
		
		CreateSmallIcon(ref count, GameManager.instance.Grenade, itemData[(int)ITEM.ITEM_GRENADE]);
		
		CreateSmallIcon(ref count, GameManager.instance.BlitTime, itemData[(int)ITEM.ITEM_BULLETTIME]);
		
		for (int i = itemData.Length - 1; i > -1; --i)
		{			
			SItem Idata = itemData[i];
			Idata = GameManager.instance.GetLevelUpItem(Idata);
			if (!GameSetting.instance.HasSmallIcon(Idata))
				continue;
			
				if (Idata.iType != (int)ITEM.ITEM_GUN)
				{
					CreateSmallIcon(ref count, Idata.iId, Idata);
				}				
		}
	}
	
	/// <summary>
	/// Places the icon at VSmallITem shifted left by iCount slots, so the third icon (count 2) is
	/// at x 376 - 2 * SMALLITEM_INTERVAL. The position is set in world space before parenting, and
	/// Unity keeps the world position when the parent changes. The count increases for the next
	/// icon.
	/// </summary>
	private void CreateSmallIcon(ref int iCount, int iIConCount, SItem Idata)
	{
		GameObject objBar = GameObject.Find("Bar_Upper").gameObject;
		GameObject objIcon = (GameObject)Instantiate(m_objSmallItem);

		Vector3 vStart = VSmallITem;
		vStart.x -= iCount * GameSetting.SMALLITEM_INTERVAL;
		objIcon.transform.position = vStart;
		
		objIcon.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, Idata.iType);		
		objIcon.transform.parent = objBar.transform;
		
		GameSetting.instance.SetIconCount(Idata, objIcon);
		
		m_arrSmallItem.Add(objIcon);
		
		iCount++;
	}
	
	
	/// <summary>
	/// Shows only the front popup, passing this object to the popup manager; the rest wait for the
	/// next call. Daily-quest and achievement popups also take the front entry of their data list.
	/// </summary>
	private void SetPopUp()
	{		
		if (0 < m_arrPopUp.Count)
		{
			POPUP_CATEGORY ePopUp = (POPUP_CATEGORY)m_arrPopUp[0];
			m_arrPopUp.RemoveAt(0);
			
			GameObject popup = PopUpManager.instance.CreatePopUp(ePopUp, this.gameObject, "");
			if (ePopUp == POPUP_CATEGORY.DAILYQUESTRESULT)
			{
				if (0 < m_arrDailyQuest.Count)
				{
					int iKillCount = (int)m_arrDailyQuest[0];
					m_arrDailyQuest.RemoveAt(0);
					popup.SendMessage("SetKill", iKillCount);
				}
			}
			
			if (ePopUp == POPUP_CATEGORY.ACHIEVEMENT_REWARD)
			{
				if(0 < m_arrAchievenment.Count)
				{
					ACHIEVEMENTINFO Info = (ACHIEVEMENTINFO)m_arrAchievenment[0];
					m_arrAchievenment.RemoveAt(0);
					
					popup.SendMessage("SetAchievement", Info);
				}
			}
		}
		else
		{
			// With the queue empty, the store becomes interactive again: Gp text and slots are
			// refreshed and the script re-enabled.
			ChangeUserMp();
			ChangeItem();
			
			SetScript(true);
			
			if (GameManager.instance.m_bMissionFailed)
			{
				AppAdManager.instance.Init();
				ShowChartBoost();
			}
		}
	}
	
	/// <summary>
	/// Enables or disables this component. Turning it on refreshes the slots and rebuilds the ad,
	/// passing 30 rather than 0 as the first argument after a failed mission.
	/// </summary>
	private void SetScript(bool bOn)
	{
		StoreManagerScript script = GetComponent("StoreManagerScript") as StoreManagerScript;
		script.enabled = bOn;
		
		if (bOn)
		{
			ChangeItem();
			
			GameSetting.instance.DestoryAd();
			if (!GameManager.instance.m_bMissionFailed)
				GameSetting.instance.Ad(0, false);
			else
				GameSetting.instance.Ad(30f, false);
		}
	}
	
	private void ChangeUserMp()
	{
		TextMesh tText = GameObject.Find("Text_NumGp").GetComponent<TextMesh>();
		tText.text = GameManager.instance.ViewGp.ToString();
	}
	
	void OnDestroy()
	{
		// Handlers are added in Start and removed only when the store goes away, so a Pause
		// (disable) and Resume keeps purchase events arriving.
		GoogleIABManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= ConsumSucceededEvent;
	}
	
	/// <summary>
	/// Reports the item achievement and marks the item purchased and equipped, as a bought
	/// non-consumable starts equipped.
	/// </summary>
	void SuccesNonConsumable(SItem sItem)
	{
		AchievementManager.instance.ReportSameCount(ACHIEVEMENT_TYPE.ITEM, sItem.iType);
		sItem.Purchased = true;
		sItem.Equip = true;
	}
	
	void ItemPurchaseSuccessful(StoreKitTransaction transaction)
	{
	}
	
	/// <summary>
	/// Only non-consumables refresh here; consumable purchases refresh when ConsumSucceededEvent
	/// reports the consumption.
	/// </summary>
	private void AndroidPurchaseSucceededEvent( GooglePurchase response )
	{
		if (!GameManager.instance.GetIdItem(response.productId).bConsume)
			PurchaseSucceededEvent(response.productId);
	}
	
	private void ConsumSucceededEvent( GooglePurchase response )
	{
		ChangeItem();
		SetCurrentItem();
	}
		
	void PurchaseSucceededEvent(string productId)
	{
		ChangeItem();
		SetCurrentItem();
	}
	
	
	/// <summary>
	/// Collects indices of items that can be featured: consumables, unpurchased items, or every
	/// item while the mission-item ad flag is set. It then picks one at random and scrolls the row
	/// to it.
	/// </summary>
	private void SetItemPosition()
	{
		ArrayList arr = new ArrayList();
		for(int i=0;i<m_arrItemData.Length;i++)
		{
			SItem item = m_arrItemData[i];
			if(item.bConsume)
				arr.Add(i);
			else if(GameSetting.instance.m_bMissionItemAD)
				arr.Add(i);
			else if(!item.Purchased)
				arr.Add(i);
		}
		
		// The upper bound is exclusive for integers, so every eligible item can be picked at
		// random. An empty list makes arr[iPick] throw.
		int iPick = UnityEngine.Random.RandomRange(0, arr.Count);		
		if (GameSetting.instance.m_bMissionItemAD)
		{
			// The flag forces a fixed pick, used as a position in the eligible list, and is
			// cleared so it applies only once.
			iPick = GameSetting.instance.m_iMissionImteAD;
			GameSetting.instance.m_bMissionItemAD = false;			
		}
		
		m_iSelectItem = (int)arr[iPick];
		// The gacha item (10) has no slot; the slot in its place shows item 11.
		if(10 == m_iSelectItem)
			m_iSelectItem = 11;
		
		Vector3 newPos = transform.position;
		// Moves the row left by one slot width per slot position so the chosen slot is in view;
		// item 11 sits at position 10.
		newPos.x -= (ITEM_INTERVAL * Math.Min(m_iSelectItem, 10));
		transform.position = newPos;
		
		SetCurrentItem();
	}
	
	
	/// <summary>
	/// An unpurchased item is granted at once in test mode and sent to the store purchase
	/// otherwise. A purchased one only flips its equip state.
	/// </summary>
	private void ItemNonConsume()
	{
		if(!m_Item.Purchased)
		{
			if (GameManager.instance.Test())
			{
				SuccesNonConsumable(m_Item);
				
				ChangeItem();
				SetCurrentItem();
			}
			else
                GameSetting.instance.PurchaseItem(m_Item.strProductID, "");
		}
		else
		{
			m_Item.Equip = !m_Item.Equip;
		}
	}

	/// <summary>
	/// Rewrites every slot from the current item data and rebuilds the small icons at the end. Each
	/// call first hides the sold-out text, Gp marker, amount and equip texts, so no state is kept
	/// from an earlier refresh.
	/// </summary>
	void ChangeItem()
	{
		m_arrItemData = GameManager.instance.ItemData;
		
		for(int i=0;i<(int)ITEM.MAX_ITEM;i++)
		{
			if(i==10)
				continue;
			
			// Gacha Item is not shown //
			
			SItem item = m_arrItemData[i];
			
			GameObject gObj = m_arrItemSlot[i];
			
			ExText ExText_ItemName = gObj.transform.FindChild("Text_ItemName").GetComponent<ExText>();
			ExText_ItemName.SetText(Language.Get( item.strName));			 
			
			ExText ExText_ItemPrice = gObj.transform.FindChild("Text_ItemPrice").GetComponent<ExText>();
			gObj.transform.FindChild("Text_SoldOut").renderer.enabled = false;
			gObj.transform.FindChild("Gp").renderer.enabled = false;
			// Only the three Gp-priced consumables show the Gp marker.
			if (i == (int)ITEM.ITEM_BULLETTIME || i == (int)ITEM.ITEM_GRENADE || i == (int)ITEM.ITEM_STAMINA)
				gObj.transform.FindChild("Gp").renderer.enabled = true;
			
			ExText_ItemPrice.SetText(item.strPrice);
			
			// Consumables hide the price text.
			GameManager.instance.SetView(gObj.transform.FindChild("Text_ItemPrice").gameObject, !item.bConsume);			
			
			GameObject Store_Equip = gObj.transform.FindChild("Store_Equip").gameObject;
			GameManager.instance.SetView(Store_Equip, item.Equip);
			
			// sequence : Store_Buy - Store_Equip - Nothing - Special
			
			GameObject Text_Amount = gObj.transform.FindChild("Text_Amount").gameObject;
			Text_Amount.renderer.enabled = false;
			
			// Here is the equip part
			GameObject Text_Equip = gObj.transform.FindChild("Text_Equip").gameObject;
			Text_Equip.renderer.enabled = false;
			GameObject Text_EquipShadow = gObj.transform.FindChild("Text_EquipShadow").gameObject;
			Text_EquipShadow.renderer.enabled = false;
			
			// Five description lines come from localization keys item.Address plus 1 to 5, and
			// each shadow gets the same text.
			for(int s=1;s<=5;s++)
			{
				ExText ExText_Item = gObj.transform.FindChild("Text_Item" + s.ToString()).GetComponent<ExText>();
				ExText ExText_ItemShadow = gObj.transform.FindChild("Text_Item" + s.ToString() + "Shadow").GetComponent<ExText>();				
				
				ExText_Item.SetText(Language.Get(item.Address+s.ToString()));
				ExText_ItemShadow.SetText(Language.Get(item.Address+s.ToString()));
			}
			
			GameObject Store_Buy = gObj.transform.FindChild("Store_Buy").gameObject;
			
			GameObject BadgePosition = Store_Buy.transform.FindChild("BadgePosition").gameObject;
			// Badge shows how many the current Gp can buy: Gp 250 at price 100 gives 2. Zero hides
			// the badge, and counts above MAXVIEW_BADGE are capped.
			if(item.iType == (int)ITEM.ITEM_BULLETTIME || item.iType == (int)ITEM.ITEM_GRENADE || item.iType == (int)ITEM.ITEM_STAMINA)
			{
				int iGp = GameManager.instance.Gp;
				int iPrice = 0;
				if (item.iType == (int)ITEM.ITEM_BULLETTIME)
					iPrice = GameSetting.GP_BULLETTIME;
				else if(item.iType ==(int)ITEM.ITEM_STAMINA)
					iPrice = GameSetting.GP_STAMINA;
				else 
					iPrice= GameSetting.GP_GRENADE;
				int iCount = iGp / iPrice;
				
				GameObject Badge000 = BadgePosition.transform.FindChild("Badge000").gameObject;
				// Shown again once the Gp covers one, after an earlier refresh hid it.
				GameManager.instance.SetView(Badge000, true);
				
				if (0 >= iCount)
				{
					iCount = 0;
					GameManager.instance.SetView(Badge000, false);
				}
				else if (GameSetting.MAXVIEW_BADGE < iCount)
					iCount = GameSetting.MAXVIEW_BADGE;
				
				Badge000.transform.localPosition = new Vector3(0, 0, 0);
				Badge000.transform.localScale = new Vector3(0.75f, 0.75f, 1);
				
				TextMesh Text_NumBadge = Badge000.transform.FindChild("Text_NumBadge").GetComponent<TextMesh>();
				Text_NumBadge.text = iCount.ToString();
			}
			else
			{
				GameManager.instance.SetView(BadgePosition, false);
			}
			
			// Non-consumables are judged by their level-up version. The gun hides the equip button
			// and shows Text_Equip; other items show the button labelled equip or unequip.
			if(!item.bConsume)
			{
				item = GameManager.instance.GetLevelUpItem(item);
				if(item.Purchased)
				{
					ExText ExText_Eequip = Store_Equip.transform.FindChild("Text_Equip").GetComponent<ExText>();
					ExText ExText_EequipShadow = Store_Equip.transform.FindChild("Text_EquipShadow").GetComponent<ExText>();

					if (item.iType == (int)ITEM.ITEM_GUN)
					{							
						GameManager.instance.SetView(Store_Equip, false);
						Text_Equip.renderer.enabled = true;
					}
					else
					{
						GameManager.instance.SetView(Store_Equip, true);
						
						Text_Equip.renderer.enabled = item.Equip;
						Text_EquipShadow.renderer.enabled = item.Equip;
						
						if(item.Equip)
						{
							ExText_Eequip.SetText(Language.Get("store_unequip"));
							ExText_EequipShadow.SetText(Language.Get("store_unequip"));
						}
						else
						{
							ExText_Eequip.SetText(Language.Get("store_equip"));
							ExText_EequipShadow.SetText(Language.Get("store_equip"));
						}
					} 
										
					// A purchased item shows sold out when it has no level-up, or when it is
					// already at max level.
					if(!GameSetting.instance.IsLevelUpItem(item))
					{
						GameManager.instance.SetView(gObj.transform.FindChild("Store_Buy").gameObject, false);
						gObj.transform.FindChild("Text_SoldOut").renderer.enabled = true;

						GameManager.instance.SetView(ExText_ItemPrice.gameObject, false);
					}
					else if(GameSetting.instance.IsMaxLevel(item))
					{
						GameManager.instance.SetView(gObj.transform.FindChild("Store_Buy").gameObject, false);
						gObj.transform.FindChild("Text_SoldOut").renderer.enabled = true;
						GameManager.instance.SetView(ExText_ItemPrice.gameObject, false);
					}
				}
			}
		}
		ChanageSmalItem();
	}
	
	/// <summary>
	/// Picks the snap direction after a drag. By default the row returns toward the start of the
	/// drag, by which side of it the row ended on. When it rests more than 2 units off the slot
	/// grid, the drag direction decides instead. For example, 1000 units from m_vLeft gives 1000 %
	/// 480 = 40.
	/// </summary>
	void Scroll()
	{
		if(m_bScroll) return;
		m_bScroll = true;
		
		float fDist = Mathf.Abs(transform.position.x-m_vLeft.x) % ITEM_INTERVAL;
		m_fDir = transform.position.x > m_vBasePosition.x? 1.0f : -1.0f;

		if(m_fTouchTime+0.8f > 0.15f
		   && 2.0f < fDist)
		{
			if(fDeltaX > 0) m_fDir = 1.0f;
			else m_fDir = -1.0f;
		}
		
		ButtonScroll();
	}
	
	/// <summary>
	/// Moves the row at m_fScrollSpeed toward m_vTarget. On reaching or passing it, the row snaps
	/// exactly onto the target and the scroll ends.
	/// </summary>
	void AutoScroll()
	{
		if(m_bScroll)
		{
			Vector3 vec = transform.position;
			
			vec.x += m_fScrollSpeed * Time.deltaTime * m_fDir;
			
			if(m_fDir > 0 ? vec.x >= m_vTarget.x : vec.x <= m_vTarget.x)
			{
				m_bScroll = false;
				vec.x=m_vTarget.x;
			}
			
			transform.position = vec;
		}
	}
	
	/// <summary>
	/// Targets one slot from the base position, clamped into the bounds. Clamping turns the
	/// direction toward the target, so a row dragged past an end comes back.
	/// </summary>
	void ButtonScroll()
	{
		m_vTarget = m_vBasePosition;
		
		if(m_fDir == 1)
			m_vTarget.x += ITEM_INTERVAL;
		else
			m_vTarget.x -= ITEM_INTERVAL;
		
		if(m_vLeft.x > m_vTarget.x)
		{
			m_vTarget.x = m_vLeft.x;
			m_fDir = 1.0f;
		}
		if(m_vRight.x < m_vTarget.x)
		{
			m_vTarget.x = m_vRight.x;
			m_fDir = -1.0f;
		}
		
		// Index counts slots right to left from m_vRight: a target 960 left of m_vRight gives item
		// 2. Position 10 shows item 11, as the gacha item 10 has no slot.
		m_iSelectItem = Mathf.Abs((int)((m_vTarget.x - m_vRight.x) / ITEM_INTERVAL));
		if(10 == m_iSelectItem)
			m_iSelectItem = 11;
		
		// Speed chosen so the remaining distance takes SCROLL_MOVETIME: a full 480-unit step moves
		// at 480 / SCROLL_MOVETIME per second.
		m_fScrollSpeed = Mathf.Abs(m_vTarget.x - transform.position.x) / GameSetting.SCROLL_MOVETIME;

		SetCurrentItem();
	}
	
	float m_fPurchaseTime;
	private void PurchaseFunc(SItem sSelectItem)
	{
		m_Item = sSelectItem;
		
		if(!sSelectItem.bConsume)
		{
			ItemNonConsume();
		}
		else
		{
			// For pop up popkon
			if(sSelectItem.iType == (int)ITEM.ITEM_BULLETTIME)
				m_arrPopUp.Add(POPUP_CATEGORY.BULLETTIME);
			else if (sSelectItem.iType == (int)ITEM.ITEM_GP)
				m_arrPopUp.Add(POPUP_CATEGORY.GP);
			else if(sSelectItem.iType == (int)ITEM.ITEM_GRENADE)
				m_arrPopUp.Add(POPUP_CATEGORY.GRENADE);				
			else if(sSelectItem.iType == (int)ITEM.ITEM_STAMINA)
				m_arrPopUp.Add(POPUP_CATEGORY.STAMINA);
			
			SetPopUp();
		}
	}
		
	/// <summary>
	/// Finds the item whose slot name matches the tapped button's parent; an unmatched name returns
	/// item 0.
	/// </summary>
	private SItem GetPuchaseItem(string strParent)
	{
		SItem sItem = m_arrItemData[0];
		string[] strParents = { "Slot0", "Slot1","Slot2","Slot3","Slot4" ,"Slot5","Slot6","Slot7","Slot8","Slot9" ,"Slot10","Slot11"};
		
		for(int i=0;i<(int)ITEM.MAX_ITEM;i++)
		{
			if(strParent == strParents[i])
			{
				return m_arrItemData[i];
			}
		}
		
		return sItem;
	}
	
	void Quit()
	{
		if(!GameManager.instance.m_bMissionFailed)
		{
			// The coroutine receives the previous scene name before it is overwritten with
			// "store".
			StartCoroutine(GameSetting.instance.NextLevel(m_cCamera.gameObject, GameSetting.instance.S_PRESCENE, null));
			GameSetting.instance.S_PRESCENE = "store";
		}
		else
			StartCoroutine(GameSetting.instance.NextLevel(m_cCamera.gameObject, "mission", null));

		// Cleared on either path, so the next store visit is treated as not coming from a failed
		// mission.
		GameManager.instance.m_bMissionFailed = false;
	}

	/// <summary>
	/// Escape quits. A touch that begins on an arrow starts a one-slot scroll at once; any other
	/// touch starts a drag. Moves drag the row horizontally from the base position. Release treats
	/// small movement as a tap on a button and larger movement as a snap.
	/// </summary>
	void UpdateInput()
	{					
		// Press android quit button
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}

		if (0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos iTouch = iPhoneToMouse.GetTouch(0);
			if( iTouch.phase == TouchPhase.Began)
			{	
				RaycastHit hit;
				Ray ray = m_cCamera.ScreenPointToRay(iTouch.position);
				if(Physics.Raycast(ray, out hit))
				{
					Camera.main.audio.clip = m_sndSelect;
					Camera.main.audio.Play();
					
					string strName = hit.collider.gameObject.name;
					
					if("Arrow_Left" == strName)
					{
						m_vBasePosition = transform.position;
						m_bScroll = true;
						m_fDir = -1.0f;
						ButtonScroll();
						
						return;
					}
					else if("Arrow_Right" == strName)
					{
						m_vBasePosition = transform.position;
						m_bScroll = true;
						m_fDir = 1.0f;
						ButtonScroll();
						
						return;
					}
				}
				
				touchPosition = iTouch.position;
				SetTouch();
			}
			
			if( iTouch.phase == TouchPhase.Moved )
			{
				if(m_bTouch)
				{
					fDeltaX = iTouch.position.x - touchPosition.x;
					
					m_vMove = m_vBasePosition + new Vector3(fDeltaX,0.0f);
					transform.position = m_vMove;
				}
				else
				{
					// A Moved touch without a recorded start begins a drag here.
					touchPosition = iTouch.position;
					SetTouch();
				}
			}
			
			if( iTouch.phase == TouchPhase.Ended)
			{
				if(m_bTouch)
					m_bTouch = false;
				else
					return;

				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(iTouch.position);
				// Under 6 units of travel counts as a tap.
				if(6 > Mathf.Abs(fDeltaX))
				{
					if(Physics.Raycast(ray, out hit))
					{
						Camera.main.audio.clip = m_sndSelect;
						Camera.main.audio.Play();
						
						string strName = hit.collider.gameObject.name;
						
						if("Store_Buy" == strName)
						{					
							string strParent = hit.collider.gameObject.transform.parent.name;
					
							SItem sSelectItem = GetPuchaseItem(strParent);
							
							if(!m_bScroll)
							{
								m_fPurchaseTime = 0;
								PurchaseFunc(sSelectItem);
								ChangeItem();
							}
						}
						else if("Store_Equip" == strName)
						{
							// Equip acts on the level-up version of the selected item, not the
							// tapped slot; the slots refresh only when it is purchased.
							if(!m_bScroll)								
							{
								SItem Item = GameManager.instance.GetLevelUpItem(m_Item);
								Item.Equip = !Item.Equip;
								
								if (Item.Purchased)
									ChangeItem();
							}
						}
						else if("Revenge" == strName)
						{
							StartCoroutine(GameSetting.instance.NextLevel(Camera.main.gameObject, "Game1", gameObject));
						}
						else if("Quit" == strName)
						{
							Quit();
						}
					}
				}
				else
				{
					Scroll();
				}
			}
		}
	}
	
	/// <summary>
	/// Starts a drag: clears travel, records the row position as base and stops any scroll.
	/// </summary>
	void SetTouch()
	{
		fDeltaX = 0f;
		m_vBasePosition = transform.position;
		m_bScroll = false;
		m_fTouchTime = 0.15f;
		m_bTouch = true;	
	}
	
	/// <summary>
	/// While a scroll animates, input is skipped, so touches during it are lost.
	/// </summary>
	void Update ()
	{
		if(m_bScroll)
		{
			AutoScroll();
			return;
		}
		
		UpdateInput();
	}
	
	/// <summary>
	/// Takes the ITEMKILL achievements, using entry 1 for a bullet-time kill and entry 0 for a
	/// grenade kill. They are appended unsorted, after popups already queued.
	/// </summary>
	private void SetItemKill()
	{
		//item based kill count
		ArrayList arr = AchievementManager.instance.GetAchieveData(ACHIEVEMENT_TYPE.ITEMKILL);
		
		if(m_bBlitKill)
		{
			ACHIEVEMENTINFO Info = (ACHIEVEMENTINFO)arr[1];
			m_arrAchievenment.Add(Info);
			m_arrPopUp.Add(POPUP_CATEGORY.ACHIEVEMENT_REWARD);
		}
		
		if(m_bGranadeKill)
		{
			ACHIEVEMENTINFO Info = (ACHIEVEMENTINFO)arr[0];
			m_arrAchievenment.Add(Info);
			m_arrPopUp.Add(POPUP_CATEGORY.ACHIEVEMENT_REWARD);
		}
	}
	
	private void ShowChartBoost()
	{
	}
}	
