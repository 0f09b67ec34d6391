/*
 * Shows the player's current rank with its icon and bonuses, refills stamina and removes any ad as
 * the pop-up opens. Start fills the display from the user's experience. Update plays the select
 * sound on any hit, closes on Ok or Escape, and builds Facebook or Twitter rank posts by looking
 * the level up again. SetControl must supply the object that receives Resume on close.
 */
using UnityEngine;

public class GradePopUpScript : CommonSocialFeedScript {

	GameObject m_objControl;

	Camera m_cCamera;

	public AudioClip m_sndLevelUp;
	public AudioClip m_sndSelect;

	GameObject m_objBtnOk;

	void Start()
	{
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
		
		m_objBtnOk = transform.FindChild("UI_popup_ok").gameObject;

        m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("Facebook").gameObject;
		m_objTwitter = transform.FindChild("Twitter").transform.FindChild("Twitter").gameObject;

		animation.Play();
		audio.clip = m_sndLevelUp;
		audio.Play();
		
		SetTitleLevel();

		GameManager.instance.SetFaceBook(m_objFaceBook);
		GameManager.instance.SetTwitter(m_objTwitter, false);
		GameSetting.instance.DestoryAd();
		// Stamina is refilled as the pop-up opens, not when Ok is pressed.
		GameManager.instance.RefillStamina();
	}

	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

	void SetTitleLevel()
	{
		int iCurExp = GameManager.instance.UserExp;

		// 현재 유저의 경험치에 해당하는 level 구하기.
		Level sLevel = GameManager.instance.GetLevel(iCurExp);

		// 아이콘 셋팅 
		GameObject objIcon = transform.FindChild("UI_icon").gameObject;
		// The icon path uses the level id; for example, id 4 loads Textures/Level/Level_4.
		objIcon.renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Level/Level_" + sLevel.iId.ToString());
		
		// 등급 optset
		GameObject objGradeRoot = transform.FindChild("Text_GradeUpgraded").gameObject;
		ExText objGrade = objGradeRoot.transform.FindChild("Text_Lv").GetComponent<ExText>();
		ExText objDesc = transform.FindChild("Text_LvBenefit").GetComponent<ExText>();
		
		objGrade.SetText(Language.Get(sLevel.strLevel));
				
		string strDesc = string.Empty;
		// Example: fPlusExp 10 and fPlusHealth 5 give "<exp label> +10% / <hp label> +5%". With
		// only one positive bonus no separator is added, and with none the text stays empty.
		if (0 < sLevel.fPlusExp)
		{
			strDesc += Language.Get("stat_exp")+" +"+sLevel.fPlusExp.ToString()+"%";
		}

		if (0 < sLevel.fPlusHealth)
		{
			if (string.Empty != strDesc)
			{
				strDesc += " / ";
			}

			strDesc += Language.Get("sim_playershp")+" +"+sLevel.fPlusHealth.ToString()+"%";
		}

		objDesc.SetText(strDesc);
	}

	
	/// <summary>
	/// This Quit plays no sound and removes no ad; the ad was already removed in Start.
	/// </summary>
	void Quit()
	{
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
	}

	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		else if(iPhoneToMouse.touchCount > 0)
		{
			iPhoneToMouse.pos objTouches = iPhoneToMouse.GetTouch(0);
			if(objTouches.phase == TouchPhase.Ended)
			{
				Ray objRay;
				RaycastHit objRayHit;
				objRay = m_cCamera.ScreenPointToRay(objTouches.position);
				if (Physics.Raycast(objRay, out objRayHit))
				{
					// The select sound plays for any collider hit, before the button name is
					// checked.
					audio.clip = m_sndSelect;
					audio.Play();
					
					if("UI_popup_ok" == objRayHit.collider.gameObject.name)
					{
						Quit();
					}
					else if("Facebook" == objRayHit.collider.gameObject.name)
					{
						Level sLevel = GameManager.instance.GetLevel(GameManager.instance.UserExp);
						string title =              "New Rank Achieved" + GameSetting.instance.FACEBOOK_MENT;
						// The post uses strLevel as stored, while the screen shows it through
						// Language.Get.
						string subtitle =           "I've Achieved "+ sLevel.strLevel + " Rank.";
						string caption =            "New Rank Bonus Applied.";
						string img_id =             sLevel.iId.ToString();
						GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_GRADE, title, subtitle, caption, img_id);
						if( GameManager.instance.Test() ) {
							CompleteFaceBookFeed();
						}
					}
					else if("Twitter" == objRayHit.collider.gameObject.name)
					{
						Level sLevel = GameManager.instance.GetLevel(GameManager.instance.UserExp);
						string subtitle =           "I've Achieved "+ sLevel.strLevel + " Rank.";
						GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_GRADE, subtitle);
						if( GameManager.instance.Test() ) {
							CompleteTwitterFeed();
						}
					}
				}
			}
		}
	}
}
