/*
 * Runs the grenade shop popup. Start caches the child camera and the SmallItem icon, fills three
 * store prices, the GP label and the grenade count, then subscribes to the Google consume event.
 * Update raycasts each finished tap from the child camera: Store_Buy1 trades GP_GREMADE GP for
 * GRENADE_COUNT grenades, Store_Buy2 to Store_Buy4 buy grenade item index 1 to 3, Charge opens the
 * GP popup and Cancel closes. Every purchase path ends in ChangeGp and ChangeGrenade, which
 * recolors the GP button for the balance.
 */
using UnityEngine;

public class PopUpGrenadeScript : MonoBehaviour {

	/// <summary>
	/// Used both for the Store_Buy1 purchase check and for SetColorChange, so the button state and
	/// the purchase rule agree: 15000 GP buys GRENADE_COUNT, which is 5.
	/// </summary>
	private const int GP_GREMADE		= 15000;	// 수류탄 GP
	private const int GRENADE_COUNT 	= 5;		// 획득 수류탄 갯수
	
	/// <summary>
	/// Set through SetControl. The Cancel branch sends it "Resume", so it must be set before Cancel
	/// can be tapped.
	/// </summary>
	private GameObject  m_objControl;			// 컨트롤 오브젝트
	private Camera		m_cCamera;				// 카메라
	private GameObject m_objSmallIcon;			// 내 아이템 표시 객체
	public AudioClip 	m_sndSelect;			// 선택 효과음
	// Use this for initialization
	void Start()
	{	
		// 카메라 초기화
		m_cCamera 		= transform.FindChild("Camera").GetComponent<Camera>();
		
		// 작은 아이템 객체 초기화
		m_objSmallIcon	 = transform.FindChild("SmallItem").gameObject;
		
		// 타이머 오브젝트의 텍스쳐를 변경
		m_objSmallIcon.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, (int)ITEM.ITEM_GRENADE);		
		
		// 가격 설정
		SetCharge();
		
		//현재 GP 텍스트를 수정해줍니다.
		ChangeGp();
		
		// 아이템 개수 텍스트 수정
		ChangeGrenade();
		
