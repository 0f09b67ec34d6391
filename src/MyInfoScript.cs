/*
 * Builds the player profile screen in Start: best score, level name, experience bar and icon,
 * stage and achievement clear rates, per-act lock state, medals, and a row of small item icons
 * with the upgrade percentages. SetObject counts the acts 1 to 4 whose final stage is graded into
 * m_iActClearCount, and Update later uses that count to decide which act taps open the medal
 * popup. Update quits on Escape; otherwise it raycasts a finished touch and opens popups or the
 * store by collider name. Quit plays the select sound, sends Resume to the owner and destroys this
 * screen.
 */
using UnityEngine;
using System.Collections;

public class MyInfoScript : MonoBehaviour
{
	public GameObject m_objPlayerLv;
	GameObject m_objPlayerStats;
	GameObject m_objGunLv;
	/// <summary>
	/// Starts at 1 because Act1 is always tappable; each of acts 1 to 4 whose last stage has a
	/// grade above GRADE_NON adds one, and ActN opens only while this is at least N. With acts 1
	/// and 2 graded it reaches 3, opening Act1 to Act3.
	/// </summary>
	int m_iActClearCount = 1;

	/// <summary>
	/// Act panels assigned in the inspector; each Text_Amount label reads the localized ui_act text
	/// plus its position + 1.
	/// </summary>
	public GameObject[] m_arrACT;
	/// <summary>
	/// Prefab cloned once for each small item icon by CreateSmallIcon.
	/// </summary>
	public GameObject m_objSmallItem;

	GameObject m_objControl;
	
	Camera m_cCamera;

	public AudioClip m_sndSelect;

	void Start()
	{		
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
		m_objPlayerStats = transform.FindChild("Player_Stats").gameObject;
		m_objGunLv = transform.FindChild("Gun_Lv").gameObject;

		SetObject();
		SetMedal();
		SetSmallIcon();

		
		AchievementManager.instance.ReportSameCount(ACHIEVEMENT_TYPE.SPECIAL, 1);
	}

