/*
 * Runs a shop popup for the BlitTime item. Start caches the child camera and the SmallItem icon,
 * fills the GP, item count and store price labels, and subscribes to the Google consume event.
 * Update raycasts each finished tap from the child camera and acts on the hit object's name: a GP
 * exchange, two store purchases, opening the GP popup, or Cancel. Every success path ends in
 * ChangeGp and ChangeBlitTime, and ChangeBlitTime also recolors the GP button for the current
 * balance.
 */
using UnityEngine;

public class PopUpBlitTimeScript : MonoBehaviour {
	/// <summary>
	/// Price in GP of one exchange on Store_Buy1, which buys BLITTIME_COUNT items. The same
	/// constant gates both the purchase in Update and the button color in SetColorChange, so the
	/// two stay in step: 5000 GP buys 5.
	/// </summary>
	private const int GP_BLITTIME	= 5000;		// 광탈 GP
	private const int BLITTIME_COUNT = 5;		// 획득 광탈 갯수
	
	private Camera		m_cCamera;				// 카메라
	
	/// <summary>
	/// Set only through SetControl. The Cancel branch sends it "Resume", so it must be assigned
	/// before Cancel can be tapped, or a NullReferenceException follows.
	/// </summary>
	private GameObject  m_objControl;			// 컨트롤 오브젝트
	private GameObject m_objSmallIcon;			// 내 아이템 표시 객체

	public AudioClip 	m_sndSelect;			// 선택 효과음
	private void Start()
	{
		// 카메라 초기화
		m_cCamera 		= transform.FindChild("Camera").GetComponent<Camera>();
		
		// 작은 아이템 객체 초기화
		m_objSmallIcon	 = transform.FindChild("SmallItem").gameObject;
		
		// 타이머 오브젝트의 텍스쳐를 변경
		m_objSmallIcon.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, (int)ITEM.ITEM_BULLETTIME);
		
		//GP 텍스트 개신  
		ChangeGp();
		
		// 아이템 수량 텍스트 개신
		ChangeBlitTime();
		
		// 충전 가격 설정
		SetCharge();
		
