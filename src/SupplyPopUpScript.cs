/*
 * Runs a supply reward popup. SetSupply grants the bonus resources at once and stores m_sData, and
 * it must run before Start, because Start's SetTitleLevel reads m_sData to pick icon textures and
 * build the message and benefit strings. Start also plays the open animation and sound and
 * registers an ad. Quit is reached through Escape or the OK button; it removes the ad, sends
 * "Resume" to the control object and destroys the popup. Facebook and Twitter taps post the
 * strings that SetTitleLevel built.
 */
using UnityEngine;

public class SupplyPopUpScript : CommonSocialFeedScript 
{
	GameObject		m_objControl;

	Camera m_cCamera;

	public AudioClip m_sndSupplyUp;
	public AudioClip m_sndSelect;

	SupplyData		m_sData;

	GameObject m_objBtnOk;

	string m_strMent;
	string m_strBenefit;

	/// <summary>
	/// Set by Quit so that a second Escape or OK before the destroyed object is gone does not play
	/// the sound or send Resume again.
	/// </summary>
	bool m_bEnd;

	// Use this for initialization
	void Start () 
	{ 
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();

		// 오케이.
		m_objBtnOk			= transform.FindChild("Ok").gameObject;

		// 페이스북.
		m_objFaceBook		= transform.FindChild("Facebook").transform.FindChild("Facebook").gameObject;

		// 트위터.
		m_objTwitter		= transform.FindChild("Twitter").transform.FindChild("Twitter").gameObject;

		animation.Play();

		// 사운드.
		audio.clip			= m_sndSupplyUp;
		audio.Play();

		// 종료된게 아니다.
		m_bEnd = false;

		// 타이틀 레벨
		SetTitleLevel();

		// 페이스북 세팅
		GameManager.instance.SetFaceBook(m_objFaceBook);

		// 트위터 세팅
		GameManager.instance.SetTwitter(m_objTwitter, false);

		// 광고 등록
		GameSetting.instance.Ad(0f, true);
	}	

	/// <summary>
	/// Sets the supply.
	/// </summary>
	/// <param name="sData">S data.</param>
	void SetSupply(SupplyData sData)
	{
		// Bullet time, grenades and GP are added as soon as the data arrives, so calling this
		// twice grants the bonuses twice.
		m_sData = sData;

		// 실제로 제공해준다.
		GameManager.instance.BlitTime			+= m_sData.m_iBonus_Bullet;
		GameManager.instance.Grenade			+= m_sData.m_iBonus_Granade;
		GameManager.instance.Gp					+= m_sData.m_iBonus_Gp;
	}

	/// <summary>
	/// Sets the control.
	/// </summary>
	/// <param name="objControl">Object control.</param>
	void SetControl(GameObject objControl)
	{
		m_objControl			= objControl;
	}

	/// <summary>
	/// Sets the title level.
	/// </summary>
	void SetTitleLevel()
	{
		ExText txtSubtitle = transform.FindChild("Text_Subtitle").GetComponent<ExText>();
		ExText txtBenefit = transform.FindChild("Text_Benefit").GetComponent<ExText>();

		// Only two supply types are handled. For any other type, m_strMent and m_strBenefit keep
		// their previous values, which are null on the first call.
		switch(m_sData.m_eType)
		{ 

		// 총기 레벨 업
		case eSUPPLY.SUPPLY_GUNLEVEL_FIRST:
		{

			// The gun level supply shows a single icon, UI_Item3, and hides the other two.
			transform.FindChild("UI_Item1").renderer.enabled = false;
			transform.FindChild("UI_Item2").renderer.enabled = false;

			Renderer render = transform.FindChild("UI_Item3").renderer;
			render.enabled = true;
			
			string path = "Textures/Supply/UI_supplies_02";	
			Texture2D tex = (Texture2D)Resources.Load(path);
			render.material.mainTexture = tex;

			// 멘트
			m_strMent = Language.Get("popup_supplies_gunlevel");

			// 혜택.
			m_strBenefit = Language.Get("ingame_bullettime") + " x1";

			break;
		}
			
		// 계급 상승
		case eSUPPLY.SUPPLY_RANK_FIRST:
		{
			// 4개다
			if(m_sData.m_iValue2 == 4)
			{
				// This branch is reached only when m_iValue2 is 4. For any other value, this case
				// sets no textures and no strings.
				transform.FindChild("UI_Item3").renderer.enabled = false;
					
				string path = "Textures/Supply/UI_supplies_01";	
				Texture2D tex = (Texture2D)Resources.Load(path);
				transform.FindChild("UI_Item1").renderer.material.mainTexture = tex;
		
					
				path = "Textures/Supply/UI_supplies_02";	
				tex = (Texture2D)Resources.Load(path);
				transform.FindChild("UI_Item2").renderer.material.mainTexture = tex;

				// 멘트
				m_strMent = Language.Get("popup_supplies_rank1") + " " + GameManager.instance.Set.ToString() + Language.Get("popup_supplies_rank2");
				
				// 혜택
				m_strBenefit = Language.Get("ingame_grenade") + " x1 / " + Language.Get("ingame_bullettime") + " x1";
			}

			break;
		}
		}

		txtSubtitle.SetText(m_strMent);
		txtBenefit.SetText(m_strBenefit);
	}

	/// <summary>
	/// 끈다.
	/// </summary>
	void Quit()
	{ 
		if(m_bEnd == true)
			return;

		m_bEnd = true;

		audio.clip			= m_sndSelect;
		audio.Play();

		// 광고
		GameSetting.instance.DestoryAd();

		// The ad is removed before control is handed back with Resume.
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
		
	}
	
	// Update is called once per frame
	void Update () 
	{ 
		// Escape closes the popup, and the return skips touch handling for the rest of this frame.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		
		if(0<iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos v = iPhoneToMouse.GetTouch(0);
			
			//클릭.
			if(v.phase == TouchPhase.Ended)
			{
				RaycastHit hit;
				Ray ray = m_cCamera.ScreenPointToRay(v.position);
				
				if(true == Physics.Raycast(ray, out hit))
				{
					// 오케이.
					if("Ok" == hit.collider.gameObject.name)
					{	
						Quit();
					}
					else
					// 페이스북
					if("Facebook" == hit.collider.gameObject.name)
					{ 
						audio.clip			= m_sndSelect;
						audio.Play();

						// 메세지
						string strTitle = "I've Got Supply" + GameSetting.instance.FACEBOOK_MENT;;
						// The caption and description reuse the strings that SetTitleLevel built.
						string strCaption = m_strMent;
						string strDescription = m_strBenefit;
						GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_SUPPLY, 
						                                  strTitle, 
						                                  strCaption, 
						                                  strDescription, 
						                                  "1");
						
						//싱글이면 해준다.
						if(GameManager.instance.Test() == true)
						{
							CompleteFaceBookFeed();
						} 
					}
					else
					// 트위터
					if("Twitter" == hit.collider.gameObject.name)
					{ 
						audio.clip			= m_sndSelect;
						audio.Play();

						// 메세지
						string msg = m_strMent;
						// Twitter receives only the message string, without the benefit text.
						GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_SUPPLY, msg);
						
						//싱글이면 해준다.
						if(GameManager.instance.Test() == true)
						{
							CompleteTwitterFeed();
						}
					}
				} 
			}
		}
	}
}