	/// <summary>
	/// Fills the stats panel in one pass; it should run once per screen, because the experience bar
	/// is scaled relative to its current width.
	/// </summary>
	void SetObject()
	{
		GameObject objPlayerStats = transform.FindChild("Player_Stats").gameObject;
		TextMesh hellRecord = objPlayerStats.transform.FindChild("Num_HellGateScore").GetComponent<TextMesh>();
		hellRecord.text = GameManager.instance.HellGateBestScore.ToString();

		// 유저레벨
		int iExp = GameManager.instance.UserExp;
		Level data = GameManager.instance.GetLevel(iExp);
		ExText txtLV = m_objPlayerLv.transform.FindChild("Text_Lv").GetComponent<ExText>();
		txtLV.strAddress = data.strLevel;
		txtLV.SetLanguageText();

		GameObject objBar = m_objPlayerLv.transform.FindChild("UI_bar_exp").gameObject;
		Vector3 vScale = objBar.transform.localScale;
		float fScale = objBar.transform.localScale.x;
		// The x scale is multiplied by LevelRate of the current experience, so a bar laid out at x
		// = 2 with a rate of 0.25 ends at 0.5.
		vScale.x = fScale * GameManager.instance.LevelRate(GameManager.instance.UserExp);
		objBar.transform.localScale = vScale;

		GameObject objTexLv = m_objPlayerLv.transform.FindChild("UI_icon").gameObject;
		string strLvIcon = "Textures/Level/Level_" + data.iId.ToString();
		Texture2D texLv = (Texture2D)Resources.Load(strLvIcon);
		objTexLv.renderer.material.mainTexture = texLv;

		for(int i = 0 ; i < m_arrACT.Length ; ++i)
		{
			TextMesh textAmount = m_arrACT[i].transform.FindChild("Text_Amount").GetComponent<TextMesh>();
			int num = i + 1;
			textAmount.text = Language.Get("ui_act") + num;
		}

		// Acts 1 to 4 are judged only by the grade of their stage MAX_GAMESTAGE; an ungraded act
		// is dimmed, and a graded one raises m_iActClearCount and hides its lock.
		for ( int i = 1 ; i <= 4 ; ++i )
		{
			if((int)GRADE.GRADE_NON >= GameManager.instance.GetStgageGrade(i, GameSetting.MAX_GAMESTAGE))
			{
				SetACTObjectColor(i);
			}
			else
			{
				m_iActClearCount = m_iActClearCount + 1;

				GameObject objWindow = m_arrACT[i].transform.FindChild("Window").gameObject;
				GameManager.instance.SetView( objWindow.transform.FindChild("lock").gameObject, false ); 
			}
		}

		SetAchievement();

		//업적 미션 클리어 현황
		TextMesh missionClear = m_objPlayerStats.transform.FindChild("Num_MissionClear").GetComponent<TextMesh>();
		TextMesh missionClearRate = m_objPlayerStats.transform.FindChild("Num_MissionClearRate").GetComponent<TextMesh>();
		int iSucessCount = 0;

		// Counts every stage graded above GRADE_NON across MAX_SET sets of MAX_GAMESTAGE stages;
		// set numbers passed to GetStgageGrade start at 1.
		for(int k = 0 ; k < GameSetting.MAX_SET ; ++k)
		{
			for(int m = 1 ; m <= GameSetting.MAX_GAMESTAGE ; ++m )
			{
				if( (int)GRADE.GRADE_NON < GameManager.instance.GetStgageGrade(k + 1, m) )
				{
					iSucessCount++;
				}
			}
		}
		// The denominator is the constant 150, independent of MAX_SET and MAX_GAMESTAGE; with 76
		// graded stages the texts read (76/150) and 50 %, since 50.67 is floored to 50.
		float fAllMission = 150;
		float fMissionRate = ((float)iSucessCount / fAllMission) * 100;
		fMissionRate = Mathf.Floor(fMissionRate);
		missionClear.text = "(" + iSucessCount.ToString() + "/" + fAllMission.ToString() + ")";
		missionClearRate.text = fMissionRate.ToString() + " %";
	}

	/// <summary>
	/// Counts every achievement entry of every type and how many are cleared. A BOSS entry counts
	/// only when IsClear holds for each index 0 to 4, while any other type needs only IsClear(0);
	/// with 9 of 12 cleared the texts read (9/12) and 75 %.
	/// </summary>
	void SetAchievement()
	{
		float fAllAchievement = 0.0f;
		float fSuccessAchievement = 0.0f;

		for(int i = 0 ; i < (int)ACHIEVEMENT_TYPE.MAX_ACHIEVEMENT ; ++i)
		{
			ArrayList data = AchievementManager.instance.GetAchieveData((ACHIEVEMENT_TYPE)i);

			for(int j = 0 ; j < data.Count ; ++j)
			{
				ACHIEVEMENTINFO info = (ACHIEVEMENTINFO)data[j];

				bool bSuccess = info.IsClear(0);

				if((int)ACHIEVEMENT_TYPE.BOSS == i)
				{
					bSuccess = true;

					for(int k = 0 ; k < 5 ; ++k)
					{
						if( !info.IsClear(k) )
						{
							bSuccess = false;
						}
					}
				}

				if(bSuccess)
				{
					fSuccessAchievement = fSuccessAchievement + 1;
				}

				fAllAchievement = fAllAchievement + 1;
			}
		}
		
		TextMesh achievement = m_objPlayerStats.transform.FindChild("Num_Achievement").GetComponent<TextMesh>();
		TextMesh achievementRate = m_objPlayerStats.transform.FindChild("Num_AchievementRate").GetComponent<TextMesh>();

		float fAchievementRate = (fSuccessAchievement / fAllAchievement) * 100;
		fAchievementRate = Mathf.Floor(fAchievementRate);

		achievement.text = "(" + fSuccessAchievement.ToString() + "/" + fAllAchievement.ToString() + ")";
		achievementRate.text = fAchievementRate.ToString() + " %";
	}

