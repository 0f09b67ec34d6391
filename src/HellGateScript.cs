/*
 * Drives the Hell Gate lobby screen. Start fills in the best score, trophy, remaining-time
 * counter, daily buff count and three rank rows. Update then turns a finished touch into a raycast
 * and routes the hit collider's name to a popup, a scene change, a mode choice or Quit. The rank
 * rows are filled either at once from cached weekly data or later, when NetworkManager raises
 * SelectHellGateScoreRank, which SetRank is subscribed to while the component is enabled. Pause
 * and Resume toggle enabled, so input and the rank subscription stop while another screen is on
 * top.
 */
using UnityEngine;
using System.Collections;

public class HellGateScript : MonoBehaviour
{
	/// <summary>
	/// Object that opened this screen, set through SetControl; Quit sends it Resume, so it has to
	/// be set before the player can leave.
	/// </summary>
	private GameObject m_objControl;
	private Camera m_cCamera;

	/// <summary>
	/// Control bar child; it receives InitMedal once in Start and SetIndicate on every Resume.
	/// </summary>
	private GameObject m_objControlBar;
	public AudioClip m_sndBack;
	public AudioClip m_sndSelect;

	/// <summary>
	/// Day and hour texts of the remaining-time display, looked up once in Start and rewritten
	/// every second by SetTime.
	/// </summary>
	private TextMesh m_tDay;
	private TextMesh m_tHour;
	
