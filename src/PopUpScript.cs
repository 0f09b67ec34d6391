/*
 * Shows a general message popup with Ok, buy and Later buttons and a set of text fields. The
 * caller runs SetMessage with a message kind and strings. That call stores the kind and sets which
 * buttons and texts are shown. Update then sends each button tap to the control object as a
 * message whose meaning depends on the stored kind. Pause and Resume switch the component off and
 * on, so Update ignores touches while another popup is on top.
 */
using UnityEngine;

public class PopUpScript : MonoBehaviour {

	GameObject	m_objControl;
	Camera        m_cCamera;

	/// <summary>
	/// The stored kind picks the layout in SetMessage and the buy and Later handling in Update.
	/// </summary>
	public enum eMessagePopUp{
		NeedMoreGp = 0,
		UnLock,
		ACT,
		MissionClearHellgate,
		LevelHellGate,
		LimitHellgate,
		GachaGun,
		HellgateTrophy,
		NeedStamina,
		GunBuy,
		GunBuyGuide,
		TrophyGuide,
		GunSelectPanaltyGuide,
	}

	/// <summary>
	/// Stays NeedMoreGp, value 0, until SetMessage runs.
	/// </summary>
	eMessagePopUp m_eMessage;

	void Start(){
		Transform tCamera = transform.FindChild("Camera");
		m_cCamera = tCamera.GetComponent<Camera>();
	}