		// 구매 성공시 호출되는 부분입니다. 
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
	}
	
	/// <summary>
	/// Re-enables Update. PopUpGpScript's Quit sends "Resume" to its control object, which can be
	/// this popup when it is opened through Charge.
	/// </summary>
	private void Resume()
	{
		this.enabled = true;
	}
	
	/// <summary>
	/// While the component is disabled, Update does not run, so taps on this popup are ignored.
	/// </summary>
	private void Pause()
	{
		this.enabled = false;
	}

	// 가격 설정
	void SetCharge()
	{
		// 아이템에 가격값을 끌어와 줍니다.
		SItem item1 = GameManager.instance.GetItem((int)ITEM.ITEM_GRENADE, 1);
		// Grenade indexes 1 to 3 feed Store_Buy2 to Store_Buy4, one button higher because
		// Store_Buy1 is the GP exchange. Update buys with the same offset.
		SItem item2 = GameManager.instance.GetItem((int)ITEM.ITEM_GRENADE, 2);
		SItem item3 = GameManager.instance.GetItem((int)ITEM.ITEM_GRENADE, 3);
		
		//2,3,4값을 설정해줍니다(수량에 대해)
		GameObject objBuyItem1 	= transform.FindChild("Store_Buy2").gameObject;
		GameObject objBuyItem2 	= transform.FindChild("Store_Buy3").gameObject;
		GameObject objBuyItem3 	= transform.FindChild("Store_Buy4").gameObject;
		
		objBuyItem1.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item1.strPrice);
		objBuyItem2.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item2.strPrice);
		objBuyItem3.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item3.strPrice);
	}
	
	// 색구분 변경
	void SetColorChange()
	{
		GameObject obj 		= transform.FindChild("Store_Buy1").gameObject;
		
		// Same test as the Store_Buy1 branch in Update. For example, Gp 14999 greys the button and
		// 15000 lights it.
		if(GP_GREMADE <= GameManager.instance.Gp)
		{
			// - Color 변경 
			obj.transform.FindChild("Text_Amount").gameObject.renderer.material.color 	= new Color(255f / 255f, 170f / 255f, 0f / 255f, 1f);
			obj.transform.FindChild("Text_GpPrice").gameObject.renderer.material.color 	= new Color(255f / 255f, 0.7734f, 0f / 255f, 1f);
			
			GameObject objBuy = obj.transform.FindChild("Store_Buy").gameObject;
			
			objBuy.GetComponent<Sprite>().color 												= new Color(255f / 255f, 255f / 255f, 255f / 255f, 1.00f);
			objBuy.GetComponent<Sprite>().SetLeftPixel();
			objBuy.transform.FindChild("Text_Buy").GetComponent<ExText>()._defaultColor 		= new Color(255f / 255f, 255f / 255f, 255f / 255f, 1.00f);
			objBuy.transform.FindChild("Text_Buy").GetComponent<ExText>().SetLanguageText();
			objBuy.transform.FindChild("Text_BuyShadow").GetComponent<ExText>()._defaultColor = new Color(0f / 255f, 0f / 255f, 0f / 255f, 0.5f);
			objBuy.transform.FindChild("Text_BuyShadow").GetComponent<ExText>().SetLanguageText();
		}
		else
		{
			// - Color 변경		
			obj.transform.FindChild("Text_Amount").gameObject.renderer.material.color 	= new Color(96f / 256f, 96f / 256f, 96f / 256f, 1f);
			obj.transform.FindChild("Text_GpPrice").gameObject.renderer.material.color  = new Color(96f / 256f, 96f / 256f, 96f / 256f, 1f);
			
			GameObject objBuy = obj.transform.FindChild("Store_Buy").gameObject;
			
			// In the unaffordable state the sprite stays white at half alpha and the label turns
			// dark grey at half alpha. The shadow keeps the same color in both branches.
			objBuy.GetComponent<Sprite>().color 												= new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.50f);
			objBuy.GetComponent<Sprite>().SetLeftPixel();
			objBuy.transform.FindChild("Text_Buy").GetComponent<ExText>()._defaultColor 		= new Color(48f / 256f, 48f / 256f, 48f / 256f, 0.50f);
			objBuy.transform.FindChild("Text_Buy").GetComponent<ExText>().SetLanguageText();
			objBuy.transform.FindChild("Text_BuyShadow").GetComponent<ExText>()._defaultColor = new Color(0f / 255f, 0f / 255f, 0f / 255f, 0.5f);
			objBuy.transform.FindChild("Text_BuyShadow").GetComponent<ExText>().SetLanguageText();
		}		
	}		
	
	/// <summary>
	/// Store callbacks change no count here; each redraws GP and the grenade count from
	/// GameManager.
	/// </summary>
	void ItemPurchaseSuccessful(StoreKitTransaction transaction)
	{
		ChangeGp();
		
		ChangeGrenade();
	}	

	void consumePurchaseSucceededEvent(GooglePurchase response)
	{
		ChangeGp();
		
		ChangeGrenade();
	}
	
	void AndroidPurchaseSucceededTstoreEvent(string ProductID)
	{
		ChangeGp();
		
		ChangeGrenade();
	}
	
	void AndroidPurchaseSucceededEvent(string productId)
	{
		ChangeGp();
		
		ChangeGrenade();
	}
	
	// 수류탄 갯수 변경
	void ChangeGrenade()
	{
		// Shows ViewGrenade() while Update adds to Grenade, then recolors the GP button because Gp
		// may have changed on the same path.
		m_objSmallIcon.transform.FindChild("Text_ItemText").GetComponent<TextMesh>().text = GameManager.instance.ViewGrenade().ToString();
		
		SetColorChange();
	}
	
	void ChangeGp()
	{
		transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameManager.instance.ViewGp.ToString();
	}
	
	void Update()
	{
		// 입력 처리
		if(0 < iPhoneToMouse.touchCount)
		{	
			// 모바일 플랫폼
			iPhoneToMouse.pos	tInput = iPhoneToMouse.GetTouch(0);
			
			// Only the release of the first touch acts, so one tap fires one action.
			if(tInput.phase == TouchPhase.Ended)
			{
				RaycastHit	hit;		
				Vector3		vecInput = tInput.position;
				Ray			ray = m_cCamera.ScreenPointToRay(vecInput);
				
				// Branches compare the nearest hit object's name, so scene names must match these
				// strings exactly; at most one branch matches per tap.
				if(Physics.Raycast(ray, out hit))
				{
					// 그냥
					if("Cancel" == hit.collider.gameObject.name)
					{
						// The handler is removed here before Destroy. Destroy takes effect at the
						// end of the frame, so the audio lines below still run.
						GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
						
						m_objControl.SendMessage("Resume");
						Destroy(gameObject);
						
						audio.clip = m_sndSelect;
						audio.Play();
					}
					
					// GP로 구매
					if("Store_Buy1" == hit.collider.gameObject.name && GP_GREMADE <= GameManager.instance.Gp)
					{
						// The Gp test in the condition prevents a negative balance. For example,
						// 40000 allows two taps, going to 25000 and then 10000, with 5 grenades
						// added each time; the branch is skipped after that.
						GameManager.instance.Gp 		-= GP_GREMADE;
						
						GameManager.instance.Grenade 	+= GRENADE_COUNT;
						
						// ChangeGrenade runs SetColorChange, so the button reflects the reduced Gp
						// before ChangeGp updates the label.
						ChangeGrenade();
						ChangeGp();
						
						audio.clip = m_sndSelect;
						audio.Play();
					}
					
					// 구매
					if("Store_Buy2" == hit.collider.gameObject.name)
					{
						SItem item = GameManager.instance.GetItem((int)ITEM.ITEM_GRENADE, 1);
						
						GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);		
						
						audio.clip = m_sndSelect;
						audio.Play();
					}
	
					// 구매
					if("Store_Buy3" == hit.collider.gameObject.name)
					{
						SItem item = GameManager.instance.GetItem((int)ITEM.ITEM_GRENADE, 2);
						
						GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);		
						
						audio.clip = m_sndSelect;
						audio.Play();
					}				
					
					
					// 구매
					if("Store_Buy4" == hit.collider.gameObject.name)
					{
						SItem item = GameManager.instance.GetItem((int)ITEM.ITEM_GRENADE, 3);
						
						GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);		
						
						audio.clip = m_sndSelect;
						audio.Play();
					}				
					
					
					// GP 충전
					if("Charge" == hit.collider.gameObject.name)
					{
						// Passes this GameObject to the GP popup. Both popups subscribe to the
						// same static consume event, so a GP purchase there also refreshes the
						// labels here.
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.GP, gameObject, string.Empty);			
						
						audio.clip = m_sndSelect;
						audio.Play();
					}
				}
			}
		}		
	}	
	
	void SetControl(GameObject objControl)
	{
		m_objControl	= objControl;
	}	
}
