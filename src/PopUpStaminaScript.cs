/*
 * Shows a stamina store popup. On start it finds its camera, item icon and timer text, may open a
 * one-time hint popup, fills in the GP, stamina and real-money prices, and starts a coroutine that
 * rewrites the remaining stamina time every frame. In Update, a touch that ends is raycast through
 * the popup's own camera, and the name of the object hit picks the action: close, buy stamina with
 * GP, start a store purchase for one of two stamina products, or open the GP popup.
 * Purchase-success handlers only redraw GP and stamina. SetControl must run before Cancel is
 * tapped, because closing sends Resume to that object.
 */
using UnityEngine;
using System.Collections;

public class PopUpStaminaScript : MonoBehaviour {
	
	/// <summary>
	/// GP price of one stamina purchase. SetColorChange uses the same value to dim the GP buy
	/// button, so the look of the button matches what a tap can actually buy.
	/// </summary>
	private const int GP_STAMINA = 1000;	
	/// <summary>
	/// Number of stamina units PurchaseStamina adds for each GP purchase.
	/// </summary>
	private const int STAMINA_COUNT = 1;	
	
	public AudioClip m_sndSelect;
	
	/// <summary>
	/// Controller that gets Resume when this popup closes. It stays null until SetControl is
	/// called.
	/// </summary>
	private GameObject m_objControl;
	private GameObject m_objSmallIcon;
	private TextMesh m_tTextStaminaMin;
	
	private Camera m_cCamera;
	
	// Use this for initialization
	void Start () {
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
		
		m_objSmallIcon =  transform.FindChild("SmallItem").gameObject;
		m_objSmallIcon.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false,(int)ITEM.ITEM_STAMINA);
		m_tTextStaminaMin = transform.FindChild("Time_Remaining").GetComponent<TextMesh>();

		// ChangeStamina also calls SetColorChange, so the GP button is coloured for the GP balance
		// current at start.
		SetIndicate();
		ChangeGp();
		ChangeStamina();
		SetCharge();
		// The coroutine runs for as long as this object lives. It also rewrites the stamina count,
		// so the count stays current even when no purchase event arrives.
		StartCoroutine(ViewStaminaTime());
		
