/*
 * Runs the hell gate reward popup. Start finds the child buttons and camera, plays the open
 * animation and reward sound, and calls SetTitleLevel. SetTitleLevel reads the kill count from
 * ZombieManagerScript.ResultGameData, computes the GP reward, adds it to GameManager.instance.Gp
 * and highlights the kill bracket that was reached. Update raycasts each finished touch through
 * the popup's own camera and acts on the name of the object that was hit: OK calls Quit, while
 * Facebook and Twitter post a feed built from the kill count and m_iGpPlus. Quit sends "Resume" to
 * m_objControl, so SetControl must have set it before OK is tapped.
 */
using UnityEngine;

public class HellGateRewardScript : CommonSocialFeedScript
{
	Camera m_cCamera;
	GameObject		m_objControl;

	public AudioClip m_sndHellReward;
	public AudioClip m_sndSelect;
	
	public GameObject m_objSmallItem;

	GameObject m_objBtnOk;

	/// <summary>
	/// Holds the final GP reward after every multiplier in SetTitleLevel. Update reuses this value
	/// in the feed text.
	/// </summary>
	int m_iGpPlus;
	
	/// <summary>
	/// Each EMPTY colour uses the same RGB as its SELECT partner but about 0.39 alpha, which dims
	/// the brackets that were not reached.
	/// </summary>
	public Color COLOR_EMPTY_GP = new Color(1.000f, 1.000f, 1.000f, 0.39215687f);
	public Color COLOR_SELECT_GP = new Color(1.000f, 1.000f, 1.000f, 1.000f);
	
	public Color COLOR_EMPTY_TEXTGP = new Color(1.000f, 0.78431374f, 0.0f, 0.39215687f);
	public Color COLOR_SELECT_TEXTGP = new Color(1.000f, 0.78431374f, 0.0f, 1.000f);
	
	public Color COLOR_EMPTY_TEXTKILL = new Color(1.000f, 0.000f, 0.0f, 0.39215687f);
	public Color COLOR_SELECT_TEXTKILL = new Color(1.000f, 0.000f, 0.0f, 1.000f);

	/// <summary>
	/// Indexed as [gun tier, hell gate mode], with 6 rows and 4 columns, so the tier must be 0–5
	/// and the mode 0–3 or the lookup throws. For example, tier 2 and mode 0 give 0.25, which cuts
	/// the reward to a quarter.
	/// </summary>
	float[,] HellGateModeTierScore = new float[,] { { 1f, 1f, 1f, 1f },{ 0.5f, 1f, 1f, 1f },
	{ 0.25f, 0.50f, 1f, 1f }, { 0.13f, 0.25f, 0.50f, 1f }, { 0.13f, 0.25f, 0.50f, 1f }, { 0.13f, 0.25f, 0.50f, 1f } };