	/// <summary>
	/// Writes an item's rate as a percentage. Health upgrades also add the current level's
	/// fPlusHealth, so a rate of 0.1 with fPlusHealth 5 shows 15 %; the float is printed unrounded.
	/// </summary>
	void SetIconRateCount(SItem Idata, GameObject gObj)
	{
		float fRate = GameSetting.instance.GetItemRate(Idata);
		TextMesh rateText = gObj.GetComponent<TextMesh>();
		// 특이케이스
		if(Idata.iType == (int)ITEM.ITEM_HEALTHUP)
		{
			int iExp = GameManager.instance.UserExp;
			Level ldata = GameManager.instance.GetLevel(iExp);

			rateText.text = ( (fRate * 100.0f) + ldata.fPlusHealth ).ToString() + " %";
		}
		else
		{
			rateText.text = ( fRate * 100.0f ).ToString() + " %";
		}
	}

	/// <summary>
	/// Stamina, grenade and bullet-time icons are placed first and always drawn as purchased. The
	/// loop then walks ItemData from the last index down, swaps each entry for GetLevelUpItem's
	/// result, adds an icon for every non-gun, non-consumable item and writes the four upgrade
	/// rates.
	/// </summary>
	void SetSmallIcon()
	{
		SItem[] vItemData = GameManager.instance.ItemData;
		
		int iSmallIconCount = 0;
		
		//아이템 무기 초기화
		SItem kItemData = vItemData[(int)ITEM.ITEM_STAMINA];
		CreateSmallIcon(ref iSmallIconCount, true, kItemData);
		
		//서브 무기 넣기 - 샤드
		SItem kSubWeapon = vItemData[(int)ITEM.ITEM_GRENADE];
		CreateSmallIcon(ref iSmallIconCount, true, kSubWeapon);
		
		//엠블럼 넣기 - RIP
		SItem kEmblum = vItemData[(int)ITEM.ITEM_BULLETTIME];
		CreateSmallIcon(ref iSmallIconCount, true, kEmblum);

		for(int i = vItemData.Length - 1 ; i > -1 ; --i)
		{
			SItem Idata;
			Idata = vItemData[i];
			
			// 창고에서 최고레벨 미리 보여주기
			Idata = GameManager.instance.GetLevelUpItem(Idata);

			if(Idata.iType != (int)ITEM.ITEM_GUN && !Idata.bConsume)
			{
				CreateSmallIcon(ref iSmallIconCount, Idata.Purchased, Idata);
			}

			//확률 아이템이면 UI에 정보를 넣자.
			if( Idata.iType == (int)ITEM.ITEM_GUNDAMAGEUP )
			{
				GameObject objRate = m_objGunLv.transform.FindChild("Num_Fire").gameObject;
				SetIconRateCount(Idata, objRate);
			}
			else if(Idata.iType == (int)ITEM.ITEM_HEALTHUP)
			{
				GameObject objRate = m_objGunLv.transform.FindChild("Num_HP").gameObject;
				SetIconRateCount(Idata, objRate);
			}
			else if(Idata.iType == (int)ITEM.ITEM_GP_PLUS)
			{
				GameObject objRate = m_objGunLv.transform.FindChild("Num_GP").gameObject;
				SetIconRateCount(Idata, objRate);
			}
			else if(Idata.iType == (int)ITEM.ITEM_RATEOFFIRE)
			{
				GameObject objRate = m_objGunLv.transform.FindChild("Num_Speed").gameObject;
				SetIconRateCount(Idata, objRate);
			}
		}
	}