	void Start()
	{
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();

		// SurvivalSound plays m_sndBack only while this value is "Title", so setting it here
		// decides that check.
		GameSetting.instance.S_PRESCENE = "Title";

		m_objControlBar = transform.FindChild("bar").gameObject;
		m_objControlBar.SendMessage("InitMedal");

		GameObject obj = transform.FindChild("TimeRemaining").gameObject;
		m_tDay = obj.transform.FindChild("Num_Day").GetComponent<TextMesh>();
		m_tHour = obj.transform.FindChild("Num_Hour").GetComponent<TextMesh>();

		// SetTime runs once here so the counter is filled on the first frame; ViewTime then
		// repeats it every second.
		SetTitle();
		SetIndicate();
		SetTime();
		StartCoroutine(ViewTime());

		// Rank rows are blanked before any ranking is known, so no layout placeholder text shows
		// while a request is pending.
		SetRankInit();
		SetTrophy();

		SetDailyBuff();

		AchievementManager.instance.ReportSameCount(ACHIEVEMENT_TYPE.SPECIAL, (int)ACHIEVEMENT_SPECIAL.ENTER_HELLGATE);

		// With cached weekly data the rows are filled now; otherwise a request is sent and SetRank
		// runs later through the event subscribed in OnEnable, which Unity calls before Start.
		if( NetworkManager.instance.HasWeeklyData() )
		{
			SetRank();
		}
		else
		{
			NetworkManager.instance.SelectWeeklyHellGateScoreRanking();
		}

		// When AutoOpen is set, the gun checklist opens straight away; it is the same popup that a
		// valid mode choice in PressHellMode opens.
		if( PopUpGunListScript.AutoOpen )
		{
			PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.GUN_CHECKLIST, this.gameObject, string.Empty);
		}

	}
	
	void SurvivalSound()
	{
		if( "Title" == GameSetting.instance.S_PRESCENE )
		{
			audio.clip = m_sndBack;
			audio.Play(); 
		}
	}

	/// <summary>
	/// Endless refresh loop with no exit; it stops only when the coroutine's owner is destroyed or
	/// deactivated.
	/// </summary>
	IEnumerator ViewTime()
	{
		while(true)
		{
			SetTime();
			yield return new WaitForSeconds(1.0f);
		}
	}

	/// <summary>
	/// Because the subscription lives in OnEnable and OnDisable, Pause, which sets enabled to
	/// false, also stops rank updates until Resume re-enables the component, and Resume does not
	/// redraw the rows itself.
	/// </summary>
	void OnEnable()
	{
		NetworkManager.SelectHellGateScoreRank += SetRank;
	}
	
	void OnDisable()
	{
		NetworkManager.SelectHellGateScoreRank -= SetRank;
	}

	/// <summary>
	/// Picks the trophy texture from the highest slot with a positive count, not from how many
	/// slots are filled: with TrophyData {5, 0, 2, 0, ...} the last match is i = 2, so iTrophy is 3
	/// and Trophy_3 is loaded; with no positive slot Trophy_0 is used.
	/// </summary>
	void SetTrophy()
	{
		GameObject obj = transform.FindChild("UI_Trophy").gameObject;

		GameObject objTrophy = obj.transform.FindChild("Trophy").gameObject;

		int[] TrophyData = GameSetting.instance.TrophyData;
		int iTrophy = 0;
		for( int i = 0 ; i < GameSetting.MAXTHROPY ; ++i )
		{
			if( 0 < TrophyData[i] )
			{
				iTrophy = i + 1;
			}
		}
		
		GameObject obj2 = transform.FindChild("UI_Trophy").transform.FindChild("Trophy").gameObject;
		// Resources.Load returns null when nothing matches the path, and the as cast keeps it null
		// instead of throwing.
		obj2.renderer.material.mainTexture = Resources.Load("Textures/Trophy/Trophy_" + iTrophy) as Texture2D;
	}

	void SetTitle()
	{
		TextMesh scoreText = transform.FindChild("Text_HellGate_BestScore").GetComponent<TextMesh>();
		scoreText.text = GameManager.instance.HellGateBestScore.ToString();
	}

	/// <summary>
	/// Hides the TouchTrophy marker when CanIndicate reports false for INDICATE_TROPHY; Resume
	/// calls this again so a change made while a popup was open shows once control returns.
	/// </summary>
	void SetIndicate()
	{
		if( !GameSetting.instance.CanIndicate("INDICATE_TROPHY") )
		{
			GameManager.instance.SetView( gameObject.transform.FindChild("TouchTrophy").gameObject, false );
		}
	}

	/// <summary>
	/// Only the Days and Hours parts are shown, each padded to two digits: 3 days 7 hours 40
	/// minutes reads 03 and 07, and minutes are dropped.
	/// </summary>
	void SetTime()
	{
		System.TimeSpan tsRemaining = NetworkManager.instance.ViewTime;
		m_tDay.text = string.Format("{0:00}",tsRemaining.Days);
		m_tHour.text = string.Format("{0:00}",tsRemaining.Hours);
	}

	/// <summary>
	/// Blanks the three rank and score texts; SetRank begins with the same clearing before writing.
	/// </summary>
	void SetRankInit()
	{
		GameObject obj = transform.FindChild("Rank_List").gameObject;

		TextMesh tRank1 = obj.transform.FindChild("Num_Rnak1").GetComponent<TextMesh>();
		TextMesh tRank2 = obj.transform.FindChild("Num_Rnak2").GetComponent<TextMesh>();
		TextMesh tRank3 = obj.transform.FindChild("Num_Rnak3").GetComponent<TextMesh>();

		TextMesh tRank1Score = obj.transform.FindChild("Num_Score1").GetComponent<TextMesh>();
		TextMesh tRank2Score = obj.transform.FindChild("Num_Score2").GetComponent<TextMesh>();
		TextMesh tRank3Score = obj.transform.FindChild("Num_Score3").GetComponent<TextMesh>();

		tRank1.text = string.Empty;
		tRank2.text = string.Empty;
		tRank3.text = string.Empty;

		tRank1Score.text = string.Empty;
		tRank2Score.text = string.Empty;
		tRank3Score.text = string.Empty;
		
	}

	/// <summary>
	/// Each row label is the entry's rank number, a space, then GetRankString for that number; rank
	/// 12 gives "12 " followed by that string.
	/// </summary>
	void SetRank()
	{
		GameObject obj = transform.FindChild("Rank_List").gameObject;
		
		TextMesh tRank1 = obj.transform.FindChild("Num_Rnak1").GetComponent<TextMesh>();
		TextMesh tRank2 = obj.transform.FindChild("Num_Rnak2").GetComponent<TextMesh>();
		TextMesh tRank3 = obj.transform.FindChild("Num_Rnak3").GetComponent<TextMesh>();
		
		TextMesh tRank1Score = obj.transform.FindChild("Num_Score1").GetComponent<TextMesh>();
		TextMesh tRank2Score = obj.transform.FindChild("Num_Score2").GetComponent<TextMesh>();
		TextMesh tRank3Score = obj.transform.FindChild("Num_Score3").GetComponent<TextMesh>();
		
		tRank1.text = string.Empty;
		tRank2.text = string.Empty;
		tRank3.text = string.Empty;
		
		tRank1Score.text = string.Empty;
		tRank2Score.text = string.Empty;
		tRank3Score.text = string.Empty;
		
		// Both lists are cleared first so stale entries never stay on screen; an entry of rank
		// type 1, 2 or 3 is written to that row, and a later entry of a type overwrites an earlier one.
		ArrayList arrHellRank = NetworkManager.instance.ArrHellRank;
		for( int i=0; i < arrHellRank.Count; i++ )
		{
			// The cast throws if the list holds anything other than RANKHELLGATE values.
			RANKHELLGATE rank = (RANKHELLGATE)arrHellRank[i];

			string strUserName = rank.m_iRank.ToString() + " " +  GameSetting.instance.GetRankString(rank.m_iRank);

			if( rank.m_iRankType == 1 )
			{
				tRank1.text = strUserName;
				tRank1Score.text = rank.m_iMaxScore.ToString();
			}
			else if( rank.m_iRankType == 2 )
			{
				tRank2.text = strUserName;
				tRank2Score.text = rank.m_iMaxScore.ToString();
			}
			else if( rank.m_iRankType == 3 )
			{
				tRank3.text = strUserName;
				tRank3Score.text = rank.m_iMaxScore.ToString();
			}
		}
	}

	/// <summary>
	/// The day check runs before SurvivalDailyBuff is read, and the same value goes to the text and
	/// its shadow so both match.
	/// </summary>
	void SetDailyBuff()
	{
		GameManager.instance.SurvivalDailyBuffDayCheck();

		GameObject objButton = transform.FindChild("btnDailyBuff").gameObject;
		TextMesh txtDailyBuff = objButton.transform.FindChild("Num_DailyBuff").GetComponent<TextMesh>();
		TextMesh txtDailyBuffShadow = objButton.transform.FindChild("Num_DailyBuffShadow").GetComponent<TextMesh>();

		txtDailyBuff.text = GameManager.instance.SurvivalDailyBuff.ToString();
		txtDailyBuffShadow.text = GameManager.instance.SurvivalDailyBuff.ToString();
	}

	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

	/// <summary>
	/// Message target for screens that hand control back: it re-enables input and the rank
	/// subscription, then refreshes the indicator marks on the bar and the trophy.
	/// </summary>
	void Resume()
	{
		enabled = true;

		m_objControlBar.SendMessage("SetIndicate");

		SetIndicate();
	}
	
	/// <summary>
	/// Disabling the component stops Update, so touches and Escape are ignored, and OnDisable drops
	/// the rank subscription.
	/// </summary>
	void Pause()
	{
		enabled = false;
	}
	
	/// <summary>
	/// GpDissemination is reset to 0 before control goes back to the owner and this object is
	/// destroyed.
	/// </summary>
	void Quit()
	{
		GameManager.instance.GpDissemination = 0;
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
	}

	/// <summary>
	/// Checks run in order: stamina first, then the trophy requirement, and the gun checklist opens
	/// only when both pass. The stamina check blocks only when Stamina is 0 or less and CanIndicate
	/// is false for INDICATE_HELLGATE.
	/// </summary>
	void PressHellMode(HELLGATEMODE eMode)
	{
		if( 0 >= GameManager.instance.Stamina && !GameSetting.instance.CanIndicate("INDICATE_HELLGATE"))
		{
			GameObject objPop = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.MESSAGE, gameObject, string.Empty);
			objPop.GetComponent<PopUpScript>().SetMessage(PopUpScript.eMessagePopUp.NeedStamina, "popup_text07", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			return;
		}

		// The mode is stored before the trophy check because the refusal popup below reads the
		// mode name back from GameManager.
		GameManager.instance.HellGateMode = eMode;

		// Trophy counts for the refusal message, indexed by the mode's numeric value, so modes
		// need values 0 to 3; a mode whose value is 2 shows "30".
		string[] strTrophy = {"0","10","30","50"};
		string strCount = strTrophy[(int)eMode];

		// A mode is refused only when its value exceeds the highest one CanTrophyHellGateMode
		// allows; an equal value passes.
		if( (int)GameSetting.instance.CanTrophyHellGateMode() < (int)eMode )
		{
			GameObject objPop = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.MESSAGE, gameObject, string.Empty);
			string strModeName = GameSetting.instance.GetHellModeName(GameManager.instance.HellGateMode);
			strModeName = strModeName + " ";
			objPop.GetComponent<PopUpScript>().SetMessage(PopUpScript.eMessagePopUp.HellgateTrophy, strModeName, strCount, "survival_modebuff", string.Empty, string.Empty, string.Empty);
			return;
		}


		PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.GUN_CHECKLIST, gameObject, string.Empty);
	}

	void StarNextLevel(string strNextScene)
	{
		StartCoroutine(GameSetting.instance.NextLevel(this.gameObject, strNextScene));
	}

	/// <summary>
	/// Only touch 0 is read, and only in its Ended phase; any raycast hit plays m_sndSelect, even
	/// on a collider that matches none of the names below.
	/// </summary>
	void Update()
	{
		// 터치해서 다른메뉴로 넘어가게 해줌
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
					audio.clip = m_sndSelect;
					audio.Play();

					// These are separate ifs, so after Quit the remaining comparisons still run
					// this frame; Destroy takes effect at the end of the frame, and only one name
					// can match.
					if("Quit" == hit.collider.gameObject.name)
					{
						Quit();
					}
					if("UI_bar_store" == hit.collider.gameObject.name)
					{						
						GameSetting.instance.SetIndicate("INDICATE_STORE", true);
						StarNextLevel("store");
					}
					if("UI_bar_set" == hit.collider.gameObject.name)
					{
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.STAMINA, gameObject, string.Empty);
					}
					if("UI_bar_stat" == hit.collider.gameObject.name)
					{			
						GameSetting.instance.SetIndicate("INDICATE_STAT", true);
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.MYINFO, gameObject, string.Empty);
					}
					if ("UI_Trophy" == hit.collider.gameObject.name)
					{
						GameSetting.instance.SetIndicate("INDICATE_TROPHY", true);
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.POPUP_MEDALLIST, gameObject, string.Empty);
					}
					if ("btn_WeeklyRank" == hit.collider.gameObject.name)
					{
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.RANK_SURVIVAL, gameObject, string.Empty);
					}
					if("HellgateNightmareMode" == hit.collider.gameObject.name)
					{
						PressHellMode(HELLGATEMODE.NIGHTMARE);
					}
					if("HellgateHellMode" == hit.collider.gameObject.name)
					{
						PressHellMode(HELLGATEMODE.HELL);
					}

					if("HellgateInfernoMode" == hit.collider.gameObject.name)
					{
						PressHellMode(HELLGATEMODE.INFERNO);
					}
					if("HellgateNormalMode" == hit.collider.gameObject.name)
					{
						PressHellMode(HELLGATEMODE.NORMAL);
					}

					if("btnDailyBuff" == hit.collider.gameObject.name)
					{
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.DAILYBUFF, gameObject, string.Empty);
					}
				}
			}
		}

		// Escape is checked after touches, so a touch ending in the same frame is handled before
		// the screen quits.
		if(Input.GetKeyDown(KeyCode.Escape) == true)
		{
			Quit();
			
			return;
		}
	}
}