		// Unsubscribed on the Cancel path and in OnDestroy, so no way of destroying this object
		// leaves the handler registered.
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
	}
	
	void OnDestroy()
	{
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
	}
	
	// Update is called once per frame
	void Update () {
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch =  iPhoneToMouse.GetTouch(0);
			
			if(touch.phase == TouchPhase.Ended)
			{
				RaycastHit hit;
				Vector3 touchPos = touch.position;

				Ray ray = m_cCamera.ScreenPointToRay(touchPos);
				if(Physics.Raycast(ray, out hit)) 
				{
					if("Cancel" == hit.collider.gameObject.name)
					{
						m_objControl.SendMessage("Resume");
						Destroy(this.gameObject);
						
						// Detaches from the static purchase event after Destroy is requested. The
						// object goes away at the end of the frame, so the sound below plays on a
						// source of its own that outlives it.
						GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
						
						AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
					}
								
					if("Store_Buy1" == hit.collider.gameObject.name)
					{
						// Equality is allowed: with exactly 1000 GP the purchase goes through and
						// leaves 0.
						if(GP_STAMINA <= GameManager.instance.Gp )
						{
							GameManager.instance.Gp -= GP_STAMINA;
							GameManager.instance.PurchaseStamina( STAMINA_COUNT );
							// Both labels are redrawn after the deduction. For example, 1500 GP
							// drops to 500, and ChangeStamina then dims the GP button because 500
							// is below the price.
							ChangeGp();
							ChangeStamina();
							audio.clip = m_sndSelect;
							audio.Play();
						}
					}						

					if("Store_Buy2" == hit.collider.gameObject.name)
					{
						// Indices 1 and 2 pick the two real-money stamina products, the same
						// indices SetCharge uses for the price labels. Nothing is updated locally
						// here; the counts change when a success handler runs.
						SItem item = GameManager.instance.GetItem((int)ITEM.ITEM_STAMINA, 1);
						GameSetting.instance.PurchaseItem( item.strProductID, "");
						audio.clip = m_sndSelect;
						audio.Play();							
					}


					if("Store_Buy3" == hit.collider.gameObject.name)
					{
						SItem item = GameManager.instance.GetItem((int)ITEM.ITEM_STAMINA, 2);
						GameSetting.instance.PurchaseItem( item.strProductID, "");						
						audio.clip = m_sndSelect;
						audio.Play();							
					}

					if("Charge" == hit.collider.gameObject.name)
					{
						// The GP popup is given this object as its controller. Pause and Resume
						// below switch this script's Update off and on.
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.GP, this.gameObject,"");							
						audio.clip = m_sndSelect;
						audio.Play();							
					}
				}	
			}
		}	
	}	
	
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;		
	}
	
	void SetIndicate()
	{
		if(GameSetting.instance.CanIndicate("INDICATE_OBJECTIVE"))
		{
			GameSetting.instance.SetIndicate("INDICATE_OBJECTIVE",true);	
			PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.POPUP_INDICATE_STAMINA, this.gameObject,string.Empty);
		}			
	}	
		
	// 일시정지 해제.
	void Resume()
	{
		enabled = true;
	}
		
	// 일시정지 시작.
	void Pause()
	{
		enabled = false;
	}
	
	void SetCharge()
	{
		SItem item1 = GameManager.instance.GetItem((int)ITEM.ITEM_STAMINA,1);
		SItem item2 = GameManager.instance.GetItem((int)ITEM.ITEM_STAMINA,2);
		
		// Store_Buy2 shows product index 1 and Store_Buy3 shows index 2, matching the branches in
		// Update.
		GameObject objBuyItem1 = transform.FindChild("Store_Buy2").gameObject;
		GameObject objBuyItem2 = transform.FindChild("Store_Buy3").gameObject;
		
		objBuyItem1.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item1.strPrice);
		objBuyItem2.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item2.strPrice);
	}
	
	/// <summary>
	/// Gives the GP buy row one of two looks depending on affordability: full colour when Gp is at
	/// least GP_STAMINA, otherwise grey text and a half-transparent button.
	/// </summary>
	void SetColorChange()
	{
		GameObject storeObj = transform.FindChild("Store_Buy1").gameObject;
		
		if(GP_STAMINA <= GameManager.instance.Gp)		
		{				
			storeObj.transform.FindChild("Text_Amount").gameObject.renderer.material.color = new Color(1.0f,0.6666667f,0.0f,1);
			storeObj.transform.FindChild("Text_GpPrice").gameObject.renderer.material.color = new Color(1.0f,0.7734f,0.0f,1);
			
			GameObject obj = storeObj.transform.FindChild("Store_Buy").gameObject;

			obj.GetComponent<Sprite>().color = new Color(1,1,1,1);
			obj.GetComponent<Sprite>().SetLeftPixel();
			obj.transform.FindChild("Text_Buy").GetComponent<ExText>()._defaultColor = new Color(1,1,1,1);
			obj.transform.FindChild("Text_Buy").GetComponent<ExText>().SetLanguageText();
			
			obj.transform.FindChild("Text_BuyShadow").GetComponent<ExText>()._defaultColor = new Color(0.0f/255.0f,0.0f/255.0f,0.0f/255.0f,0.5f);
			obj.transform.FindChild("Text_BuyShadow").GetComponent<ExText>().SetLanguageText();
		}
		else
		{
			storeObj.transform.FindChild("Text_Amount").gameObject.renderer.material.color = new Color(0.375f,0.375f,0.375f,1.0f);
			storeObj.transform.FindChild("Text_GpPrice").gameObject.renderer.material.color = new Color(0.375f,0.375f,0.375f,1.0f);
			
			GameObject obj = storeObj.transform.FindChild("Store_Buy").gameObject;

			obj.GetComponent<Sprite>().color = new Color(1.0f,1.0f,1.0f,0.5f);
			obj.GetComponent<Sprite>().SetLeftPixel();
			obj.transform.FindChild("Text_Buy").GetComponent<ExText>()._defaultColor = new Color(0.1875f,0.1875f,0.1875f,0.5f);
			obj.transform.FindChild("Text_Buy").GetComponent<ExText>().SetLanguageText();
			
			obj.transform.FindChild("Text_BuyShadow").GetComponent<ExText>()._defaultColor = new Color(0.0f/255.0f,0.0f/255.0f,0.0f/255.0f,0.5f);
			obj.transform.FindChild("Text_BuyShadow").GetComponent<ExText>().SetLanguageText();
		}
	}	
	
	/// <summary>
	/// Success handlers do nothing but redraw the GP and stamina labels from GameManager.
	/// </summary>
	void consumePurchaseSucceededEvent( GooglePurchase response )
	{
		ChangeGp();
		ChangeStamina();
	}	
	
	void AndroidPurchaseSucceededTstoreEvent( string ProductID )
	{
		ChangeGp();
		ChangeStamina();
	}	
	
	void AndroidPurchaseSucceededEvent( string productId )
	{
		ChangeGp();
		ChangeStamina();
	}	

	void ItemPurchaseSuccessful( StoreKitTransaction transaction )
	{
		ChangeGp();
		ChangeStamina();
	}
		
	void ChangeStamina()
	{
		// The coroutine overwrites this same text every frame, so this write mainly matters for
		// the first frame and for the recolouring that follows.
		m_objSmallIcon.transform.FindChild("Text_ItemText").GetComponent<TextMesh>().text = GameManager.instance.ViewStamina().ToString();
	
		SetColorChange();		
	}
	
	void ChangeGp()
	{
		transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameManager.instance.ViewGp.ToString();
	}

	IEnumerator ViewStaminaTime()
	{
		while(true)
		{
			SetStaminaTime();
			// Waiting for the end of the frame gives exactly one refresh per rendered frame.
			yield return new WaitForEndOfFrame();
		}
	}

	void SetStaminaTime()
	{
		m_tTextStaminaMin.text = GameManager.instance.StaminaTime;
		m_objSmallIcon.transform.FindChild("Text_ItemText").GetComponent<TextMesh>().text = GameManager.instance.ViewStamina().ToString();
	}
}
