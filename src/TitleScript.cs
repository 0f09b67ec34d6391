/*
 * Drives the title screen. Start resets time scale, shows a GP badge and runs the daily buff
 * check. It reopens the act-select or hell-gate popups when their AutoOpen flags are set, and
 * otherwise shows a bonus popup or initialises ads. A coroutine asks the notice server whether a
 * notice exists and downloads its text and image into GameManager. Each frame a finished touch is
 * raycast through the title camera, and the hit collider's name picks a popup, a scene change or a
 * web view.
 */
using UnityEngine;
using System.Collections;
using System.Net.Json;

public class TitleScript : MonoBehaviour
{
	public GameObject m_objBadge;
	public GameObject m_objFeedBonus;

	private Camera m_cCamera;
	bool m_bStoreCheck = true;
	void Start ()
	{
		// Cleared when either AutoOpen flag is false, so the bonus-or-ads step below runs unless
		// both popups were reopened.
		bool bAutoOpen = true;
		Time.timeScale = 1f;
		// Must be found here because Update raycasts through this camera.
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();

		GameSetting.instance.DestoryAd();
		SetObject();
		GameManager.instance.SurvivalDailyBuffDayCheck();
		if( PopUpActSelectScript.AutoOpen == true )
		{
			PopUpManager.instance.CreatePopUp( POPUP_CATEGORY.POPUP_ACTSELECT, gameObject, string.Empty );
		}
		else
		{
			bAutoOpen = false;
		}
		if( PopUpGunListScript.AutoOpen == true )
		{
			PopUpManager.instance.CreatePopUp( POPUP_CATEGORY.HELLGATE, gameObject, string.Empty );	
		}
		else
		{
			GameManager.instance.GpDissemination = 0;
			bAutoOpen = false;
		}
		if( bAutoOpen == false )
		{
			if(GameSetting.instance.CanIndicate("INDICATE_ZOOZOOBUBBLE") && GameManager.instance.ZooZooBubbleEventPackage)
			{
				GameSetting.instance.SetIndicate("INDICATE_ZOOZOOBUBBLE",true);
				SetZooZooBubblePopUp();	
			}
			else
			{
				AppAdManager.instance.Init();
				ShowChartBoost();
			}
		
		}
		// The catch swallows an exception thrown while starting the notice coroutine, so
		// SetIndicate and the icon hiding below still run.
		try
		{
			StartCoroutine(UpdateNotice());
		}
		catch
		{

		}
		SetIndicate();
		GameManager.instance.SetView(GameObject.Find("Icon_GameCenter").gameObject,false);
	}
	private void SetObject()
	{
		int iGp = GameManager.instance.Gp;
		// Badge count is GP in thousands, clamped to 0..MAXVIEW_BADGE. For example, 3500 GP gives
		// 3, while 999 GP or negative GP gives 0 and no badge is created.
		int iBadge = iGp / 1000;
		if ( 0 >= iBadge )  
		{
			iBadge = 0;
		}
		else if ( GameSetting.MAXVIEW_BADGE < iBadge )
		{
			iBadge = GameSetting.MAXVIEW_BADGE;
		}
		if( 0 != iBadge )
		{
			GameObject objTemp = ( GameObject )Instantiate( Resources.Load( "Common/Badge000" ) );
			objTemp.transform.parent = m_objBadge.transform;
			objTemp.transform.localPosition = new Vector3( 0f, 0f, 0f );
			objTemp.transform.localScale = new Vector3( 0.75f, 0.75f, 1f );
			TextMesh txtNumBadge = objTemp.transform.FindChild("Text_NumBadge").GetComponent<TextMesh>();
			txtNumBadge.text = iBadge.ToString(); 
		}
	}

	private void Resume()
	{
		GameSetting.instance.DestoryAd();
		// Re-enabling restarts Update and its touch handling, which Pause stops.
		enabled = true;
	}
	
	private void Pause()
	{
		enabled = false;
	}
	
	void OnDisable()
	{
		// Records this scene as the previous one whenever the title behaviour is disabled.
		GameSetting.instance.S_PRESCENE = "Title";
	}