	/// <summary>
	/// Only finished touches are handled here, and there is no Escape key check as in the other
	/// popups.
	/// </summary>
	void Update(){
		if( 0 < iPhoneToMouse.touchCount ){
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);

			if( TouchPhase.Ended == touch.phase )
			{
				RaycastHit hit;
				Ray ray = m_cCamera.ScreenPointToRay( (Vector3)touch.position );
				if (Physics.Raycast( ray, out hit)) {
					if( "Ok" == hit.collider.gameObject.name ){
						Quit();
					}
					if( "buy" == hit.collider.gameObject.name ){
						// buy starts the next level with "Select" for the two hellgate kinds and
						// opens a stamina popup for NeedStamina, while every other kind ignores
						// buy.
						if( m_eMessage == eMessagePopUp.MissionClearHellgate || m_eMessage == eMessagePopUp.LevelHellGate ){
							m_objControl.SendMessage("StarNextLevel", "Select");

						}else if( m_eMessage == eMessagePopUp.NeedStamina ){
							// The stamina popup gets this popup, not m_objControl, as its control
							// object, and this popup stays open.
							PopUpManager.instance.CreatePopUp( POPUP_CATEGORY.STAMINA, gameObject );
						}
					}
					if( "Later" == hit.collider.gameObject.name ){
						// Later sends S_NEXTSCENE to the control object for LevelHellGate. For
						// NeedStamina it resumes the control object and closes this popup, and for
						// any other kind it sends SetPopUp without closing anything.
						if( m_eMessage == eMessagePopUp.LevelHellGate ){
							m_objControl.SendMessage("StarNextLevel", GameSetting.instance.S_NEXTSCENE );

						}else if( m_eMessage == eMessagePopUp.NeedStamina ){
							m_objControl.SendMessage("Resume");
							Destroy( gameObject );
						}else{
							m_objControl.SendMessage("SetPopUp");
						}
					}
				}
			}
		}
	}

	void SetControl( GameObject objControl ){
		m_objControl = objControl;
	}

	void Resume(){
		// Setting enabled stops or restarts Unity's Update calls, so a paused popup ignores
		// touches.
		enabled = true;
	}

	void Pause(){
		enabled = false;
	}

	void Quit(){
		m_objControl.SendMessage("Resume");
		Destroy( gameObject );
	}

	/// <summary>
	/// Each branch sets up one kind and returns, so only one layout is ever applied. Whether a
	/// string is shown as it is or used as a Language key depends on the kind. For NeedStamina and
	/// GunBuy, strMessage is a key. For GunBuyGuide, TrophyGuide and GunSelectPanaltyGuide,
	/// AddMessage and the later strings are keys. Most other kinds show strMessage as it is.
	/// </summary>
	public void SetMessage( eMessagePopUp eMessage, string strMessage, string AddMessage ="", string AddMessage_2 ="", string AddMessage_3 ="",  string AddMessage_4 ="" , string AddMessage_5 ="" )
	{
		m_eMessage = eMessage;
		// Text_Message1 is emptied first, so a kind that does not set it leaves it blank.
		transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( string.Empty );

		// NeedMoreGp hides Ok and keeps buy and Later, relabelled as buy and later.
		if( eMessage == eMessagePopUp.NeedMoreGp ){
			// 버튼 처리
			GameManager.instance.SetView( transform.FindChild("Ok").gameObject, false );

			// 메시지 처리
			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( Language.Get("popup_text04") );
			transform.FindChild("Text_Message").GetComponent<ExText>().SetText( strMessage );

			GameObject buyButton = transform.FindChild( "buy" ).gameObject;
			buyButton.transform.FindChild("Text_Buy").GetComponent<ExText>().SetText( Language.Get("popup_buy") );
			buyButton.transform.FindChild("Text_ShadowBuy").GetComponent<ExText>().SetText( Language.Get("popup_buy") );

			GameObject laterButton = transform.FindChild( "Later" ).gameObject;
			laterButton.transform.FindChild("Text_Cancel").GetComponent<ExText>().SetText( Language.Get("popup_later") );
			laterButton.transform.FindChild("Text_ShadowCancel").GetComponent<ExText>().SetText( Language.Get("popup_later") );
			return;
		}
		
		// UnLock keeps only Ok and shows strMessage.
		if( eMessage == eMessagePopUp.UnLock ){
			GameManager.instance.SetView( transform.FindChild("buy").gameObject, false );
			GameManager.instance.SetView( transform.FindChild("Later").gameObject, false );

			transform.FindChild("Text_Message").GetComponent<ExText>().SetText( strMessage );
			return;
		}

		// MissionClearHellgate hides Ok and Text_Message, asking a yes or no question through buy
		// and Later.
		if( eMessage == eMessagePopUp.MissionClearHellgate ){
			GameManager.instance.SetView( transform.FindChild("Ok").gameObject, false );
			GameManager.instance.SetView( transform.FindChild("Text_Message").gameObject, false );
			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( Language.Get("ingame_popup_intro") );

			GameObject buyButton = transform.FindChild( "buy" ).gameObject;
			buyButton.transform.FindChild("Text_Buy").GetComponent<ExText>().SetText( Language.Get("update_yes") );
			buyButton.transform.FindChild("Text_ShadowBuy").GetComponent<ExText>().SetText( Language.Get("update_yes") );

			GameObject laterButton = transform.FindChild( "Later" ).gameObject;
			laterButton.transform.FindChild("Text_Cancel").GetComponent<ExText>().SetText( Language.Get("update_no") );
			laterButton.transform.FindChild("Text_ShadowCancel").GetComponent<ExText>().SetText( Language.Get("update_no") );
			return;
		}

		// LevelHellGate uses the same yes and no buttons, with both texts from fixed keys, and
		// strMessage is unused.
		if( eMessage == eMessagePopUp.LevelHellGate ){
			GameManager.instance.SetView( transform.FindChild("Ok").gameObject, false );
			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( Language.Get("popup_hellgate_intro_level2") );
			transform.FindChild("Text_Message").GetComponent<ExText>().SetText( Language.Get("popup_hellgate_intro_level1") );
			
			GameObject buyButton = transform.FindChild( "buy" ).gameObject;
			buyButton.transform.FindChild("Text_Buy").GetComponent<ExText>().SetText( Language.Get("update_yes") );
			buyButton.transform.FindChild("Text_ShadowBuy").GetComponent<ExText>().SetText( Language.Get("update_yes") );
			
			GameObject laterButton = transform.FindChild( "Later" ).gameObject;
			laterButton.transform.FindChild("Text_Cancel").GetComponent<ExText>().SetText( Language.Get("update_no") );
			laterButton.transform.FindChild("Text_ShadowCancel").GetComponent<ExText>().SetText( Language.Get("update_no") );
			return;
		}

		// LimitHellgate shows two fixed texts with Ok only.
		if( eMessage == eMessagePopUp.LimitHellgate ){
			GameManager.instance.SetView( transform.FindChild("buy").gameObject, false );
			GameManager.instance.SetView( transform.FindChild("Later").gameObject, false );

			transform.FindChild("Text_Message").GetComponent<ExText>().SetText( Language.Get("popup_hellgate_intro_1") );
			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( Language.Get("popup_hellgate_intro_2") );
			return;
		}

		// Compares m_eMessage, which was set from eMessage at the top, so it matches the other
		// branches. AddMessage is prefixed only when the localized suffix is not empty, and is
		// otherwise dropped.
		if( m_eMessage == eMessagePopUp.GachaGun ){
			GameManager.instance.SetView( transform.FindChild("buy").gameObject, false );
			GameManager.instance.SetView( transform.FindChild("Later").gameObject, false );

			if( Language.Get("popup_gachagun_intro_2") != string.Empty ){
				transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( AddMessage + Language.Get("popup_gachagun_intro_2") );
			}else{
				transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( Language.Get("popup_gachagun_intro_2") );
			}
			transform.FindChild("Text_Message").GetComponent<ExText>().SetText( strMessage );
			return;
		}

		// strMessage and AddMessage are shown as prefixes to two fixed condition texts, and
		// AddMessage_2 is looked up as a key.
		if( m_eMessage == eMessagePopUp.HellgateTrophy ){
			GameManager.instance.SetView( transform.FindChild("buy").gameObject, false );
			GameManager.instance.SetView( transform.FindChild("Later").gameObject, false );

			transform.FindChild("Text_Message").GetComponent<ExText>().SetText( strMessage + Language.Get("hellgatemode_condition_1") );
			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( AddMessage + Language.Get("hellgatemode_condition_2") );
			transform.FindChild("Text_Message2").GetComponent<ExText>().SetText( Language.Get(AddMessage_2) );
			return;
		}

		// NeedStamina keeps buy and Later and shows a stamina prefab as a child placed at local
		// (-175, 115, -5).
		if( m_eMessage == eMessagePopUp.NeedStamina ){

			GameManager.instance.SetView( transform.FindChild("Ok").gameObject, false );

			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( Language.Get("popup_text08") );
			transform.FindChild("Text_Message").GetComponent<ExText>().SetText( Language.Get(strMessage) );
			transform.FindChild("Text_Message2").GetComponent<ExText>().SetText( Language.Get("Notice_Stamina") );

			GameObject buyButton = transform.FindChild( "buy" ).gameObject;
			buyButton.transform.FindChild("Text_Buy").GetComponent<ExText>().SetText( Language.Get("popup_buy") );
			buyButton.transform.FindChild("Text_ShadowBuy").GetComponent<ExText>().SetText( Language.Get("popup_buy") );
			
			GameObject laterButton = transform.FindChild( "Later" ).gameObject;
			laterButton.transform.FindChild("Text_Cancel").GetComponent<ExText>().SetText( Language.Get("popup_later") );
			laterButton.transform.FindChild("Text_ShadowCancel").GetComponent<ExText>().SetText( Language.Get("popup_later") );

			GameObject objStamina = (GameObject)Instantiate( Resources.Load("Common/Stamina") );
			objStamina.transform.parent        = transform;
			objStamina.transform.localPosition = new Vector3( -175, 115, -5 );
			return;
		}

		if( eMessage == eMessagePopUp.ACT ){
			GameManager.instance.SetView( transform.FindChild("buy").gameObject, false );
			GameManager.instance.SetView( transform.FindChild("Later").gameObject, false );

			transform.FindChild("Text_Message").GetComponent<ExText>().SetText( strMessage );
			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( Language.Get("popup_text10") );
			return;
		}

		// GunBuy swaps the usual roles, with AddMessage shown as it is in Text_Message and
		// strMessage used as a key for Text_Message1.
		if( eMessage == eMessagePopUp.GunBuy ){
			GameManager.instance.SetView( transform.FindChild("buy").gameObject, false );
			GameManager.instance.SetView( transform.FindChild("Later").gameObject, false );

			transform.FindChild("Text_Message").GetComponent<ExText>().SetText( AddMessage );
			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( Language.Get( strMessage ) );
			return;
		}

		if( eMessage == eMessagePopUp.GunBuyGuide ){
			GameManager.instance.SetView( transform.FindChild("buy").gameObject, false );
			GameManager.instance.SetView( transform.FindChild("Later").gameObject, false );
			
			transform.FindChild("Text_Message").GetComponent<ExText>().SetText( strMessage );
			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( Language.Get( AddMessage ) );
			return;
		}
		
		// TrophyGuide is the only kind that fills Text_Message3 and Text_Message4, all from keys.
		if( eMessage == eMessagePopUp.TrophyGuide ){
			GameManager.instance.SetView( transform.FindChild("buy").gameObject, false );
			GameManager.instance.SetView( transform.FindChild("Later").gameObject, false );
			
			transform.FindChild("Text_Message").GetComponent<ExText>().SetText( strMessage );
			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( Language.Get( AddMessage ) );
			transform.FindChild("Text_Message2").GetComponent<ExText>().SetText( Language.Get( AddMessage_2) );
			transform.FindChild("Text_Message3").GetComponent<ExText>().SetText( Language.Get( AddMessage_3) );
			transform.FindChild("Text_Message4").GetComponent<ExText>().SetText( Language.Get( AddMessage_4) );
			return;
		}

		if( eMessage == eMessagePopUp.GunSelectPanaltyGuide ){
			GameManager.instance.SetView( transform.FindChild("buy").gameObject, false );
			GameManager.instance.SetView( transform.FindChild("Later").gameObject, false );
			
			transform.FindChild("Text_Message").GetComponent<ExText>().SetText( strMessage );
			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText( Language.Get( AddMessage ) );

			return;
		}

		// 나머지인 경우
		GameManager.instance.SetView( transform.FindChild("buy").gameObject, false );
		// Every enum value has its own branch above, so this fallback runs only for a value cast
		// from an int outside the enum.
		GameManager.instance.SetView( transform.FindChild("Later").gameObject, false );
		GameManager.instance.SetView( transform.FindChild("Text_Message1").gameObject, false );

		transform.FindChild("Text_Message").GetComponent<ExText>().SetText( strMessage );
	}
}
