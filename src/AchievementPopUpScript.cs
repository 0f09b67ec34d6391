/*
 * Shows a one-time reward pop-up for an achievement, then hands control back. The owner passes its
 * control object through SetControl, which must happen before SetAchievement or Quit, because both
 * send Resume to it. SetAchievement picks a title routine by group, which fills the subtitle and
 * benefit strings and the three item icon slots; ITEMKILL rewards are also added to the game
 * totals. Start plays the entrance animation and sound, registers the share buttons and shows an
 * ad. Update turns Escape or a tap on Ok into Quit, and a tap on a share button into a post built
 * from the same two strings.
 */
using UnityEngine;

public class AchievementPopUpScript : CommonSocialFeedScript {

	/// <summary>
	/// Object that receives Resume when the pop-up closes; it is set only by SetControl.
	/// </summary>
	GameObject m_objControl;

	Camera m_cCamera;

	public AudioClip m_sndSupplyUp;
	public AudioClip m_sndSelect;

	/// <summary>
	/// Achievement being shown; its m_iId selects the case inside whichever title routine the group
	/// picks.
	/// </summary>
	private ACHIEVEMENTINFO m_sData;


	GameObject m_objBtnOk;

	/// <summary>
	/// Built by the title routines; Update reuses m_strMent as the subtitle of Facebook posts and
	/// the Twitter text, and m_strBenefit as the Facebook caption.
	/// </summary>
	string m_strMent;
	string m_strBenefit;


	void Start()
	{
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
		
		m_objBtnOk = transform.FindChild("Ok").gameObject;

        m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("Facebook").gameObject;
		m_objTwitter = transform.FindChild("Twitter").transform.FindChild("Twitter").gameObject;
        
		
		animation.Play();
		audio.clip = m_sndSupplyUp;
		audio.Play();
		
		GameManager.instance.SetFaceBook(m_objFaceBook);
		GameManager.instance.SetTwitter(m_objTwitter, false);
		// The ad shown here is removed again in Quit or in the closing branch of SetAchievement.
		GameSetting.instance.Ad(0.0f, true);
	}


	/// <summary>
	/// Only BOSS and ITEMKILL groups are shown. Any other group closes the pop-up at once
	/// without showing anything.
	/// </summary>
	void SetAchievement(ACHIEVEMENTINFO sData)
	{
		m_sData = sData;

		if (sData.m_iGroup == (int)ACHIEVEMENT_TYPE.BOSS) 
		{
			SetTitleLeveBoss();
		}
		else if (sData.m_iGroup == (int)ACHIEVEMENT_TYPE.ITEMKILL)	//아이템
		{
			SetTitleLeveItemKill();
			// ITEMKILL grants its reward while the pop-up is being set up, before any button is
			// tapped; no BOSS reward is added anywhere in this class.
			GameManager.instance.BlitTime 	+= m_sData.m_iBullet;
			GameManager.instance.Grenade 	+= m_sData.m_iGranade;
		}
		else
		{
			// Unknown groups close through the same steps as Quit, but without the select sound.
			GameSetting.instance.DestoryAd();
			m_objControl.SendMessage("Resume");
			Destroy(gameObject);
		}
	}

	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

	void SetTitleLeveBoss()	//보스 one time 업적
	{
		ExText objGrade = transform.FindChild("Text_Subtitle").GetComponent<ExText>();
		ExText objDesc = transform.FindChild("Text_Benefit").GetComponent<ExText>();

		// m_iId is read as an eBossType index: 0 grenades, 1 bullet time, 2 and 3 mixed rewards, 4
		// magazines. An id outside 0 to 4 matches no case, and the two strings keep their earlier
		// values.
		eBossType iBossType = (eBossType)m_sData.m_iId;
		switch(iBossType)
		{
			case eBossType.GRANADE_5:		// 일회 수류탄 5개
				// Single-reward cases hide the first two icon slots and show their one icon in
				// UI_Item3.
				transform.FindChild("UI_Item1").renderer.enabled = false;
				transform.FindChild("UI_Item2").renderer.enabled = false;

				Renderer objIcon3 = transform.FindChild("UI_Item3").renderer;
				objIcon3.enabled = true;
				objIcon3.material.mainTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_01");
				
				m_strMent = Language.Get("halloween_objective_1_name");					//수류탄 5개 모으기
				m_strBenefit = Language.Get("ingame_grenade") + " x5";
				break;
			
			case eBossType.BULLETTIME_5:	// 일회 시간제한 5개 
				transform.FindChild("UI_Item1").renderer.enabled = false;
				transform.FindChild("UI_Item2").renderer.enabled = false;
				
				Renderer objIcon4 = transform.FindChild("UI_Item3").renderer;
				objIcon4.enabled = true;
				objIcon4.material.mainTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_02");
				
				m_strMent = Language.Get("halloween_objective_2_name");				//시간제한 5개 모으기
				m_strBenefit = Language.Get("ingame_bullettime") + " x5";
				break;
			
			case eBossType.ALLREWARD_2_2_1:	// 일회수류탄2+시간제한2+추가탄알집1
				
				// Mixed rewards leave the slot renderers as the prefab has them and set all three
				// textures: UI_Item1 grenade, UI_Item3 bullet time, UI_Item2 magazine.
				transform.FindChild("UI_Item1").renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_01");
				
			
				transform.FindChild("UI_Item3").renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_02");

				transform.FindChild("UI_Item2").renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_03");
				
				m_strMent = Language.Get("halloween_objective_3_name");		//수류탄2
				// Example result: "<grenade label> x2 / <bullet time label> x2 / <magazine label>
				// x1", with each label taken from Language.Get.
				m_strBenefit = Language.Get("ingame_grenade") + " x2" + " / " + Language.Get("ingame_bullettime") + " x2" + " / " + Language.Get("store_itemname11_1") + " x1";
				break;
			
			case eBossType.ALLREWARD_1_1_3:	// 일회 수류탄1+시간제한1+추가탄알집3
				
				transform.FindChild("UI_Item1").renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_01");				
			
				transform.FindChild("UI_Item3").renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_02");

				transform.FindChild("UI_Item2").renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_03");
				
				m_strMent = Language.Get("halloween_objective_4_name");				//수류탄1
				m_strBenefit = Language.Get("ingame_grenade") + " x1" + " / " + Language.Get("ingame_bullettime") + " x1" + " / " + Language.Get("store_itemname11_1") + " x3";
				break;
			
			case eBossType.STAMINA_5:
				
				transform.FindChild("UI_Item1").renderer.enabled = false;
				transform.FindChild("UI_Item2").renderer.enabled = false;
				
				Renderer objIcon8 = transform.FindChild("UI_Item3").renderer;
				objIcon8.enabled = true;
				// The magazine icon, supplies_03, as in the mixed rewards above.
				objIcon8.material.mainTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_03");
								
				m_strMent = Language.Get("halloween_objective_5_name");				//추가 탄알집 5개 모으기
				m_strBenefit = Language.Get("store_itemname11_1") + " x5";
				break;
		}

		// Both texts are set after the switch, so each case only has to fill the two strings.
		objGrade.SetText(m_strMent);
		objDesc.SetText(m_strBenefit);
	}

