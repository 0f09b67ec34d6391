/*
 * Central per-game singleton holding the player's saved progress, currencies, stamina, daily
 * counters and social-feed bonus state. Most properties read and write PlayerPrefs or
 * EncryptedPlayerPrefs directly, so each get hits storage and each set persists at once, while
 * stage, set and hell-wave figures live only in memory. The lazy instance getter builds the
 * object, initialises the level, item, supply, SNS-bonus, message and zombie tables, then seeds a
 * fresh profile when no mission has been played. Day-based features compare today's date as a
 * yyyyMMdd integer against a stored one and reset their counters when it differs. Many count
 * setters also report the new value to LeaderBoardManager, and several only ever raise the stored
 * value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GameManager
{
	/// <summary>
	/// Backing field for the lazy singleton; it stays null until the first read of instance.
	/// </summary>
	private static GameManager s_Instance = null;

	// 하루한번 알림설정....

	public bool NoticePushSunday
	{
		// Stored inverted: true writes 0 and false writes 1, and the getter treats a missing key
		// (default 0) as true, so the notice is on until turned off.
		set
		{
			if (value)
			{
				PlayerPrefs.SetInt("NoticePushSunday", 0);
			}
			else
			{
				PlayerPrefs.SetInt("NoticePushSunday", 1);
			}
		}
		get
		{
			if (0 == PlayerPrefs.GetInt("NoticePushSunday", 0))
			{
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// Uses the same inverted 0 = on, 1 = off storage as NoticePushSunday, under its own key.
	/// </summary>
	public bool NoticePushSaturday
	{
		set
		{
			if (value)
			{
				PlayerPrefs.SetInt("NoticePushSaturday", 0);
			}
			else
			{
				PlayerPrefs.SetInt("NoticePushSaturday", 1);
			}
		}
		get
		{
			if (0 == PlayerPrefs.GetInt("NoticePushSaturday", 0))
			{
				return true;
			}

			return false;
		}
	}

	private bool m_NoticeTitleTextState = false;
	
	public bool NoticeTitleTextState
	{
		set
		{
			m_NoticeTitleTextState = value;
		}
		get
		{
			return m_NoticeTitleTextState;
		}
	}

	private Texture2D m_PopUpNoticeTexture = null;
	
	public Texture2D	PopUpNoticeTexture
	{
		set
		{
			m_PopUpNoticeTexture = value;
		}
		get
		{
			return m_PopUpNoticeTexture;
		}
	}

	public bool CompleteRateBonus
	{
		// Stored the ordinary way, 1 for true and 0 for false, so a missing key reads as false.
		set
		{
			if (value)
			{
				PlayerPrefs.SetInt("CompleteRateBonus", 1);
			}
			else
			{
				PlayerPrefs.SetInt("CompleteRateBonus", 0);
			}
		}
		get
		{
			if (0 == PlayerPrefs.GetInt("CompleteRateBonus", 0))
			{
				return false;
			}
			
			return true;
		}
	}

	public bool CompleteTutorial
	{
		// Only true is written; assigning false leaves the stored flag untouched, so once the
		// tutorial is marked complete this property cannot clear it.
		set
		{
			if (value)
			{
				PlayerPrefs.SetInt("CompleteTutorial", 1);
			}
		}
		get
		{
			if (1 == PlayerPrefs.GetInt("CompleteTutorial", 0))
			{
				return true;
			}
			
			return false;
		}
	}

	/// <summary>
	/// Data tables created with the object. The constructor and LoadDataItem call Init on most of
	/// them before any lookup is forwarded to them.
	/// </summary>
	PlayerData m_DataPlayer = new PlayerData();
	OptionData m_DataOption = new OptionData();
	LevelDataScript m_DataLevel = new LevelDataScript();
	ItemDataScript m_DataItem = new ItemDataScript();
	SupplyDataScript m_DataSupply = new SupplyDataScript();
	SNSBonusScript m_DataSnsBonus = new SNSBonusScript();
	public FacebookMessageDataScript	m_DataFacebookmessage = new FacebookMessageDataScript();
	NoticeTextDataScript	m_DataNoticeText = new NoticeTextDataScript();
	ZombieInfoDataScript	m_ZombieInfoData = new ZombieInfoDataScript();

	public bool StartSelect;
	
	private int m_iSet;
	private int m_iStage;

	// 지옥의 웨이브
	private int m_iSaveHellWaveKill;
	private int m_iSaveCurrentHellWaveKill;
	private int m_iSaveHellWave;
	private int m_iSaveCurrentHellGateScore;
	private int m_iBerserkBonusScore;
	/// <summary>
	/// Held in memory only: the constructor seeds it from the stored TodayTotalKill, and
	/// DailyQuestDayCheck zeroes it when a new day starts.
	/// </summary>
	private int		m_iBeforTotalKill;	//	일일미션 킬 체크

	/// <summary>
	/// Private so that the only way to build the object is through instance. It also sets
	/// GameSetting's previous-scene name to "Title" and initialises the level, SNS bonus, supply,
	/// Facebook message and zombie tables.
	/// </summary>
	private GameManager()
	{
		m_iStage = 1;
		m_iSet = 1;
		m_iContinueHeadShotCombo = 0;
		GameSetting.instance.S_PRESCENE = "Title";

		m_eSimFireMode = FireRateMode.ONE_SHOT;

		m_DataLevel.Init();
		m_DataSnsBonus.Init();

		m_DataSupply.Init();
		m_DataFacebookmessage.Init();
		m_ZombieInfoData.Init();

		m_bMissionFailed = false;
		m_eSelectOption = EOption.Option_General;
		
		// Snapshots the persisted daily kill total, so code running later can compare the current
		// total against the value at startup.
		BeforTodayTotalKill	= TodayTotalKill;
	}

	bool m_bZooZooBubbleEvent = false;
	bool m_bZooZooBubblePackage = false;

	public HELLGATEMODE HellGateMode = HELLGATEMODE.NORMAL;

	public int CurrentHellKill
	{
		set
		{
			m_iSaveCurrentHellWaveKill = value;
		}
		get
		{
			return m_iSaveCurrentHellWaveKill;
		}
	}

	public int CurrentHellGateScore
	{
		set
		{
			m_iSaveCurrentHellGateScore = value;
		}
		get
		{
			return m_iSaveCurrentHellGateScore;
		}
	}

	public int BerserkBonusScore
	{
		set
		{
			m_iBerserkBonusScore = value;
		}
		get
		{
			return m_iBerserkBonusScore;
		}
	}

	private bool m_bCanBanner = false;

	// 미션을 플레이한 횟수 ( 각 세트를 한번 씩이 아님 )
	public int MissionPlayCount
	{
		get
		{
			return PlayerPrefs.GetInt("MissionPlayCount", 0);
		}
		// Monotonic: a value at or below the stored count is ignored, so only increases are saved
		// and reported to the leaderboard. CreatePlayerData relies on this to move the count from
		// 0 to 1.
		set
		{
			if (MissionPlayCount >= value)
			{
				return;
			}

			PlayerPrefs.SetInt("MissionPlayCount", value);
			LeaderBoardManager.instance.ReportScore("H005", value);
		}
	}

	public int MissionFailCount
	{
		get
		{
			return PlayerPrefs.GetInt("MissionFailCount", 0);
		}
		set
		{
			// Like MissionPlayCount, this only accepts increases, but it reports nothing to the
			// leaderboard.
			if (MissionFailCount >= value)
			{
				return;
			}

			PlayerPrefs.SetInt("MissionFailCount", value);
		}
	}

	public float LevelRate(int iExp)
	{
		return m_DataLevel.LevelRate(iExp);
	}

	//보스킬 수 체크
	public int		m_iObjective = 0;

	//감속총 FireMode
	public FireRateMode			m_eSimFireMode;
	
	//mission failed
	public bool			m_bMissionFailed;
	
	public enum EOption
	{
		Option_General = 0,
		Option_Game,
		MAX_OPTION,
	}
	public EOption		m_eSelectOption;

	// 계속하기 옵션에서 오버히트되어 서든데스방식으로 치명타만 맞추기 여부
	public bool		m_bHellMode = false;

	// 계속하기에서 슬로시 되어 호스트 에 있는지 여부 확인용 변수
	public int m_iContinueHeadShotCombo = 0;

	#region Option
	public bool SoundOnOFF
	{
		set
		{
			if(value)
			{
				PlayerPrefs.SetInt("SoundOnOFF", 1);
				AudioListener.volume = 1;
			}
			else
			{
				PlayerPrefs.SetInt("SoundOnOFF", 0);
				AudioListener.volume = 0;
			}
		}
		
		// Reading this also applies the stored setting to AudioListener.volume, so a single read
		// at startup restores the mute state. A missing key counts as on.
		get
		{
			if(PlayerPrefs.GetInt("SoundOnOFF", 1) == 1)
			{
				AudioListener.volume = 1;
				return true;
			}
			else
			{
				AudioListener.volume = 0;
				return false;
			}
		}
	}
	#endregion
	#region UserData
	public int UserExp
	{
		set
		{
			PlayerPrefs.SetInt("Exp", value);
		}
		
		get
		{
			int iExp =  PlayerPrefs.GetInt("Exp", 0);

			// Negative stored values are clamped to 0 only on read; the setter stores whatever it
			// is given.
			if (0 > iExp)
			{
				iExp = 0;
			}

			return iExp;
		}
	}

	public int ViewGp
	{
		get
		{
			// Display value only: Gp is capped at GameSetting.MAXVIEW_GP, and the stored amount is
			// left as it is.
			if (GameSetting.MAXVIEW_GP < Gp)
			{
				return GameSetting.MAXVIEW_GP;
			}
			else
			{
				return Gp;
			}
		}
	}

	public int Gp
	{
		set
		{
			// Negative amounts are clamped to 0 before they are stored. Every write reports to the
			// leaderboard, and totals of 100000 or more also report the profile achievement, so
			// the achievement is reported again on each later write above that mark.
			int iGp = value;
			if ( 0 > iGp )
			{
				iGp = 0;
			}

			EncryptedPlayerPrefs.SetInt("Gp", iGp);
			LeaderBoardManager.instance.ReportScore("H004", iGp);

			if (100000 <= iGp)
			{
				AchievementManager.instance.ReportProfile(ACHIEVEMENT_PROFILE.MONEY10000, 0);
			}
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("Gp", 0);
		}
	}
	
	public int Grenade
	{
		set
		{
			int iGrenade = value;
			if ( 0 > iGrenade )
			{
				iGrenade = 0;
			}
			
			EncryptedPlayerPrefs.SetInt("Grenade", iGrenade);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("Grenade", 0);
		}
	}

	/// <summary>
	/// The View methods return the stored count capped at its GameSetting display maximum. For
	/// example, 150 grenades show as MAXVIEW_BOMB when that cap is lower, and the stored value does
	/// not change.
	/// </summary>
	public int ViewBlitTime()
	{
		int iBlitTime = BlitTime;
		if (GameSetting.MAXVIEW_BLITTIME < iBlitTime)
		{
			iBlitTime = GameSetting.MAXVIEW_BLITTIME;
		}

		return iBlitTime;
	}

	public int ViewGrenade()
	{
		int iGrenade = Grenade;
		if (GameSetting.MAXVIEW_BOMB < iGrenade)
		{
			iGrenade = GameSetting.MAXVIEW_BOMB;
		}
		
		return iGrenade;
	}

	public int ViewStamina()
	{
		int iStamina = Stamina;
		if (GameSetting.MAXVIEW_STAMINA < iStamina)
		{
			iStamina = GameSetting.MAXVIEW_STAMINA;
		}
		
		return iStamina;
	}

	
	public int BlitTime
	{
		set
		{
			int iBlitTime = value;
			if ( 0 > iBlitTime )
			{
				iBlitTime = 0;
			}
			
			EncryptedPlayerPrefs.SetInt("BlitTime", iBlitTime);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("BlitTime", 0);
		}
	}
	
	
	public int Stage
	{
		set
		{
			m_iStage = value;
		}
		
		get
		{
			return m_iStage;
		}
	}
	
	
	public int Set
	{
		set
		{
			m_iSet = value;
		}
		
		get
		{
			// A stored set of 0 or below reads as 1, so callers always get a usable set number.
			if ( 0 >= m_iSet )
			{
				return 1;
			}
			else
			{
				return m_iSet;
			}
		}
	}
	
	public static GameManager instance{
		get{
			// Lazy creation. s_Instance is assigned before LoadDataItem and LoadDataPlayer run, so
			// when CreatePlayerData calls GameManager.instance during seeding it gets this same
			// object instead of building another.
			if (s_Instance == null)
			{
				s_Instance = new GameManager();
				s_Instance.LoadDataItem();
				s_Instance.LoadDataPlayer();
				
				s_Instance.StartSelect = false;
				s_Instance.m_iObjective = 1;
			}
			
			return s_Instance;
		}
	}
	
	void LoadDataItem()
	{
		m_DataItem.Init();
	}
	
	public void LoadItemData()
	{
		
	}
	
	// 아이템 정보...
	
	public SItem[] ItemData
	{
		get
		{
			return m_DataItem.ItemData;
		}
	}

	public ArrayList AllItem
	{
		get
		{
			return m_DataItem.AllItem();
		}
	}

	public SItem GetItem(int iType,int iId)
	{
		return m_DataItem.GetItem(iType,iId);
	}
	public SItem GetIdItem(string strProductId)
	{
		return m_DataItem.GetIdItem(strProductId);
	}
	
	public SItem GetLevelUpItem(SItem sItem)
	{
		return m_DataItem.GetLevelUpItem(sItem);
	}

	public ArrayList GetArrSupply()
	{
		return m_DataSupply.GetArrSupply();
	}
	

	// 지옥의 웨이브의 관련 변수들.
	public int HellGateBestScore	
	{
		set
		{
			// Ignores any score that does not beat the stored best, so the leaderboard only
			// receives new records.
			if (HellGateBestScore >= value)
			{
				return;
			}

			LeaderBoardManager.instance.ReportScore("H0010", value);
			
			EncryptedPlayerPrefs.SetInt("HellGateBestScore", value);
		}

		get
		{
			return EncryptedPlayerPrefs.GetInt("HellGateBestScore", 0);
		}
	}

	public int HellGateTotalKill
	{
		set
		{
			if (HellGateTotalKill >= value)
			{
				return;
			}

			LeaderBoardManager.instance.ReportScore("H0011", value);

			EncryptedPlayerPrefs.SetInt("HellGateTotalKill", value);
		}

		get
		{
			return EncryptedPlayerPrefs.GetInt("HellGateTotalKill", 0);
		}
	}

	public int HellGatePlayCount
	{
		set
		{
			if (HellGatePlayCount >= value)
			{
				return;
			}
			
			EncryptedPlayerPrefs.SetInt("HellGatePlayCount", value);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("HellGatePlayCount", 0);
		}
	}

	public int GetSetTotalKill(int iSet)
	{
		string szKey = iSet.ToString() + "TotalKill";

		return EncryptedPlayerPrefs.GetInt(szKey, 0);
	}

	public void SetSetTotalKill(int iSet, int iKill)
	{
		// Accumulates rather than replaces. The key is the set number followed by "TotalKill"; for
		// example, set 2 holding 30 with iKill 15 stores 45 under "2TotalKill".
		string szKey = iSet.ToString() + "TotalKill";

		EncryptedPlayerPrefs.SetInt(szKey, iKill + GetSetTotalKill(iSet));
	}

	public int HellTotalKill
	{
		set
		{
			if (HellTotalKill >= value)
			{
				return;
			}

			EncryptedPlayerPrefs.SetInt("HellTotalKill", value);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("HellTotalKill", 0);
		}
	}

	public int TotalKill
	{
		// Monotonic like MissionPlayCount: only a higher total is stored and reported.
		set
		{
			if (TotalKill >= value)
			{
				return;
			}

			EncryptedPlayerPrefs.SetInt("TotalKill", value);
			LeaderBoardManager.instance.ReportScore("H001", value);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("TotalKill", 0);
		}
	}

	//일일 미션을 위한 총 킬수
	public int TodayTotalKill
	{
		set
		{
			EncryptedPlayerPrefs.SetInt("TodayTotalKill", value);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("TodayTotalKill", 0);
		}
	}

	public int HeadShotCombo
	{
		set
		{
			// Uses a strict greater-than test, so writing a value equal to the stored best saves
			// and reports it again, while a lower value is dropped.
			if (HeadShotCombo > value)
			{
				return;
			}

			EncryptedPlayerPrefs.SetInt("HeadShotCombo", value);
			LeaderBoardManager.instance.ReportScore("H003", value);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("HeadShotCombo", 0);
		}
	}

	public int TotalHeadShot
	{
		set
		{
			// Unlike the kill totals, this and BoossKill write and report any value without
			// comparing it to the stored one.
			EncryptedPlayerPrefs.SetInt("TotalHeadShot", value);
			LeaderBoardManager.instance.ReportScore("H002", value);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("TotalHeadShot", 0);
		}
	}

	public int BoossKill
	{
		set
		{
			LeaderBoardManager.instance.ReportScore("H0012", value);
			
			EncryptedPlayerPrefs.SetInt("BossKill", value);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("BossKill", 0);
		}
	}

	public PlayerData myData
	{
		set
		{
			m_DataPlayer = value;
		}
		
		get
		{
			return m_DataPlayer;
		}
	}

	public OptionData optionData
	{
		get
		{
			return m_DataOption;
		}
	}
	
	void CreatePlayerData()
	{
		// Starting inventory for a new profile. The final MissionPlayCount increment moves the
		// count from 0 to 1, which keeps LoadDataPlayer from seeding the profile again on later
		// launches.
		PopUpActSelectScript.SelectAct = 1;
		
		GameManager.instance.BlitTime = 10;
		GameManager.instance.Grenade = 10;
		
		GameManager.instance.Gp = 30000;
		GameManager.instance.Stamina = GameSetting.MAX_STAMINA;
		
		MissionPlayCount++;
	}
	
	void LoadDataPlayer()
	{
		// A MissionPlayCount of 0 is treated as a never-played profile.
		if(MissionPlayCount == 0)
		{
			CreatePlayerData();	
		}
	}
	
	public bool IsLastLevel(Level lData)
	{
		return m_DataLevel.IsLastLevel(lData);
	}
	
	public Level GetLevel(int iExp)
	{
		return m_DataLevel.GetLevel(iExp);
	}
	
	public string GradeToString(GRADE eGrade)
	{
		// Maps a grade to its lowercase letter; any value not listed keeps the "d" default.
		string strReturn = "d";
		switch(eGrade)
		{
			case GRADE.GRADE_S:
				strReturn = "s";
				break;
			case GRADE.GRADE_A:
				strReturn = "a";
				break;
			case GRADE.GRADE_B:
				strReturn = "b";
				break;
			case GRADE.GRADE_C:
				strReturn = "c";
				break;
			case GRADE.GRADE_D:
				strReturn = "d";
				break;
		}
		
		return strReturn;
	}
	
	
	public void SetView(GameObject objControl, bool bOn)
	{
		// GetComponentsInChildren includes objControl itself, so its own renderer and collider are
		// toggled along with those of every descendant, including inactive ones.
		Transform[] arrTransforms = objControl.GetComponentsInChildren<Transform>();
		foreach (Transform tChild in arrTransforms)
		{
			if(tChild.gameObject.renderer)
			{
				tChild.gameObject.renderer.enabled = bOn;			
			}
			
			if(tChild.gameObject.collider)
			{
				tChild.gameObject.collider.enabled = bOn;							
			}
		}
	}

	public void SetActivie(GameObject objControl, bool bOn)
	{
		// Sets the legacy active flag on objControl and on every child transform it finds.
		Transform[] arrTransforms = objControl.GetComponentsInChildren<Transform>();
		foreach (Transform tChild in arrTransforms)
		{
			tChild.active = bOn;
		}
	}
	
	public void SetStageGrade(int iSet, int iStage, int iGrade)
	{
		// The key is set, "Grade", then stage; for example set 1, stage 3 gives "1Grade3".
		string szKey = iSet.ToString() + "Grade" + iStage.ToString();
		PlayerPrefs.SetInt(szKey, iGrade);
	}
	
	public int GetStgageGrade(int iSet, int iStage)
	{
		string szKey = iSet.ToString() + "Grade" + iStage.ToString();

		// -1 is returned for a stage with no recorded grade.
		return PlayerPrefs.GetInt(szKey, -1);
	}

	public int GetGradeCount(int iGrade)
	{
		int iGradeCount = 0;
		// Scans sets 1..MAX_SET and stages 1..MAX_GAMESTAGE, matching the 1-based keys. Passing -1
		// counts the stages that have no grade yet.
		for (int s = 0; s < GameSetting.MAX_SET; s++)
		{
			for (int i = 0; i < GameSetting.MAX_GAMESTAGE; i++)
			{
				if (instance.GetStgageGrade(s + 1, i + 1) == iGrade)
				{
					iGradeCount++;
				}
			}
		}

		return iGradeCount;
	}
	
	public int LastStage
	{
		set
		{
			PlayerPrefs.SetInt("LastStageStage", value);
		}
		
		get
		{
			// Defaults to stage 1 when nothing has been saved.
			return PlayerPrefs.GetInt("LastStageStage", 1);
		}
	}

	public bool Test()
	{
		// True on any platform other than Android and iPhone.
		if(GameSetting.instance.APPLICATION_PLATFORM != PLATFORM.ANDROID && GameSetting.instance.APPLICATION_PLATFORM != PLATFORM.IPHONE )
		{
			return true;
		}

		return false;
	}

	public bool CanBanner
	{
		get
		{
			// On those non-mobile platforms banners are always allowed; on mobile the answer comes
			// from m_bCanBanner.
			if(Test())
			{
				return true;
			}

			return m_bCanBanner;
		}
	}

	bool IsTablet()
	{
		return false;
	}

	// 트위터 부분...
	
	public void TwitterFeed(FEEDMESSAGE fFeed, string strTitle)
	{
		// Posts the configured prefix, the title and the game URL when the user is logged in;
		// otherwise it only opens the login dialog, and nothing is posted on that call.
		if (TwitterAndroid.isLoggedIn())
		{
			TwitterAndroid.postStatusUpdate(GameSetting.instance.STR_TWITTEERADD + " " + strTitle + " " + GameSetting.instance.GAMEURL);
		}
		else
		{
			TwitterAndroid.showLoginDialog(false);
		}
	}

	public bool HasTwitterDayBonus
	{
		// Recording a granted bonus increments the daily count and clears CanTwitter. When the
		// count reaches MAX_DAILYTWITTER_BONUS, today is saved as the bonus day and
		// InitTwitterBonus resets the flag and count. Assigning false does nothing.
		set
		{
			if (value)
			{
				TwitterBonusDailyCount++;
				CanTwitter = false;
				if (GameSetting.MAX_DAILYTWITTER_BONUS <= TwitterBonusDailyCount)
				{
					string szDate = System.DateTime.Now.ToString("yyyyMMdd");
					int iDate = int.Parse(szDate);
					PlayerPrefs.SetInt("TwitterBonusDay", iDate);
					//	트위터 보너스 초기화시간
					InitTwitterBonus();
				}
			}
		}
		
		get
		{
			// Dates are compared as yyyyMMdd integers, so a later day always gives a larger
			// number. Reading this property can write to storage.
			string szDate = System.DateTime.Now.ToString("yyyyMMdd");
			int iDate = int.Parse(szDate);
			
			// On the first read ever, the bonus day becomes 0, so any real date compares greater,
			// and the counters are reset.
			if (!PlayerPrefs.HasKey("TwitterBonusDay"))
			{
				PlayerPrefs.SetInt("TwitterBonusDay", 0);
				InitTwitterBonus();
			}
			int iSaveDate = PlayerPrefs.GetInt("TwitterBonusDay", 0);
			
			//	트위터 초기시간이 경과되었으면 보너스 리셋
			if ( iDate != InitTwitterDay )
			{
				// On the first read of a new calendar day the stored init day is updated and the
				// daily flag and count are reset.
				InitTwitterDay = iDate;
				InitTwitterBonus();
			}
			
			// false means a bonus can still be granted today; that needs today to be after the
			// saved bonus day, CanTwitter to be set, and the daily count to be below the maximum.
			if (iDate > iSaveDate && true == CanTwitter && GameSetting.MAX_DAILYTWITTER_BONUS > TwitterBonusDailyCount)
			{
				return false;
			}
			
			return true;
		}
	}

	
	
	/// <summary>
	/// Shared reset: it allows a post again and zeroes the day's bonus count. TwitterBonusCount,
	/// which picks the next bonus, is left unchanged.
	/// </summary>
	void InitTwitterBonus()
	{
		CanTwitter = true;
		TwitterBonusDailyCount = 0;
	}
	
	public bool CanTwitter
	{
		set
		{
			if (value)
			{
				PlayerPrefs.SetInt("CanTwitter", 1);
			}
			else
			{
				PlayerPrefs.SetInt("CanTwitter", 0);
			}
		}
		
		get
		{
			// A missing key reads as allowed.
			if (0 == PlayerPrefs.GetInt("CanTwitter", 1))
			{
				return false;
			}
			
			return true;
		}
	}
	
	public int	TwitterBonusDailyCount
	{
		set
		{
			PlayerPrefs.SetInt("TwitterBonusDailyCount", value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("TwitterBonusDailyCount", 0);
		}
	}
	
	public int TwitterBonusCount
	{
		set
		{
			PlayerPrefs.SetInt("TwitterBonusCount", value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("TwitterBonusCount", 0);
		}
	}
	
	public int TwitterFeedCount
	{
		set
		{
			LeaderBoardManager.instance.ReportScore("H0014", value);
			PlayerPrefs.SetInt("TwitterFeedCount", value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("TwitterFeedCount", 0);
		}
	}
	public int	InitTwitterDay
	{
		set
		{
			PlayerPrefs.SetInt("TwitterInitDay", value);
		}
		
		get
		{
			// Defaults to 1, which never equals a real yyyyMMdd value, so the first getter call of
			// HasTwitterDayBonus always triggers the daily reset.
			return PlayerPrefs.GetInt("TwitterInitDay", 1);
		}
	}
	
	public SnsBonusData GetTwitterBonus()
	{
		// The bonus is chosen by how many Twitter bonuses have been granted so far.
		return m_DataSnsBonus.GetTwitterBonus(TwitterBonusCount);
	}
	
	public void CompleteTwitterFeed()
	{
		// The feed counter, along with its leaderboard report, advances on every completed post,
		// even when no bonus is available.
		TwitterFeedCount++;
		
		if (true == HasTwitterDayBonus)
		{
			return;
		}
		
		// The bonus is read with the current count before that count is incremented, so the next
		// post gets the next bonus entry.
		SnsBonusData fData = m_DataSnsBonus.GetTwitterBonus(TwitterBonusCount);
		
		Gp = Gp + fData.m_iBonus_Gp;
		Grenade = Grenade + fData.m_iBonus_Granade;
		BlitTime = BlitTime + fData.m_iBonus_Bullet;

		// The order matters: TwitterBonusCount moves on, then the setter updates the daily count
		// and CanTwitter.
		TwitterBonusCount++;
		HasTwitterDayBonus = true;
	}

	public void SetTwitter(GameObject objTwitter, bool bResult = false)
	{
		// Shows the next bonus's icon and text only while a bonus is still available; otherwise it
		// plays the plain "Twitter" animation.
		if ( false == HasTwitterDayBonus )
		{
			GameObject objBonusIcon = objTwitter.transform.FindChild("BonusIcon").gameObject;
			Texture2D textureBonus = (Texture2D)Resources.Load(GetBonusImageName(GetTwitterBonus()));
			objBonusIcon.renderer.material.mainTexture = textureBonus;

			ExText txtBonus = objTwitter.transform.FindChild("balloon").transform.FindChild("Text_Bonus").GetComponent<ExText>();
			txtBonus.SetText(GetBonusName(GetTwitterBonus()));

			// bResult only selects between the two bonus animations.
			if (true == bResult)
			{
				objTwitter.animation.Play("Twitter_Bonus");
			}
			else
			{
				objTwitter.animation.Play("Twitter_Bonus2");
			}
		}
		else
		{
			objTwitter.animation.Play("Twitter");
		}
	}

	public bool HasFacebookDayBonus
	{
		// Same flow as HasTwitterDayBonus, using the Facebook keys and MAX_DAILYFACEBOOK_BONUS.
		set
		{
			if(value)
			{
				FacebookBonusDailyCount ++;
				CanFaceBook = false;
				if(GameSetting.MAX_DAILYFACEBOOK_BONUS <= FacebookBonusDailyCount)
				{
					string szDate = System.DateTime.Now.ToString("yyyyMMdd");
					int iDate = int.Parse(szDate);
					
					PlayerPrefs.SetInt("FaceBookBonusDay",iDate);
					//	페이스북 보너스 초기화시간
					InitFacebookBonus();
				}
			}
		}
		
		get
		{
			string szDate = System.DateTime.Now.ToString("yyyyMMdd");
			int iDate = int.Parse(szDate);
			
			if(!PlayerPrefs.HasKey("FaceBookBonusDay"))
			{
				PlayerPrefs.SetInt("FaceBookBonusDay",0);	
				InitFacebookBonus();
			}
			
			// The default of 1 here, where the Twitter version uses 0, does not change the result,
			// because the key is created just above when it is missing.
			int iSaveDate = PlayerPrefs.GetInt("FaceBookBonusDay",1);

			//	페이스북 초기시간이 경과되었으면 보너스 리셋
			if ( iDate != InitFacebookDay )
			{
				InitFacebookDay = iDate;
				InitFacebookBonus();
			}
			
			if (iDate > iSaveDate && true == CanFaceBook && GameSetting.MAX_DAILYFACEBOOK_BONUS > FacebookBonusDailyCount)
			{
				return false;
			}
			
			return true;
		}
	}
	

	public void FacebookFeed(FEEDMESSAGE fFeed, string strTitle, string strCaption, string strDescription, string strCount = "1")
	{
		// The picture is taken from the message table by feed type and count, then the Facebook
		// stream.publish dialog opens with the link, title, picture, caption and description.
		string strPicture = m_DataFacebookmessage.GetFacebookMessage((int)fFeed, strCount);

		Debug.LogWarning("FacebookFeed");
		
		Dictionary<string, string> dicFeedProperty = new Dictionary<string,string>
		{
			{ "link", GameSetting.instance.FACEBOOK_LINK},
			{ "name" , strTitle},
			{ "picture", strPicture },
			{ "caption", strCaption},
			{ "description", strDescription}
		};
		
		FacebookAndroid.showDialog("stream.publish", dicFeedProperty);
	}

	string GetBonusImageName(SnsBonusData fData)
	{
		// The first positive field wins, in the order GP, grenade, bullet time; a bonus with none
		// of them returns an empty string.
		if (0 < fData.m_iBonus_Gp)
		{
			return "Textures/Items/tweeticon_02";
		}

		if (0 < fData.m_iBonus_Granade)
		{
			return "Textures/Items/tweeticon_03";
		}

		if (0 < fData.m_iBonus_Bullet)
		{
			return "Textures/Items/tweeticon_04";
		}

		return string.Empty;
	}

	string GetBonusName(SnsBonusData fData)
	{
		// Uses the same priority as GetBonusImageName, so the text always matches the icon.
		if (0 < fData.m_iBonus_Gp)
		{
			return fData.m_iBonus_Gp.ToString() + " GP!";
		}
		
		if (0 < fData.m_iBonus_Granade)
		{
			return fData.m_iBonus_Granade.ToString() + " " + Language.Get("ingame_grenade") + "!";
		}
		
		if (0 < fData.m_iBonus_Bullet)
		{
			return fData.m_iBonus_Bullet.ToString() + " " + Language.Get("ingame_bullettime") + "!";
		}
		
		return string.Empty;
	}

	public void SetFaceBook(GameObject objFaceBook)
	{
		if ( false == GameManager.instance.HasFacebookDayBonus )
		{
			GameObject objBonusIcon = objFaceBook.transform.FindChild("BonusIcon").gameObject;
			Texture2D textureBonus = (Texture2D)Resources.Load(GetBonusImageName(GetFaceBookBonus()));
			objBonusIcon.renderer.material.mainTexture = textureBonus;
			
			ExText txtBonus = objFaceBook.transform.FindChild("balloon").transform.FindChild("Text_Bonus").GetComponent<ExText>();
			txtBonus.SetText(GetBonusName(GetFaceBookBonus()));

			objFaceBook.animation.Play("Facebook_Bonus");
		}
		else
		{
			objFaceBook.animation.Play("Facebook");
		}
	}

	public SnsBonusData GetFaceBookBonus()
	{
		return m_DataSnsBonus.GetFaceBookBonus(FacebookBonusCount);
	}

	public void SetFeedBonus(GameObject objFeedBonus, SnsBonusData fData)
	{
		ExText txtMessage = objFeedBonus.transform.FindChild("Animation").transform.FindChild("Text_Message").GetComponent<ExText>();
		GameObject objItem = objFeedBonus.transform.FindChild("Animation").transform.FindChild("UI_Item").gameObject;

		// Unlike the icon and name helpers, each later positive field overwrites the earlier ones,
		// so when several are positive the bullet-time text and texture win. The grenade texture
		// is the fallback.
		string strFileName = "Textures/Supply/UI_supplies_01";

		if (0 < fData.m_iBonus_Gp)
		{
			txtMessage.SetText(fData.m_iBonus_Gp.ToString() + "GP");
			strFileName = "Textures/Supply/UI_supplies_04";
		}
		
		if (0 < fData.m_iBonus_Granade)
		{
			txtMessage.SetText(Language.Get("ingame_grenade"));
			strFileName = "Textures/Supply/UI_supplies_01";
		}
		
		if (0 < fData.m_iBonus_Bullet)
		{
			txtMessage.SetText(Language.Get("ingame_bullettime"));
			strFileName = "Textures/Supply/UI_supplies_02";
		}

		Texture2D textureBonus = (Texture2D)Resources.Load(strFileName);
		objItem.renderer.material.mainTexture = textureBonus;

		objFeedBonus.animation.Play("FeedBonus");
	}

	public int FacebookFeedCount
	{
		set
		{
			LeaderBoardManager.instance.ReportScore("H0013", value);
			PlayerPrefs.SetInt("FacebookFeedCount", value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("FacebookFeedCount", 0);
		}
	}

	public void CompleteFaceBookFeed()
	{
		// Same sequence as CompleteTwitterFeed: count the post, stop if no bonus is available, add
		// the bonus amounts, move on to the next bonus and record it.
		FacebookFeedCount++;
		
		if (true == HasFacebookDayBonus)
		{
			return;
		}
		
		SnsBonusData fData = m_DataSnsBonus.GetFaceBookBonus(FacebookBonusCount);
		
		Gp = Gp + fData.m_iBonus_Gp;
		Grenade = Grenade + fData.m_iBonus_Granade;
		BlitTime = BlitTime + fData.m_iBonus_Bullet;
		
		FacebookBonusCount++;
		HasFacebookDayBonus = true;
	}

	// 데이바 받은 카운터!
	public int FacebookBonusDailyCount
	{
		set
		{
			PlayerPrefs.SetInt("FacebookBonusDailyCount", value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("FacebookBonusDailyCount", 0);
		}
	}
	
	// 몇번째 보너스 적용인지에 대한 카운터
	public int FacebookBonusCount
	{
		set
		{
			PlayerPrefs.SetInt("FacebookBonusCount", value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("FacebookBonusCount", 0);
		}
	}
	
	void InitFacebookBonus()
	{
		CanFaceBook = true;
		FacebookBonusDailyCount = 0;
	}
	
	public bool CanFaceBook
	{
		set
		{
			if (value)
			{
				PlayerPrefs.SetInt("CanFaceBook", 1);
			}
			else
			{
				PlayerPrefs.SetInt("CanFaceBook", 0);
			}
		}
		
		get
		{
			if (0 == PlayerPrefs.GetInt("CanFaceBook", 1))
			{
				return false;
			}
			
			return true;
		}
	}
	
	public int	InitFacebookDay
	{
		set
		{
			PlayerPrefs.SetInt("FaceBookInitDay", value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("FaceBookInitDay", 1);
		}
	}

	// 지옥의 웨이브의 입장권과 보상
	public int HellGateClearBonusGp(int iKill)
	{
		int iClearReWard = 0;
		
		// Tiers are checked from highest to lowest, so each kill count gets the largest tier it
		// reaches; for example, 750 kills pay 2600, and fewer than 50 pay 0.
		if (2000 <= iKill)
		{
			iClearReWard = 11000;
		}
		else if (1000 <= iKill)
		{
			iClearReWard = 5500;
		}
		else if (500 <= iKill)
		{
			iClearReWard = 2600;
		}
		else if (300 <= iKill)
		{
			iClearReWard = 1500;
		}
		else if (100 <= iKill)
		{
			iClearReWard = 500;
		}
		else if (50 <= iKill)
		{
			iClearReWard = 200;
		}
		
		return iClearReWard;
	}
	

	// 광전사의 (최초의 역병)
	public int Berserk_Lv1
	{
		set
		{
			// The Berserk levels are clamped to the range 0..5; for example, -2 stores 0 and 9
			// stores 5.
			int iLevel = value;
			if (0 > iLevel)
			{
				iLevel = 0;
			}

			if (6 <= iLevel)
			{
				iLevel = 5;
			}


			EncryptedPlayerPrefs.SetInt("Berserk_Lv1", iLevel);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("Berserk_Lv1", 0);
		}
	}

	// 광전사의 (진화)
	public int Berserk_Lv2
	{
		set
		{
			int iLevel = value;
			if (0 > iLevel)
			{
				iLevel = 0;
			}
			
			if (6 <= iLevel)
			{
				iLevel = 5;
			}
			
			EncryptedPlayerPrefs.SetInt("Berserk_Lv2", iLevel);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("Berserk_Lv2", 0);
		}
	}

	// 광전사의 (최후의 지옥)
	public int Berserk_Lv3
	{
		set
		{
			int iLevel = value;
			if (0 > iLevel)
			{
				iLevel = 0;
			}

			if (6 <= iLevel)
			{
				iLevel = 5;
			}

			EncryptedPlayerPrefs.SetInt("Berserk_Lv3", iLevel);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("Berserk_Lv3", 0);
		}
	}

	public int GpDissemination
	{
		set
		{
			int iGp = value;
			// Negative amounts are stored as 0, the same way as in Gp.
			if ( 0 > iGp )
			{
				iGp = 0;
			}
			
			EncryptedPlayerPrefs.SetInt("GpDissemination", iGp);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("GpDissemination", 0);
		}
	}

	//	일일미션 시작 일차 저장
	//	시간값
	public int DailyQuestTime
	{
		set
		{
			EncryptedPlayerPrefs.SetInt("DailyQuestTime", value);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("DailyQuestTime", 0);	
		}
	}
	
	//	일값
	public int DailyQuestDayVaule
	{
		set
		{
			EncryptedPlayerPrefs.SetInt("DailyQuestDayVaule", value);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("DailyQuestDayVaule", 0);	
		}
	}

	//전날 누적킬수 체크용
	public int BeforTodayTotalKill
	{
		set
		{
			m_iBeforTotalKill = value;
		}
		
		get
		{
			return m_iBeforTotalKill;	
		}
	}

	//일일미션전용 날짜 체크용 	
	public void DailyQuestDayCheck()
	{
		string szDate = System.DateTime.Now.ToString("yyyyMMdd");
		string szBeforDate	= System.DateTime.Now.AddDays(-1).ToString ("yyyyMMdd");
		
		// Today and yesterday as yyyyMMdd integers, compared against the stored quest day.
		int iDate	= int.Parse(szDate);
		int iBeforDate	= int.Parse(szBeforDate);
		
		//값 갱신
		int iSaveDate = DailyQuestTime;

		// Same day: the stored day is written back unchanged and today's kills are kept.
		if ( iDate == iSaveDate )
		{
			DailyQuestTime	= iSaveDate;
		}
		else if ( iSaveDate == iBeforDate )
		{
			//	30일 이상시 값을 날려준다
			if ( DailyQuestDayVaule >= 30 )
			{
				// Consecutive day: the streak restarts at 1 once it has reached 30. Otherwise it
				// grows only if yesterday's kill total reached 1000; for example, a streak of 4
				// with 1200 kills becomes 5, and with 800 kills it becomes 1.
				DailyQuestDayVaule		= 1;
			}
			else
			{
			//	당일 누적값이 1000 이상일 경우 날짜 종가 all 지정완료
				if ( TodayTotalKill >= 1000 )
				{
					++DailyQuestDayVaule;
				}
				else
				{
					DailyQuestDayVaule		= 1;
				}
			}
		
			// Whenever a new day starts, today becomes the quest day and both daily kill counters
			// are zeroed.
			DailyQuestTime			= iDate;
			
			TodayTotalKill = 0;
			
			BeforTodayTotalKill	= 0;
		}
		else if ( iSaveDate != iBeforDate )
		{
			// Any gap of more than a day, including a first run with no stored day (0), restarts
			// the streak at 1. The test above is always true at this point, so the branch works as
			// a plain else.
			DailyQuestDayVaule		= 1;
			DailyQuestTime			= iDate;

			TodayTotalKill = 0;

			BeforTodayTotalKill	= 0;
		}
	}


	//	공지사항

	public void NoticeTextLoad(string Text)
	{
		m_DataNoticeText.LoadNoticeTextData(Text);
	}

	public ArrayList AllNoticText()
	{
		return m_DataNoticeText.AllNoticeText();
	}
	
	public ArrayList	GetNoticeText(string strLanguage)
	{
		return m_DataNoticeText.GetNoticeText(strLanguage);
	}

	public void ADTextLoad(string strText)
	{
		m_DataNoticeText.LoadADTextData(strText);
	}
	
	public ArrayList AllADText()
	{
		return m_DataNoticeText.AllADText();
	}
	
	public ArrayList	GetADTextx(string strLanguage)
	{
		return m_DataNoticeText.GetADText(strLanguage);
	}

	// 체력충전 관련

	// 매일출석체크를 위한 날짜 미들웨어
	public int DailyStamina
	{
		set
		{
			EncryptedPlayerPrefs.SetInt("DailyStamina", value);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("DailyStamina", 0);
		}
	}
	
	public int Stamina
	{
		set
		{
			// Negative values are ignored.
			if (0 > value) { return; }

			// The refill timer restarts only when stamina falls from full to exactly
			// STARTTIME_STAMINA, so spending from a non-full amount keeps the running countdown.
			if (GameSetting.MAX_STAMINA == Stamina && GameSetting.STARTTIME_STAMINA == value)
			{
				GoalTime = System.DateTime.Now.AddMinutes(GameSetting.MAX_STAMINATIME);
			}

			PlayerPrefs.SetInt("Stamina", value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("Stamina", 0);
		}
	}
	
	public void PurchaseStamina(int iStamina)
	{
		// There is no upper cap here, so a purchase can lift stamina above MAX_STAMINA.
		Stamina += iStamina;
	}
	
	public void RefillStamina()
	{
		// Values already at or above the maximum are left alone.
		if (GameSetting.MAX_STAMINA > Stamina)
		{
			Stamina = GameSetting.MAX_STAMINA;
		}
	}

	public System.DateTime GoalTime
	{
		get
		{
			// Stored as the DateTime.ToBinary value written as a string. If none exists, one is
			// created MAX_STAMINATIME minutes from now.
			if (false == PlayerPrefs.HasKey("GoalTime"))
			{
				System.DateTime dtRealTime = System.DateTime.Now.AddMinutes(GameSetting.MAX_STAMINATIME);
				PlayerPrefs.SetString("GoalTime", dtRealTime.ToBinary().ToString());
			}

			long lGoalTime = System.Convert.ToInt64(PlayerPrefs.GetString("GoalTime"));
			return System.DateTime.FromBinary(lGoalTime);
		}
		set
		{
			PlayerPrefs.SetString("GoalTime", value.ToBinary().ToString());
		}
	}

	public string StaminaTime
	{
		get
		{
			System.TimeSpan sTimeSpan = GoalTime - System.DateTime.Now;

			// When the goal has passed, including exactly now, the timer restarts and stamina
			// below the maximum is refilled for the elapsed intervals.
			if (0 >= sTimeSpan.TotalMinutes)
			{
				GoalTime = System.DateTime.Now.AddMinutes(GameSetting.MAX_STAMINATIME);
				if (GameSetting.MAX_STAMINA > Stamina)
				{
					// Intervals = |whole elapsed minutes / MAX_STAMINATIME| + 1. If
					// MAX_STAMINATIME were 10 and the goal had passed 25 minutes ago: -25 / 10 =
					// -2, which gives 2 + 1 = 3 points, capped at MAX_STAMINA.
					int iRefill = System.Math.Abs((int)sTimeSpan.TotalMinutes / GameSetting.MAX_STAMINATIME) + 1;
					int iStamina = Stamina + iRefill;

					if (GameSetting.MAX_STAMINA < iStamina)
					{
						iStamina = GameSetting.MAX_STAMINA;
					}

					Stamina = iStamina;
				}
				// The countdown shown is the one to the new goal.
				sTimeSpan = GoalTime - System.DateTime.Now;
			}

			string strTime = string.Empty;

			// Shows a mm:ss countdown only while stamina is below the maximum, and "MAX"
			// otherwise. Reading this property can change stored stamina and GoalTime.
			if (GameSetting.MAX_STAMINA > Stamina)
			{
				strTime = string.Format("{0:00}:{1:00}", sTimeSpan.Minutes, sTimeSpan.Seconds);
			}
			else
			{
				strTime = "MAX";
			}

			return strTime;
		}
	}

	public ArrayList GetAllZombieInfoData
	{
		get
		{
			return m_ZombieInfoData.AllZombiData;
		}
	}

	public ZombieInfoData GetZombieInfData(int iGroup, int iId)
	{
		// The first test holds only when Stage is 0; in that case, or for group 5, a default
		// ZombieInfoData is returned instead of a table lookup.
		if ((0 == Stage % 10 && 0 == Stage) || 5 == iGroup)
		{
			return new ZombieInfoData();
		}

		return m_ZombieInfoData.GetZombieInfoData(iGroup, iId);
	}
	
	// 매일 에서 AN94구입했는지 체크
	public int DailyQuestAN94Purchase
	{
		set
		{
			EncryptedPlayerPrefs.SetInt("DailyQuestAN94Purchase", value);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("DailyQuestAN94Purchase", 0);
		}
	}

	public bool AppADLoad
	{
		set
		{
			// Any assigned value just marks today as done.
			string szDate = System.DateTime.Now.ToString("yyyyMMdd");
			int iDate = int.Parse(szDate);
			
			EncryptedPlayerPrefs.SetInt("AppADLoad", iDate);
		}
		
		get
		{
			int iPreVaule = EncryptedPlayerPrefs.GetInt("AppADLoad", 0);

			string szDate = System.DateTime.Now.ToString("yyyyMMdd");
			int iDate = int.Parse(szDate);
			
			// True only on the first read of each new day, and that read records the day, so a
			// second read on the same day returns false. Callers should read it once and keep the
			// result.
			if (iDate != iPreVaule)
			{
				EncryptedPlayerPrefs.SetInt("AppADLoad", iDate);
				return true;
			}

			return false;
		}
	}

	public bool AppADResult
	{
		set
		{
			string szDate = System.DateTime.Now.ToString("yyyyMMdd");
			int iDate = int.Parse(szDate);
			
			EncryptedPlayerPrefs.SetInt("AppADResult", iDate);
		}
		
		get
		{
			// Same read-once-per-day behaviour as AppADLoad, with its own key.
			int iPreVaule = EncryptedPlayerPrefs.GetInt("AppADResult", 0);
			
			string szDate = System.DateTime.Now.ToString("yyyyMMdd");
			int iDate = int.Parse(szDate);
			
			if (iDate != iPreVaule)
			{
				EncryptedPlayerPrefs.SetInt("AppADResult", iDate);
				return true;
			}
			
			return false;
		}
	}
	
	//서바이벌 모드 연속 접속 보너스 시작
	public int SurvivalDailyBuff
	{
		set
		{
			int iValue = value;
			// Values above MAX_DAILYBUFF are clamped, so the increment on consecutive days stops
			// at the cap.
			if (GameSetting.MAX_DAILYBUFF < iValue) { iValue = GameSetting.MAX_DAILYBUFF; }

			EncryptedPlayerPrefs.SetInt("SurvivalDailyBuff", iValue);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("SurvivalDailyBuff", 0);	
		}
	}
	
	public int SurvivalDailyBuffTime
	{
		set
		{
			EncryptedPlayerPrefs.SetInt("SurvivalDailyBuffTime", value);
		}
		
		get
		{
			return EncryptedPlayerPrefs.GetInt("SurvivalDailyBuffTime", 0);	
		}
	}
	
	public void SurvivalDailyBuffDayCheck()
	{
		string szDate = System.DateTime.Now.ToString("yyyyMMdd");
		string szBeforDate = System.DateTime.Now.AddDays(-1).ToString("yyyyMMdd");
		
		int iDate = int.Parse(szDate);
		int iBeforDate = int.Parse(szBeforDate);
		
		//	값 갱신.
		int iSaveDate = SurvivalDailyBuffTime;
		
		// Same-day visits leave the streak unchanged.
		if ( iDate == iSaveDate )			//	이전 날짜가 같을 경우
		{
			SurvivalDailyBuffTime = iSaveDate;
		}
		else if ( iSaveDate == iBeforDate )	//	이전 날짜와 그 전날을 비교
		{
			// A visit the day after the last one grows the streak and moves the stored day to
			// today.
			SurvivalDailyBuff++;
			SurvivalDailyBuffTime = iDate;
		}
		else if ( iSaveDate != iBeforDate )
		{
			//	기본 값 1. 초기화
			SurvivalDailyBuff = 1;
			// Any longer gap, or no stored day (0), resets the streak to 1.
			SurvivalDailyBuffTime = iDate;
		}
	}
	//서바이벌 모드 연속 접속 보너스 끝
	
	public bool ZooZooBubbleEventState
	{
		set
		{
			m_bZooZooBubbleEvent = value;
		}
		
		get
		{
			return m_bZooZooBubbleEvent;
		}
	}
	
	public bool ZooZooBubbleEventPackage
	{
		set
		{
			m_bZooZooBubblePackage = value;
		}
		
		get
		{
			return m_bZooZooBubblePackage;
		}
	}

	public bool ZooZooBubbleDaily
	{
		set
		{
			string szDate = System.DateTime.Now.ToString("yyyyMMdd");
			int iDate = int.Parse(szDate);
			
			EncryptedPlayerPrefs.SetInt("ZooZooBubbleDaily", iDate);
		}
		
		get
		{
			int iPreVaule = EncryptedPlayerPrefs.GetInt("ZooZooBubbleDaily", 0);

			string szDate = System.DateTime.Now.ToString("yyyyMMdd");
			int iDate = int.Parse(szDate);
			
			if (iDate != iPreVaule)
			{
				// RandomRange(0, 100) with ints gives 0..99, so 11 of the 100 values pass (about
				// 11%). The day is recorded only on success, so later reads on the same day roll
				// again.
				int iRand = UnityEngine.Random.RandomRange(0, 100);
				if (10 >= iRand)
				{
					EncryptedPlayerPrefs.SetInt("ZooZooBubbleDaily", iDate);
					return true;
				}
			}
			
			return false;
		}
	}
	#endregion
}