	/// <summary>
	/// Clones the icon prefab under the SmallIconPsotion anchor, shifted left by iCount intervals:
	/// the fourth icon (iCount 3) sits 3 × SMALLITEM_INTERVAL to the left. iCount advances through
	/// ref so successive calls line up.
	/// </summary>
	void CreateSmallIcon(ref int iCount, bool bPurchased, SItem Idata)
	{
		// Small Icon을 만들어준다.
		GameObject objPos = transform.FindChild("SmallIconPsotion").gameObject;
		GameObject objSmallIcon = (GameObject)Instantiate(m_objSmallItem);

		Vector3 vPos = objPos.transform.position;
		vPos.x = vPos.x - (iCount * GameSetting.SMALLITEM_INTERVAL);
		objSmallIcon.transform.parent = objPos.transform;
		objSmallIcon.transform.position = vPos;
		objSmallIcon.renderer.material.mainTexture = (Texture)GameSetting.instance.ItemIconTex(false, Idata.iType);

		if(!bPurchased)
		{
			// 안사진거면 회색으로
			SetSmallIconColor(objSmallIcon);
		}
		else
		{
			// Purchased icons get their count text from SetIconCount instead of the gray tint.
			GameSetting.instance.SetIconCount(Idata, objSmallIcon);
		}
		
		iCount = iCount + 1;
	}

	/// <summary>
	/// Tints the icon sprite to opaque gray, 60/255 on each channel, then calls SetLeftPixel.
	/// </summary>
	void SetSmallIconColor(GameObject objSmallIcon)
	{
		GameObject objText = objSmallIcon.transform.FindChild("Text_ItemText").gameObject;
		Sprite spIcon = objSmallIcon.GetComponent<Sprite>();

		Color coluColor = spIcon.color;
		
		coluColor.r = 60.0f / 255.0f;
		coluColor.g = 60.0f / 255.0f;
		coluColor.b = 60.0f / 255.0f;
		coluColor.a = 1.0f;
		
		spIcon.SetColor(coluColor);
		spIcon.SetLeftPixel();
	}

	/// <summary>
	/// Dims the boss and background sprites of an act window to 70/255 gray, slightly lighter than
	/// the 60/255 used for unpurchased items.
	/// </summary>
	void SetACTObjectColor(int iACTNum)
	{
		GameObject objWindow = m_arrACT[iACTNum].transform.FindChild("Window").gameObject;

		Sprite spWindow_Boss = objWindow.transform.FindChild("boss").GetComponent<Sprite>();
		Sprite spWindow_Back = objWindow.transform.FindChild("back1").GetComponent<Sprite>();
		
		Color colorWindow = spWindow_Boss.color;

		colorWindow.r = 70.0f / 255.0f;
		colorWindow.g = 70.0f / 255.0f;
		colorWindow.b = 70.0f / 255.0f;
		colorWindow.a = 1.0f;
		
		spWindow_Boss.SetColor(colorWindow);
		spWindow_Boss.SetLeftPixel();

		spWindow_Back.SetColor(colorWindow);
		spWindow_Back.SetLeftPixel();
	}

	/// <summary>
	/// For each objective it looks up a child named Medal&lt;set&gt;_&lt;group&gt; under that act's
	/// Medal object, Medal2_3 for set 2, group 3, and enables its renderer only when the objective
	/// succeeded; objectives with no such child are skipped.
	/// </summary>
	void SetMedal()
	{
		ArrayList arrObjective = AchievementManager.instance.GetArrayObjective();

		foreach (ObjectiveData data in arrObjective) 
		{
			GameObject objMedal = m_arrACT[data.iSet - 1].transform.FindChild("Medal").gameObject;

			string strMedal = "Medal" + data.iSet.ToString() + "_" + data.iGroup.ToString();

			Transform objMedalSuccess = objMedal.transform.FindChild(strMedal);
			if(objMedalSuccess)
			{
				objMedalSuccess.gameObject.renderer.enabled = data.Success;
			}
		}
	}
	