	void SetTitleLeveItemKill()		// 아이템 one time 업적
	{
		ExText objGrade = transform.FindChild("Text_Subtitle").GetComponent<ExText>();
		ExText objDesc = transform.FindChild("Text_Benefit").GetComponent<ExText>();

		// m_iId is read as an eItemKill index: 0 is bullet time and 1 is grenades, each shown as
		// x2.
		eItemKill iItemKill = (eItemKill)m_sData.m_iId;
		switch(iItemKill)
		{
			case eItemKill.BULLETTIME: 
				transform.FindChild("UI_Item1").renderer.enabled = false;
				transform.FindChild("UI_Item2").renderer.enabled = false;
				
				Renderer objIcon = transform.FindChild("UI_Item3").renderer;
				objIcon.enabled = true;
				objIcon.material.mainTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_02");				
				
				m_strMent = Language.Get("halloween_objective_6_name");
				m_strBenefit = Language.Get("ingame_bullettime") + " x2";
				break;

			case eItemKill.GRANADE:
				transform.FindChild("UI_Item1").renderer.enabled = false;
				transform.FindChild("UI_Item2").renderer.enabled = false;
				
				Renderer objIcon2 = transform.FindChild("UI_Item3").renderer;
				objIcon2.enabled = true;
				objIcon2.material.mainTexture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_01");
				
				m_strMent = Language.Get("halloween_objective_7_name");
				m_strBenefit = Language.Get("ingame_grenade") + " x2";
				break;
		}

		objGrade.SetText(m_strMent);
		objDesc.SetText(m_strBenefit);
	}

	
	/// <summary>
	/// Closes the pop-up in order: select sound, ad removal, Resume to the control object, then
	/// destruction.
	/// </summary>
	void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		GameSetting.instance.DestoryAd();
		
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
	}

	/// <summary>
	/// Values are cast from m_iId, so their order must match the ids stored in the achievement
	/// data.
	/// </summary>
	enum eBossType
	{	
		GRANADE_5= 0,		//수류탄 5개
		BULLETTIME_5,		// 시간제한 5개 
		ALLREWARD_2_2_1,	//수류탄2+시간제한2+추가탄알집1
		ALLREWARD_1_1_3,	// 수류탄1+시간제한1+추가탄알집3
		STAMINA_5,
	}

	enum eItemKill
	{
		BULLETTIME = 0,	
		GRANADE,					
	}
	
	void Update()
	{
		// Escape is checked before touches and returns at once, so a tap in the same frame is
		// ignored.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		else if(iPhoneToMouse.touchCount > 0)
		{
			// Only the first touch is read, and only on the frame it ends.
			iPhoneToMouse.pos objTouches = iPhoneToMouse.GetTouch(0);
			if(objTouches.phase == TouchPhase.Ended)
			{
				Ray objRay;
				RaycastHit objRayHit;
				objRay = m_cCamera.ScreenPointToRay(objTouches.position);
				if (Physics.Raycast(objRay, out objRayHit))
				{
					if("Ok" == objRayHit.collider.gameObject.name)
					{
						Quit();
					}
					else if("Facebook" == objRayHit.collider.gameObject.name)
					{
						audio.clip = m_sndSelect;
						audio.Play();
						string title =              "I've Got Supply" + GameSetting.instance.FACEBOOK_MENT;
						string subtitle =           m_strMent;
						string caption =            m_strBenefit;
						GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_SUPPLY, title, subtitle, caption, "1");
						// When Test() returns true, the completion handler inherited from
						// CommonSocialFeedScript runs right away.
						if( GameManager.instance.Test() ) {
							CompleteFaceBookFeed();
						}
					}
					else if("Twitter" == objRayHit.collider.gameObject.name)
					{
						audio.clip = m_sndSelect;
						audio.Play();
						string subtitle =           m_strMent;
						GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_SUPPLY, subtitle);
						if( GameManager.instance.Test() ) {
							CompleteTwitterFeed();
						}
					}
				}
			}
		}
	}
}