	// Use this for initialization
	public override void Start () 
	{ 
		// 확인
		m_objBtnOk			= transform.FindChild("UI_popup_ok").gameObject;
		
		// 페이스 북
		m_objFaceBook		= transform.FindChild("Facebook").transform.FindChild("Facebook").gameObject;
		
		// 트위터.
		m_objTwitter		= transform.FindChild("Twitter").transform.FindChild("Twitter").gameObject;

		// Update uses this camera, not the main camera, to turn touch positions into rays.
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();

		animation.Play();

		// 사운드.
		audio.clip			= m_sndHellReward;
		audio.Play();
		
		// 타이틀 레벨
		SetTitleLevel();
		
		// 페이스북 세팅
		GameManager.instance.SetFaceBook(m_objFaceBook);
			
		// 트위터 세팅
		GameManager.instance.SetTwitter(m_objTwitter, false);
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
	/// 끈다.
	/// </summary>
	void Quit()
	{ 
		// Resume is sent before the popup removes itself. m_objControl must have been set through
		// SetControl before this point.
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
	}

	/// <summary>
	/// Maps the kill count to a bracket from 1 to 6, with thresholds at 50, 100, 300, 500, 1000 and
	/// 2000. Below 50 it returns 0, which matches no bracket, so none is highlighted. For example,
	/// 750 kills meets 500 but not 1000 and gives 4.
	/// </summary>
	int ClearCount(int iKill)
	{
		int iReturn = 0;

		if(2000 <= iKill)
		{
			iReturn = 6;
		}
		else
		if(1000 <= iKill)
		{
			iReturn = 5;
		}
		else
		if(500 <= iKill)
		{
			iReturn = 4;
		}
		else
		if(300 <= iKill)
		{
			iReturn = 3;
		}
		else
		if(100 <= iKill)
		{
			iReturn = 2;
		}
		else
		if(50 <= iKill)
		{
			iReturn = 1;
		}

		return iReturn;
	}

	/// <summary>
	/// Sets the title level.
	/// </summary>
	void SetTitleLevel()
	{
		int iKill = ZombieManagerScript.ResultGameData.iCountZombieKill;
		GameObject objBenefit = transform.FindChild("Benefit").gameObject;

		{
			// 좀비 카운터 설정.
			ExText txt = objBenefit.transform.FindChild("Text_Killed").GetComponent<ExText>();
			txt.SetText(iKill.ToString() + " " + Language.Get("ingame_killed"));
		}

		// GP 설정.
		{
			ExText txtGp = transform.FindChild("Text_GpPlus").GetComponent<ExText>();
			txtGp.SetText(string.Empty);

			// The base GP comes from the kill count. The later steps scale this value in order,
			// and each step truncates to int.
			m_iGpPlus = GameManager.instance.HellGateClearBonusGp(iKill);
			SItem item = GameManager.instance.ItemData[(int)ITEM.ITEM_GP_PLUS];
			item = GameManager.instance.GetLevelUpItem(item);

			// When the GP plus item is equipped, the reward is multiplied by 1 + fRate and
			// truncated. For example, 1000 GP with fRate 0.2 becomes 1200, and the text shows 20%.
			if(item.Equip == true)
			{ 
				float fGpPlus = (float)m_iGpPlus;
				fGpPlus = fGpPlus * (1f + item.fRate);
				m_iGpPlus = (int)fGpPlus;
				txtGp.SetText(Language.Get("result_gpplus") + (item.fRate*100f).ToString() + "% " + Language.Get("result_gpplus1"));

				// Shows the item icon at the local origin of the GpPlusPosition child.
				GameObject obj = GameObject.Instantiate(m_objSmallItem) as GameObject;
				obj.transform.parent = transform.FindChild("GpPlusPosition").transform;
				obj.transform.localPosition = new Vector3(0f,0f,0f);
				obj.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false,item.iType);
				GameSetting.instance.SetIconCount(item, obj);
			}

			// 본가 레인보우 모드.
			switch(ZombieManagerScript.ResultGameData.eGpDisseminationMode)
			{ 
			// Modes 1 to 5 add 5%, 10%, 15%, 20% or 25% of the current value, applied after the
			// item bonus. For example, 1200 under DISSEMINATION_3 becomes 1200 + 180 = 1380. Any
			// other mode leaves the value unchanged.
			case GPDISSEMINATION.DISSEMINATION_1:
				{ 
					m_iGpPlus += (int)((float)m_iGpPlus*0.05f);
				}
				break;
			case GPDISSEMINATION.DISSEMINATION_2:
				{ 
					m_iGpPlus += (int)(m_iGpPlus*0.10f);
				}
				break;
			case GPDISSEMINATION.DISSEMINATION_3:
				{ 
					m_iGpPlus += (int)(m_iGpPlus*0.15f);
				}
				break;
			case GPDISSEMINATION.DISSEMINATION_4:
				{ 
					m_iGpPlus += (int)(m_iGpPlus*0.20f);
				}
				break;
			case GPDISSEMINATION.DISSEMINATION_5:
				{ 
					m_iGpPlus += (int)(m_iGpPlus*0.25f);
				}
				break;
			}

			GunData gData = GunManager.instance.GetGunData(string.Empty);

			int iMode = (int)GameManager.instance.HellGateMode;
			int iTier = gData.iTier;

			// The gun tier picks the row and the hell gate mode picks the column.
			float fScore = HellGateModeTierScore[iTier, iMode];

			// Scales and truncates the reward; for example, 1380 × 0.5 gives 690.
			m_iGpPlus = (int)(m_iGpPlus * fScore);

			// The tip text is hidden only when the tier and mode cause no reduction.
			if (fScore == 1f)
			{
				GameManager.instance.SetView(transform.FindChild("Text_Tip").gameObject, false);
			}

			transform.FindChild("Text_NumGpPlus").GetComponent<TextMesh>().text = "+" + 
				GameSetting.instance.CommaCount(m_iGpPlus);

			// The reward is granted here during Start, when the popup opens, not when OK is
			// tapped. The counter below shows ViewGp after this addition.
			GameManager.instance.Gp += m_iGpPlus;
			
			// GP 카운터 설정
			objBenefit.transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = 
				GameSetting.instance.CommaCount(GameManager.instance.ViewGp);
		}


		// 클리어 클레스 표시 / 50, 100, 300, 500, 1000, 2000
		{
			GameObject objParent = transform.FindChild("Text_BonusList").gameObject;
			GameObject objBonus = objParent.transform.FindChild("BonusBack").gameObject;

			// Each of the six brackets is first set to the dimmed look, and then only the one
			// whose suffix equals iClearCount is lit. With 0 kills brackets, all six stay dimmed.
			int iClearCount = ClearCount(iKill);

			for(int i=0; i<6; i++)
			{
				int iIndex = i+1;
				string strBonusBackName = "BonusBack" + iIndex.ToString();
				string strGpName = "Gp" + iIndex.ToString();
				string strTextGpName = "Text_Gp" + iIndex.ToString();
				string strTextKillName = "Text_Kill" + iIndex.ToString();

				objBonus.transform.FindChild(strBonusBackName).renderer.enabled = false;
				objParent.transform.FindChild(strGpName).GetComponent<Sprite>().SetColor(COLOR_EMPTY_GP);
				objParent.transform.FindChild(strTextGpName).renderer.material.color = COLOR_EMPTY_TEXTGP;
				objParent.transform.FindChild(strTextKillName).renderer.material.color = COLOR_EMPTY_TEXTKILL;

				if(iClearCount == iIndex)
				{
					objBonus.transform.FindChild(strBonusBackName).renderer.enabled = true;
					objParent.transform.FindChild(strGpName).GetComponent<Sprite>().SetColor(COLOR_SELECT_GP);
					objParent.transform.FindChild(strTextGpName).renderer.material.color = COLOR_SELECT_TEXTGP;
					objParent.transform.FindChild(strTextKillName).renderer.material.color = COLOR_SELECT_TEXTKILL;
				}
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{ 
		// Only the first touch is examined, and only when its phase is Ended.
		if(0<iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos v = iPhoneToMouse.GetTouch(0);
			
			//클릭.
			if(v.phase == TouchPhase.Ended)
			{
				RaycastHit hit;
				Ray ray = m_cCamera.ScreenPointToRay(v.position);
				
				// Acts on the collider's name, so these strings must match the child objects that
				// Start looks up.
				if(true == Physics.Raycast(ray, out hit))
				{
					// 오케이.
					if("UI_popup_ok" == hit.collider.gameObject.name)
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
						string strTitle = "HellGate Reward";
						// The feed text uses m_iGpPlus, so it shows the final reward after every
						// multiplier.
						string strFeed = Language.Get("popup_hellgatereward_feed1") + 
							GameSetting.instance.CommaCount(ZombieManagerScript.ResultGameData.iCountZombieKill) + 
								Language.Get("popup_hellgatereward_feed2") + 
									GameSetting.instance.CommaCount(m_iGpPlus) + 
									Language.Get("popup_hellgatereward_feed3");
						GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_HELLGATE, 
						                                  strTitle, 
						                                  strFeed, 
						                                  string.Empty, 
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
						string strTitle = "HellGate Reward";
						string strFeed = Language.Get("popup_hellgatereward_feed1") + 
							GameSetting.instance.CommaCount(ZombieManagerScript.ResultGameData.iCountZombieKill) + 
									Language.Get("popup_hellgatereward_feed2") + 
									GameSetting.instance.CommaCount(m_iGpPlus) + 
									Language.Get("popup_hellgatereward_feed3");
						// The Twitter feed gets only the message text, with no title.
						GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_HELLGATE, strFeed);
						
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
