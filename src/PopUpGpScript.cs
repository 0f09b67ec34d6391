/*
 * Runs the GP top-up popup. Start caches the child camera, subscribes to the Google consume event
 * and fills the GP label and four store prices. Update raycasts each finished tap from the child
 * camera: Store_Buy1 to Store_Buy4 start a store purchase of GP item index 1 to 4, and Cancel or
 * Escape go through Quit. Store callbacks only redraw the GP label from GameManager. Quit detaches
 * the event, sends "Resume" to the control object and destroys the popup.
 */
using UnityEngine;

public class PopUpGpScript : MonoBehaviour {
	
	
	private GameObject  m_objControl;			// 컨트롤 오브젝트
	private Camera		m_cCamera;				// 카메라

	public AudioClip 	m_sndSelect;			// 선택 효과음
	
	// Use this for initialization
	void Start()
	{
		// 카메라 초기화
		m_cCamera 		= transform.FindChild("Camera").GetComponent<Camera>();

		//구매 성공시 호출되는 부분입니다.
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		
		//GP 텍스트 개신  
		ChangeGp();
		
		// 가격 설정
		SetCharge();
	}
	
	// 가격 설정
	void SetCharge()
	{
		//값을 불러옵니다.
		SItem item1 = GameManager.instance.GetItem((int)ITEM.ITEM_GP, 1);
		// GP item index N feeds button Store_BuyN, the same mapping Update uses when buying.
		SItem item2 = GameManager.instance.GetItem((int)ITEM.ITEM_GP, 2);
		SItem item3 = GameManager.instance.GetItem((int)ITEM.ITEM_GP, 3);	
		SItem item4 = GameManager.instance.GetItem((int)ITEM.ITEM_GP, 4);	
		
		//1,2,3에 가격을 설정해줍니다.
		GameObject objBuy1 	= transform.FindChild("Store_Buy1").gameObject;
		GameObject objBuy2 	= transform.FindChild("Store_Buy2").gameObject;
		GameObject objBuy3 	= transform.FindChild("Store_Buy3").gameObject;
		GameObject objBuy4 	= transform.FindChild("Store_Buy4").gameObject;

		//1로 해준다.
		objBuy1.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item1.strPrice);

		//2로 해준다.
		objBuy2.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item2.strPrice);

		//3로 해준다.
		objBuy3.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item3.strPrice);
		
		//4로 해준다.
		objBuy4.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item4.strPrice);
	}	

	/// <summary>
	/// Only the GP label is redrawn; the balance is read back from GameManager, not changed here.
	/// </summary>
	void consumePurchaseSucceededEvent(GooglePurchase response)
	{
		//GP 텍스트 개신  
		ChangeGp();
	}	
	
	void AndroidPurchaseSucceededTstoreEvent(string ProductID)
	{
		//GP 텍스트 개신  
		ChangeGp();
	}		
	
	void ItemPurchaseSuccessful(StoreKitTransaction transaction)
	{
		//GP 텍스트 개신  
		ChangeGp();
	}
	
	void ChangeGp()
	{
		transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameManager.instance.ViewGp.ToString();
	}
	
	/// <summary>
	/// Detaching first keeps the static event from calling into this destroyed popup. Destroy is
	/// deferred to the end of the frame, so the audio lines still run.
	/// </summary>
	void Quit()
	{
		//이벤트 초기화
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		
		// SendMessage requires a receiver by default, so the control object needs a Resume method,
		// as PopUpBlitTimeScript and PopUpGrenadeScript have.
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
		
		audio.clip = m_sndSelect;
		audio.Play();
	}
	
	void Update()
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			// Return after Quit so no tap is handled in the frame in which the popup is being
			// destroyed.
			Quit();
			return;
		}
			
		// 입력 처리
		if(0 < iPhoneToMouse.touchCount)
		{	
			// 모바일 플랫폼
			iPhoneToMouse.pos	tInput = iPhoneToMouse.GetTouch(0);
			
			// Only the release of the first touch acts, so a held tap fires once.
			if(tInput.phase == TouchPhase.Ended)
			{
				RaycastHit	hit;		
				Ray			ray = m_cCamera.ScreenPointToRay(tInput.position);
				
				if(Physics.Raycast(ray, out hit))
				{
					// 그냥
					if("Cancel" == hit.collider.gameObject.name)
					{						
						Quit();
					}
					
					if("Store_Buy1" == hit.collider.gameObject.name)
					{
						// test
						SItem item = GameManager.instance.GetItem((int)ITEM.ITEM_GP, 1);
					
						GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);		
						
						// When Test() is true, Gp is also credited right away with the item's
						// iPurchaseCount and the label is redrawn, besides the store call above.
						// For example, iPurchaseCount 1000 on a balance of 500 shows 1500.
						if(GameManager.instance.Test())
						{
							GameManager.instance.Gp += item.iPurchaseCount;
							
							ChangeGp();
						}

						audio.clip = m_sndSelect;
						audio.Play();
					}

					if("Store_Buy2" == hit.collider.gameObject.name)
					{
						SItem item = GameManager.instance.GetItem((int)ITEM.ITEM_GP, 2);
					
						GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);		
						
						// test
						if(GameManager.instance.Test())
						{
							GameManager.instance.Gp += item.iPurchaseCount;
							
							ChangeGp();
						}
						
						audio.clip = m_sndSelect;
						audio.Play();
					}					
			
					if("Store_Buy3" == hit.collider.gameObject.name)
					{
						SItem item = GameManager.instance.GetItem((int)ITEM.ITEM_GP, 3);
					
						GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);		
						
						// test
						if(GameManager.instance.Test())
						{
							GameManager.instance.Gp += item.iPurchaseCount;
							
							ChangeGp();
						}
						
						audio.clip = m_sndSelect;
						audio.Play();
					}				
					
					if("Store_Buy4" == hit.collider.gameObject.name)
					{
						SItem item = GameManager.instance.GetItem((int)ITEM.ITEM_GP, 4);						
						GameSetting.instance.PurchaseItem(item.strProductID, string.Empty);		
						
						// test
						if(GameManager.instance.Test())
						{
							GameManager.instance.Gp += item.iPurchaseCount;
							
							ChangeGp();
						}
						
						audio.clip = m_sndSelect;
						audio.Play();
					}					
				}
			}
		}	
		
	}
	
	/// <summary>
	/// Must run before Quit can be reached, since Quit sends to this object.
	/// </summary>
	void SetControl(GameObject objControl)
	{
		m_objControl	= objControl;
	}
	
}