		//구매 성공시 호출되는 부분입니다.
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
	}
	
	// Also detaches when destroyed other than by Cancel, e.g. by a scene change.
	private void OnDestroy()
	{
		// Removing a handler that the Cancel branch already removed is a no-op for a C# event, so
		// detaching in both places is harmless.
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
	}
	/// <summary>
	/// Re-enables Update. PopUpGpScript's Quit sends "Resume" to its control object, which can be
	/// this popup when it is opened through Charge.
	/// </summary>
	private void Resume()
	{
		this.enabled = true;
	}
	
	private void Pause()
	{
		this.enabled = false;
	}
	
	// 충전 가격 설정
	void SetCharge()
	{
		// Indexes 1 and 2 of the BlitTime item give the pack and sale prices. Update buys the same
		// indexes, so the shown price matches the product bought.
		SItem itemPack = GameManager.instance.GetItem((int)ITEM.ITEM_BULLETTIME, 1);
		SItem itemSale = GameManager.instance.GetItem((int)ITEM.ITEM_BULLETTIME, 2);
		
		GameObject objPack 	= transform.FindChild("Store_Buy2").gameObject;
		GameObject objSale 	= transform.FindChild("Store_Buy3").gameObject;
		
		objPack.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(itemPack.strPrice);
		objSale.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(itemSale.strPrice);
	}	
	
	// 색구분 변경
	void SetColorChange()
	{
		GameObject obj 		= transform.FindChild("Store_Buy1").gameObject;
		
		// The button is drawn active only when Gp covers GP_BLITTIME, the same test the Store_Buy1
		// branch uses. For example, Gp 4999 takes the grey branch with a half-alpha sprite and
		// label, and 5000 takes the colored one.
		if(GP_BLITTIME <= GameManager.instance.Gp)
		{
			// -Color 변경 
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
			// -Color 변경		
			obj.transform.FindChild("Text_Amount").gameObject.renderer.material.color 	= new Color(96f / 256f, 96f / 256f, 96f / 256f, 1f);
			obj.transform.FindChild("Text_GpPrice").gameObject.renderer.material.color  = new Color(96f / 256f, 96f / 256f, 96f / 256f, 1f);
			
			GameObject objBuy = obj.transform.FindChild("Store_Buy").gameObject;
			
			objBuy.GetComponent<Sprite>().color 												= new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.50f);
			objBuy.GetComponent<Sprite>().SetLeftPixel();
			objBuy.transform.FindChild("Text_Buy").GetComponent<ExText>()._defaultColor 		= new Color(48f / 256f, 48f / 256f, 48f / 256f, 0.50f);
			objBuy.transform.FindChild("Text_Buy").GetComponent<ExText>().SetLanguageText();
			objBuy.transform.FindChild("Text_BuyShadow").GetComponent<ExText>()._defaultColor = new Color(0f / 255f, 0f / 255f, 0f / 255f, 0.5f);
			objBuy.transform.FindChild("Text_BuyShadow").GetComponent<ExText>().SetLanguageText();
		}		
	}	
	
	void AndroidPurchaseSucceededTstoreEvent(string ProductID)
	{
		ChangeGp();
		
		ChangeBlitTime();
	}	

	/// <summary>
	/// Changes no count itself. It only re-reads GameManager through ChangeGp and ChangeBlitTime
	/// and redraws; the iOS and T-store handlers above do the same work.
	/// </summary>
	void consumePurchaseSucceededEvent(GooglePurchase response)
	{
		ChangeGp();
		ChangeBlitTime();
	}
	
	void ItemPurchaseSuccessful(StoreKitTransaction transaction)
	{
		ChangeGp();
		
		ChangeBlitTime();
	}
	
	// 광탈 텍스트 변경
	void ChangeBlitTime()
	{
		// Shows ViewBlitTime() while Update adds to BlitTime, then recolors the GP button because
		// Gp may have moved on the same path.
		m_objSmallIcon.transform.FindChild("Text_ItemText").GetComponent<TextMesh>().text = GameManager.instance.ViewBlitTime().ToString();
		
		SetColorChange();
	}
	
	// GP 텍스트 변경
	void ChangeGp()
	{
		transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameManager.instance.ViewGp.ToString();
	}
	
	private void Update()
	{
		// 입력 처리
		if(0 < iPhoneToMouse.touchCount)
		{	
			// 모바일 플랫폼
			iPhoneToMouse.pos	tInput = iPhoneToMouse.GetTouch(0);
			
			if(tInput.phase == TouchPhase.Ended)
			{
				RaycastHit	hit;		
				Vector3		vecInput = tInput.position;
				Ray			ray = m_cCamera.ScreenPointToRay(vecInput);
				
				if(Physics.Raycast(ray, out hit))
				{
					// 그냥
					if("Cancel" == hit.collider.gameObject.name)
					{
						// Detaches before Destroy. Destroy takes effect only at the end of the
						// frame, so the lines after it and the remaining name checks still run in
						// this frame.
						GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
						
						m_objControl.SendMessage("Resume");
						Destroy(gameObject);
						
						// PlayClipAtPoint plays from a temporary object of its own, so the sound
						// is not cut off when this popup is destroyed.
						AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
					}
					
					// 광탈 GP로
					if("Store_Buy1" == hit.collider.gameObject.name && GP_BLITTIME <= GameManager.instance.Gp)
					{
						// The Gp test in the condition keeps the balance from going negative. For
						// example, 12000 becomes 7000 with BlitTime +5, and a second tap leaves
						// 2000; ChangeBlitTime then greys the button and further taps skip this
						// branch.
						GameManager.instance.Gp -= GP_BLITTIME;
						GameManager.instance.BlitTime += BLITTIME_COUNT;
						
						ChangeGp();
						ChangeBlitTime();
						
						audio.clip = m_sndSelect;
						audio.Play();
					}
					
					// 광탈 구매
					if("Store_Buy2" == hit.collider.gameObject.name)
					{
						// Only starts a store purchase; counts are redrawn when a purchase
						// callback arrives.
						SItem item = GameManager.instance.GetItem((int)ITEM.ITEM_BULLETTIME, 1);
						
						Debug.Log(item.strProductID);
						
						GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);		
						
						audio.clip = m_sndSelect;
						audio.Play();
					}

					// 세일 광탈 
					if("Store_Buy3" == hit.collider.gameObject.name)
					{
						SItem item = GameManager.instance.GetItem((int)ITEM.ITEM_BULLETTIME, 2);
						
						GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);		

						audio.clip = m_sndSelect;
						audio.Play();
					}					
					
					// GP 충전
					if("Charge" == hit.collider.gameObject.name)
					{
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