	private void SetIndicate()
	{
		if( GameSetting.instance.CanIndicate("INDICATE_STARTBONUS")==true)
		{
			GameSetting.instance.SetIndicate("INDICATE_STARTBONUS",true);
			PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.POPUP_INDICATE_STARTBONUS,gameObject,string.Empty);
		}
	}

	private void PressedDataTrans()
	{
		string[] strButtons = new string[]
		{Language.Get("popup_datatrans_yes"),
			Language.Get("update_no")};
		
		EtceteraBinding.showAlertWithTitleMessageAndButtons( Language.Get("select_datatrans1")+Language.Get("select_datatrans2"),Language.Get("popup_datatrans"), strButtons );
		GameManager.instance.SetView(GameObject.Find("DataTrans_Touch").gameObject,false);
	}

	

	private void PressedWebFacebook()
	{
		// Reports the Facebook achievement before opening the page. PressedLike opens the same
		// page without reporting it.
		AchievementManager.instance.ReportSameCount(ACHIEVEMENT_TYPE.SPECIAL,(int)ACHIEVEMENT_SPECIAL.FACEBOOK);
		EtceteraAndroid.showWebView(GameSetting.instance.FACEBOOK_LIKE);
	}
	private void PressedLike()
	{
		EtceteraAndroid.showWebView(GameSetting.instance.FACEBOOK_LIKE);
	}
	
	private IEnumerator UpdateNotice()
	{
		bool bTitleNoticeCheck = false;
		bool bUpdateNewTitleTextState = false;
		// Set before the request, so this flag is true even if the request fails.
		GameSetting.instance.m_bUpdateNewState = true;

		string NoticeAdress = string.Empty;
		NoticeAdress = "Google";
		
		WWWForm form = new WWWForm();
		// Posts the category gunzombie.Google. The server's reply decides whether notice files are
		// fetched.
		form.AddField ("Category","gunzombie."+NoticeAdress);
		WWW www = new WWW(NetworkManager.instance.strIpUpdateNewState,form);
		yield return www;

		if (www.error != null)
		{
			bTitleNoticeCheck = false;
		}
		else if(www.text != "false")
		{
			// Any successful reply other than the exact text false counts as a notice, including
			// an empty reply.
			bTitleNoticeCheck = true;
			bUpdateNewTitleTextState = true;	
		}

		if(bTitleNoticeCheck == true)
		{
			// Both files come from the notice base URL plus the same category suffix and are
			// fetched one after the other.
			WWW wwwText = new WWW(NetworkManager.instance.strIpNoticePopupData+NoticeAdress+"text.xml");
			yield return wwwText;
			
			WWW wwwTexture = new WWW(NetworkManager.instance.strIpNoticePopupData+NoticeAdress+"Popup.png");
			yield return wwwTexture;
			// Texture and text are handled independently, so one can be stored while the other
			// failed.
			if(wwwTexture.error == null)
			{
				GameManager.instance.PopUpNoticeTexture = wwwTexture.texture;
			}
			
			if(wwwText.error == null)
			{
				// The view-state flag is set only when the text downloaded. The XML is then handed
				// to GameManager to parse.
				GameSetting.instance.m_bUpdateNewViewState = bTitleNoticeCheck;
				GameManager.instance.NoticeTextLoad(wwwText.text);

				ArrayList arrNoticeText = GameManager.instance.GetNoticeText(Language.CurrentLanguage().ToString());
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if( 0 < iPhoneToMouse.touchCount )
		{
			iPhoneToMouse.pos iPhonePos = iPhoneToMouse.GetTouch(0);
			// Only the Ended phase acts, so a button fires once when the finger lifts, not while
			// it is held.
			if( iPhonePos.phase ==iPhoneToMouse.Phase.Ended )
			{
				RaycastHit hit;
				Ray ray = m_cCamera.ScreenPointToRay((Vector3)iPhonePos.position);
				if(Physics.Raycast(ray,out hit))
				{
					// Sound plays for any collider hit, even one that matches no button below.
					audio.Play();
					if("btnCampaignMode" == hit.collider.gameObject.name)
					{
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.POPUP_ACTSELECT,gameObject,string.Empty);
					}
					if("btnSurvivalMode" == hit.collider.gameObject.name)
					{
						GameObject objTemp = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.HELLGATE,gameObject,string.Empty);
						objTemp.SendMessage("SurvivalSound");
					}
					// m_bStoreCheck blocks store taps after the first, so the scene-change
					// coroutine starts at most once per instance.
					if("btnStore" == hit.collider.gameObject.name&&m_bStoreCheck == true)
					{
						m_bStoreCheck = false;
						StartCoroutine(GameSetting.instance.NextLevel(this.gameObject,"store"));
					}
					if("title_leaderboards" == hit.collider.gameObject.name)
					{
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.RANK_SURVIVAL,this.gameObject,string.Empty);
					}
					if("btnDailyMission" == hit.collider.gameObject.name)
					{
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.DAILYQUEST,gameObject,string.Empty);
					}
					if("title_Notice" == hit.collider.gameObject.name)
					{
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.UPDATENEWS,gameObject,string.Empty);
					}
					if("title_Facebook" == hit.collider.gameObject.name)
					{
						PressedWebFacebook();
					}
					if("UI_sim_option" == hit.collider.gameObject.name)
					{
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.OPTION,gameObject,string.Empty);
					}
					if("Icon_GameCenter" == hit.collider.gameObject.name)
					{
						LeaderBoardManager.instance.ShowLeaderBoard();
					}
					if("Test" == hit.collider.gameObject.name)
					{
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.TEST,gameObject,string.Empty);
					}
				}
			}
		}
		// Escape is checked every frame, touch or not, and only opens the quit alert.
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			EtceteraAndroid.showAlert(Language.Get("popup_quit"),Language.Get("popup_quittext"),Language.Get("popup_quityes"),Language.Get("popup_quitno"));
			return;
		}
		
	}
	private void ShowChartBoost()
	{
	}
	void SetZooZooBubblePopUp()
	{
		// Sets the bonus flag, shows the feed-bonus animation with a supply image and 20000 GP
		// text, credits 20000 GP, and destroys the effect after 2 seconds.
		GameManager.instance.CompleteRateBonus = true;	
		GameObject objTemp = (GameObject)Instantiate(m_objFeedBonus);
		ExText Message = objTemp.transform.FindChild("Animation").transform.FindChild("Text_Message").GetComponent<ExText>();
		GameObject objImage = objTemp.transform.FindChild("Animation").transform.FindChild("UI_Item").gameObject;
		string strSupplyImage =  "Textures/Supply/UI_supplies_04";
		Message.SetText("20000 GP");
		Texture2D LocalImage = (Texture2D)Resources.Load(strSupplyImage);
		objImage.renderer.material.mainTexture = LocalImage;
		objTemp.animation.Play("FeedBonus");
		GameManager.instance.Gp+=20000;
		Destroy(objTemp,2f);
	}
}
