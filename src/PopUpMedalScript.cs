/*
 * Shows the popup for a newly earned objective medal and lets the player share it or move on.
 * SetObjective has to store an ObjectiveData before Start runs, because Start calls SetTitle,
 * which reads m_oData to load the medal prefab and the achievement text. Start then plays the
 * animation and level-up sound, hands the Facebook and Twitter buttons to GameManager and shows an
 * ad. Update turns the Escape key or a finished touch on Ok, Facebook or Twitter into the matching
 * action. Quit removes the ad and this popup, then opens the medal-supply popup with the same
 * control object and ObjectiveData.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Runtime.InteropServices;

public class PopUpMedalScript :CommonSocialFeedScript
{

	GameObject	m_objControl;
	Camera        m_cCamera;
	ArrayList     m_arrObjective;
	public AudioClip    m_sndLevelUp; 
	public AudioClip    m_sndSelect; 

	GameObject  m_objMedal;

	GameObject m_objBtnOk;

	/// <summary>
	/// Copies of the data's iSet and iGroup, used only to build the share texts and link.
	/// </summary>
	int m_iSet;
	int m_iObjective;
	public Vector3   m_firstPostion   = new Vector3(0,0,10);

	ObjectiveData m_oData;

	void Start(){

		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();

		m_objBtnOk = transform.FindChild("Ok").gameObject;

		m_objFaceBook     = transform.FindChild("Facebook").transform.FindChild("Facebook").gameObject;
		m_objTwitter      = transform.FindChild("Twitter").transform.FindChild("Twitter").gameObject;

		SetTitle();
		animation.Play();

		audio.clip = m_sndLevelUp;
		audio.Play();

		GameManager.instance.SetFaceBook(m_objFaceBook);
		GameManager.instance.SetTwitter(m_objTwitter);
		
		GameSetting.instance.Ad(0f, true);
	}

	void SetObjective( ObjectiveData oData ){
	  m_oData = oData;
	  // The objective number kept here comes from iGroup, not from iId.
	  m_iSet = oData.iSet;
	  m_iObjective = oData.iGroup;
	}

	/// <summary>
	/// Loads the prefab named from set and group: set 2, group 3 gives "Common/Medal/Medal2_3".
	/// </summary>
	void SetTitle( ){

		// Set Medal
		m_objMedal = (GameObject)Instantiate( Resources.Load("Common/Medal/Medal" + m_oData.iSet.ToString() + "_" + m_oData.iGroup.ToString() ) );
		
		m_objMedal.transform.parent = transform.FindChild("MedalPosition").transform;
		// A zero local position centres the medal on the MedalPosition anchor it was just parented
		// to.
		m_objMedal.transform.localPosition = new Vector3(0,0,0);

		// Set text
		GameObject objText = transform.Find("Text_Congratulation").gameObject;
		objText.transform.FindChild("Text_Achievement").GetComponent<ExText>().SetText( Language.Get(m_oData.AddressStr) );
	}

	void SetControl( GameObject objControl ){
		m_objControl = objControl;
	}

	void Quit(){

		GameSetting.instance.DestoryAd();

		 // Destroy takes effect only after the current frame, so the lines below still run and can
		 // pass m_oData on.
		 Destroy( gameObject );
		GameObject objPopUp = PopUpManager.instance.CreatePopUp( POPUP_CATEGORY.POPUP_MEDALSUPPLY, m_objControl  );    
		objPopUp.SendMessage( "SetMedalSupply", m_oData);
	}

	void PressedFacebook(){
		string strCaption = "I've Got Objective Medal" + GameSetting.instance.FACEBOOK_MENT;
		string strDescription = "I Cleared Objective " + m_iObjective.ToString() +" in the Set " + m_iSet.ToString() + ".";

		string strImageSrc = string.Empty;
		// Builds the link from set and objective, so set 2, objective 3 gives "2_3".
		string strLink = m_iSet.ToString() + "_" + m_iObjective.ToString();
		GameManager.instance.FacebookFeed (FEEDMESSAGE.FEED_MEDAL, strCaption, strDescription, strImageSrc, strLink);

		// UI 테스트를 위해 실제 처리가 발생하지 않는 가상메서드 호출
		if( GameManager.instance.Test() ){  CompleteFaceBookFeed(); }
	}

	void PressedTwitter(){
		// The Twitter text names the same two numbers as "Act" and "Group" instead of "Objective"
		// and "Set".
		string strMessage = "I Cleared Act " + m_iObjective.ToString() +" in the Group " + m_iSet.ToString() + ".";
		GameManager.instance.TwitterFeed (FEEDMESSAGE.FEED_MEDAL, strMessage);

		// UI 테스트를 위해 실제 처리가 발생하지 않는 가상메서드 호출
		if( GameManager.instance.Test() ){ CompleteTwitterFeed(); }
	}

	void Update(){

		if( Input.GetKeyDown( KeyCode.Escape ) ){
			AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
			Quit();
			return;
		}

		// Only touch 0 is read, and only when it ends.
		if( 0 < iPhoneToMouse.touchCount ){
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);

			if( TouchPhase.Ended == touch.phase )
			{
				RaycastHit hit;
				Ray ray = m_cCamera.ScreenPointToRay( (Vector3)touch.position );
				if (Physics.Raycast( ray, out hit)) {
					// The select sound plays for any collider hit, even one that is not a button.
					AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
					if( "Ok" == hit.collider.gameObject.name ){
						Quit();
					}
					if( "Facebook" == hit.collider.gameObject.name ){
						PressedFacebook();
					}

					if( "Twitter" == hit.collider.gameObject.name ){
						PressedTwitter();
					}
				}
			}
		}
	}
}