	void StarNextLevel(string strNextScene)
	{
		StartCoroutine(GameSetting.instance.NextLevel(this.gameObject, strNextScene));
	}
	
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	void Resume()
	{
		enabled = true;
	}
	
	/// <summary>
	/// Disabling the component stops Update, so input is ignored while a popup opened from here is
	/// on top; Resume turns it back on.
	/// </summary>
	void Pause()
	{
		enabled = false;
	}
	
	void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
	}

    /// <summary>
    /// Escape is handled before touches and returns at once; only touch 0 in its Ended phase is
    /// raycast, and unlike the Hell Gate lobby a sound plays only when a known name is hit.
    /// </summary>
    void Update()
    {
		// 여기서 나가자.
		if(Input.GetKeyDown(KeyCode.Escape) == true)
		{
			Quit();

			return;
		}

		//터치해서 메뉴 선택
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touchPos = iPhoneToMouse.GetTouch(0);
			
			if (touchPos.phase == TouchPhase.Ended) 
			{
				Vector3 v = touchPos.position;
				Ray ray = m_cCamera.ScreenPointToRay( v );
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
					if("UI_popup_Info_quit" == hit.collider.gameObject.name)
					{
						Quit();

						return;
					}

					if("Act1" == hit.collider.gameObject.name)
					{
						audio.clip = m_sndSelect;
						audio.Play();
						GameObject objPop = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.POPUP_PROFILE_MEDAL, gameObject, string.Empty);
						objPop.SendMessage("OnStart", 1);
					}
					
					// Act2 to Act5 open only once m_iActClearCount reaches the act number, so Act5
					// needs all four checked acts graded.
					if("Act2" == hit.collider.gameObject.name && 2 <= m_iActClearCount)
					{
						audio.clip = m_sndSelect;
						audio.Play();
						GameObject objPop = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.POPUP_PROFILE_MEDAL, gameObject, string.Empty);
						objPop.SendMessage("OnStart", 2);
					}
					
					if("Act3" == hit.collider.gameObject.name && 3 <= m_iActClearCount)
					{
						audio.clip = m_sndSelect;
						audio.Play();
						GameObject objPop = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.POPUP_PROFILE_MEDAL, gameObject, string.Empty);
						objPop.SendMessage("OnStart", 3);
					}

					if("Act4" == hit.collider.gameObject.name && 4 <= m_iActClearCount)
					{
						audio.clip = m_sndSelect;
						audio.Play();
						GameObject objPop = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.POPUP_PROFILE_MEDAL, gameObject, string.Empty);
						objPop.SendMessage("OnStart", 4);
					}

					if("Act5" == hit.collider.gameObject.name && 5 <= m_iActClearCount)
					{
						audio.clip = m_sndSelect;
						audio.Play();
						GameObject objPop = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.POPUP_PROFILE_MEDAL, gameObject, string.Empty);
						objPop.SendMessage("OnStart", 5);
					}
					
					// 업적
					if("UI_popup_Achievement" == hit.collider.gameObject.name)
					{
						audio.clip = m_sndSelect;
						audio.Play();
						GameObject objPop = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.ACHIEVEMENT, gameObject, string.Empty);
					}

					// 작은 아이콘
					if("SmallIconPsotion" == hit.collider.gameObject.name)
					{
						audio.clip = m_sndSelect;
						audio.Play();


						// Tapping the icon row opens the store scene and marks INDICATE_STORE.
						StarNextLevel(GameSetting.S_STORE);

						GameSetting.instance.SetIndicate("INDICATE_STORE", true);
					}

					// 세부정보
					if( "UI_popup_PlayerStats" == hit.collider.gameObject.name )
					{
						audio.clip = m_sndSelect;
						audio.Play();
						GameObject objPop = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.POPUP_MYINFO, gameObject, string.Empty);
					}
				}
			}
		}
    }
}
