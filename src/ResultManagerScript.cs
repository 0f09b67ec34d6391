/*
 * Builds and drives the results screen shown after a stage, turning the round's kill, headshot and
 * damage figures into a letter grade, a score, GP and experience, and then showing a queue of
 * reward popups before revealing the screen. Start picks one of two paths: a full pass
 * (StartAllCheck) that computes, saves and queues popups, or a display-only pass (StartPass) when
 * returning from the store. Rewards are queued as POPUP_CATEGORY entries in m_arrPopUp, with their
 * payloads held in parallel lists (supply, objective, daily quest, achievement) that SetPopUp
 * drains in step with the queue. While a popup is up the script is paused, and Resume shows the
 * next one until the queue is empty and the result panel itself plays. Update then handles the
 * touch buttons for restart, quit, store, social feeds and the next stage.
 */
using UnityEngine;
using System.Collections;
using System;

public class ResultManagerScript : MonoBehaviour
{
	/// <summary>
	/// Round figures copied from ZombieManagerScript.ResultGameData by SetData; m_fDamageTaken is
	/// kept as a percentage (a 0.15 ratio is stored as 15).
	/// </summary>
	int m_iCountZombie;
	int m_iCountHeadShot;
	int m_iCountHeadShotCombo;
	float m_fDamageTaken;
	/// <summary>
	/// Experience before and after this round; SetLevel fills both, and UpdateGauge animates the
	/// bar toward the rate of m_iAfterExp.
	/// </summary>
	int m_iPreExp;
	int m_iAfterExp;
	/// <summary>
	/// Every stage whose number divides evenly by this is treated as a boss stage, e.g. 10 and 20.
	/// </summary>
	const int BOSS_STAGE = 10;
	public string strGunName = "P226";
	public bool bTestDaily = false;
	public bool bTestMedal= false;
	public bool bTestLevel = false;
	public bool bTestGunUpgrade = false;
	public bool bTestSupply = false;
	public bool bTestAchievement = false;
	public bool bTestRate = false;
	public bool bTestGunUnlock = false;
	int m_iScore;
	
	/// <summary>
	/// The grade as an enum and, in m_iGrade, as the raw 0..4 integer; both come from the same
	/// value in SetGrade.
	/// </summary>
	GRADE m_eGrade;
	/// <summary>
	/// Guards the Next button so one touch advances the stage only once; PressedNext clears it and
	/// Start or Resume sets it again.
	/// </summary>
	bool m_bNext;
	
	public GameObject m_objSmallItem;
	
	public AudioClip[] m_arrGrade;
	AudioClip m_sndGrade;
	public AudioClip m_sndSelect;
	public AudioClip m_sndResult;
	public AudioClip m_sndSns;
	
	GameObject m_objBackLeft;
	GameObject m_objBackRight;
	GameObject m_objBarUp;
	GameObject m_objBarLow;
	GameObject m_objGrade;
	GameObject m_objBar;
	GameObject m_objFaceBook;
	GameObject m_objTwitter;
	public GameObject m_objFeedBonus;
	
	bool m_bStartGauge;
	public float m_fGaugeTime = 0.5f;
	float m_fGaugeAni;
	float m_fRefGauge;
	
	bool m_bGradeEffect;
	string m_strGrade;
	
	/// <summary>
	/// Queue of popups still to show, consumed from index 0 by SetPopUp. The four lists below hold
	/// the data for SUPPLY, ACHIEVEMENT_REWARD, DAILYQUESTRESULT and MEDAL entries, in the same
	/// order those entries were queued.
	/// </summary>
	ArrayList m_arrPopUp = new ArrayList();
	ArrayList m_arrSupply = new ArrayList();
	ArrayList m_arrAchievenment = new ArrayList();
	ArrayList m_arrDailyQuest = new ArrayList();
	ArrayList m_arrObjective = new ArrayList();
	
	/// <summary>
	/// Inspector-driven overrides used by Test and SetGrade when the game reports test mode.
	/// </summary>
	public bool m_bTest = false;
	public int m_iTestSet;
	public int m_iTestStage;
	public GRADE m_eTestGrade;
	public bool m_bBossBlitKill;
	public bool m_bBossGranadeKill;
	public float m_bBossKillHp;
	
	/// <summary>
	/// Count of Zombie tags read by ReadScoreXml; it accumulates, so it must be reset before each
	/// read.
	/// </summary>
	int m_iPreCount = 0;
	int m_iTotalKill;
	int m_iCurrentLevel;
	/// <summary>
	/// Gun level before and after adding this round's kills; SetGunLevel compares them to decide on
	/// a level-up popup.
	/// </summary>
	int m_iTotalLevel;
	int m_iGrade;
	bool m_bBlitKill;
	bool m_bGranadeKill;
	
	/// <summary>
	/// Local copy of the event flag, taken when the queue empties because SetPopUp clears the flag
	/// on GameManager at that moment; PressedNext reads this copy afterwards.
	/// </summary>
	bool m_bZooZooBubbleEventState;
	
	GunData m_gunData;
	
	private void Test()
	{
		// Runs only when both the game's test mode and m_bTest are on, and clears m_bTest
		// afterwards so the overrides are applied a single time.
		if(GameManager.instance.Test() && m_bTest)
		{
			GameManager.instance.Stage = m_iTestStage;
            GameManager.instance.Set = m_iTestSet;
			
			ZombieManagerScript.ResultGameData.iCountZombieKill = 10;
			ZombieManagerScript.ResultGameData.iCountZombieHeadShot = 8;
			ZombieManagerScript.ResultGameData.iCountHeadShotCombo = 3;
			ZombieManagerScript.ResultGameData.m_fDamageTaken = 0.0f;
			 
			GameSet.instance.m_baBossBlit = m_bBossBlitKill;
			GameSet.instance.m_baBossGrenade = m_bBossGranadeKill;
			GameSet.instance.m_fBossHpRate = m_bBossKillHp;

			m_bTest = false;
		}
	}
	
	/// <summary>
	/// Called to continue after a popup closes: it re-enables Update, re-arms the Next button and
	/// shows the next queued popup, or the result panel once the queue is empty.
	/// </summary>
	void Resume()
	{
		GameSetting.instance.DestoryAd();		
		GameSetting.instance.Ad(-70.0f, true);
		enabled = true;
		
		m_bNext = true;
		SetPopUp();
	}
	
	/// <summary>
	/// Disabling the component stops Update, so touches and the gauge animation pause while a popup
	/// is open.
	/// </summary>
	void Pause()
	{
		enabled = false;
	}
	
	/// <summary>
	/// Must run before SetGrade, SetGunLevel and SetScore, which all read the fields filled here.
	/// LoadKill is called before TotalKill is read so the stored kill total is current; the levels
	/// are then computed from the kills before and after this round.
	/// </summary>
	private void SetData()
	{
		m_iCountZombie = ZombieManagerScript.ResultGameData.iCountZombieKill;
		m_iCountHeadShot = ZombieManagerScript.ResultGameData.iCountZombieHeadShot;
		m_iCountHeadShotCombo = ZombieManagerScript.ResultGameData.iCountHeadShotCombo;
		m_fDamageTaken = ZombieManagerScript.ResultGameData.m_fDamageTaken * 100;
		m_bBlitKill = ZombieManagerScript.ResultGameData.bBlitTimeKill;
		m_bGranadeKill = ZombieManagerScript.ResultGameData.bGrenadeKill;
		
		m_gunData.LoadKill();
		
		
		m_iTotalKill = m_gunData.TotalKill + m_iCountZombie;
		m_iCurrentLevel = m_gunData.GetLevel(m_gunData.TotalKill);
		m_iTotalLevel = m_gunData.GetLevel(m_iTotalKill);
	}
	
	/// <summary>
	/// Stage 0 would also count, since 0 modulo anything is 0.
	/// </summary>
	bool IsBossStage()
	{
		if(0 == GameManager.instance.Stage % BOSS_STAGE) return true;
		else return false;
	}
	
	bool IsLastStage()
	{
		if(GameSetting.MAX_GAMESTAGE == GameManager.instance.Stage) return true;
		else return false;
	}
	
	/// <summary>
	/// The headshot ratio and damage percentage decide the grade; for example 8 headshots of 10
	/// kills gives 0.8, and with 0 damage GetGrade returns 4. The integer both indexes m_arrGrade
	/// and is cast to GRADE, so the clip array and the enum must line up with 0..4.
	/// </summary>
	private void SetGrade()
	{
		float fGrade = (float)m_iCountHeadShot / (float)m_iCountZombie;
		
		m_iGrade = GetGrade(fGrade, m_fDamageTaken);
		if(m_bTest) m_iGrade = (int)m_eTestGrade;
		
		m_strGrade = "c";
		m_sndGrade = m_arrGrade[m_iGrade];
		GRADE eGrade = (GRADE)m_iGrade;
		m_strGrade = GameManager.instance.GradeToString(eGrade);
		m_eGrade = eGrade;
		// Non-S grades get their view turned off and only the renderer switched back on, so the
		// grade image shows without the extra elements SetView would enable.
		if(GRADE.GRADE_S != m_eGrade)
		{
			GameManager.instance.SetView(m_objGrade, false);
			m_objGrade.renderer.enabled = true;
		}
		
		string strGradePath = "Textures/Grade/UI_result_grade" + m_strGrade;
		
		Texture2D tex2D = (Texture2D)Resources.Load(strGradePath);
		m_objGrade.renderer.material.mainTexture = tex2D;
		
		// The best grade stored for this set and stage; -1 means the stage has never been cleared.
		int iPreGrade = GameManager.instance.GetStgageGrade(GameManager.instance.Set, GameManager.instance.Stage);
		
		// 30stage
		if(IsLastStage())
		{
			AchievementBoss();
		}
		// Progress, medals and leaderboards are only updated when this run beats the stored grade;
		// otherwise the "new" marker is hidden.
		if(iPreGrade < m_iGrade)
		{
			// first clear(boss clear)
			if(-1 == iPreGrade)
			{
				// On the first clear of a boss stage, gun unlocks, the boss medal and the
				// medal-count leaderboard are processed.
				if(IsBossStage())
				{
					SetGunUnlock();
					ObjectiveBoss();
					LeaderBoardFeed();
				}
				
				// Clearing the final stage for the first time makes the act selector open on the
				// next act.
				if(IsLastStage())
				{
					PopUpActSelectScript.AutoOpen = true;
					PopUpActSelectScript.SelectAct = GameManager.instance.Set + 1;
				}
			}
			
			iPreGrade = m_iGrade;
			// During the bubble event the improved grade is not written to storage, though the
			// medal and leaderboard steps below still run.
			if(!GameManager.instance.ZooZooBubbleEventState)
			{
				GameManager.instance.SetStageGrade(GameManager.instance.Set, GameManager.instance.Stage, iPreGrade);
			}
			
			if((int)GRADE.GRADE_S == m_iGrade)
			{
				ObjectiveSGrade();
				// The number of stages now holding this grade is reported to both the leaderboard
				// and the S-rank achievement.
				int iSGradeCount = GameManager.instance.GetGradeCount(m_iGrade);
				LeaderBoardManager.instance.ReportScore ("H009", iSGradeCount); 
				AchievementManager.instance.ReportUpCount(ACHIEVEMENT_TYPE.SRANK, iSGradeCount);
			}
		}
		else
		{				
			m_objBackRight.transform.FindChild("Result_New").gameObject.active = false;
		}
		
		// When the daily bonus counter minus one equals 3 the social buttons need an S grade; in
		// every other case an A grade or better is enough. The comparisons rely on the GRADE enum
		// being ordered from low to high.
		if(GameManager.instance.FacebookBonusDailyCount - 1 == 3)
		{
			if((int)m_eGrade >= (int)GRADE.GRADE_S)
			{
				GameManager.instance.CanFaceBook = true;
			}
		}
		else
		{
			if((int)m_eGrade >= (int)GRADE.GRADE_A)
			{
				GameManager.instance.CanFaceBook = true;
			}
		}
		if(GameManager.instance.TwitterBonusDailyCount - 1 == 3)
		{
			if((int)m_eGrade >= (int)GRADE.GRADE_S)
			{
				GameManager.instance.CanTwitter = true;
			}
		}
		else
		{
			if((int)m_eGrade >= (int)GRADE.GRADE_A)
			{
				GameManager.instance.CanTwitter = true;
			}
		}
		
		
		AchievementObjective();
	}
	
	/// <summary>
	/// Caches the child objects of the panel that later methods use, so it must run before any Set*
	/// method. GP is shown as a badge count of whole thousands: 2500 GP gives 2, clamped to
	/// GameSetting.MAXVIEW_BADGE, and no badge is made at 0.
	/// </summary>
	private void SetObject()
	{
		m_objBackLeft = transform.FindChild("Result_Back1").gameObject;
		m_objBackRight = transform.FindChild("Result_Back2").gameObject;
		m_objBarUp= transform.FindChild("Result_Bar_Upper").gameObject;
		m_objBarLow= transform.FindChild("Result_Bar_Lower").gameObject;
		m_objGrade = m_objBackRight.transform.FindChild("UI_result_grade").gameObject;
		m_objBar = m_objBackLeft.transform.FindChild("UI_result_exp").gameObject;
		
		m_objFaceBook = m_objBackRight.transform.FindChild("Facebook").gameObject;
		m_objTwitter = m_objBackRight.transform.FindChild("Twitter").gameObject;
		
		int iGp = GameManager.instance.Gp;
		int iGpBagde = iGp / 1000;
		if(0 >= iGpBagde) iGpBagde = 0;
		else if(iGpBagde > GameSetting.MAXVIEW_BADGE) iGpBagde = GameSetting.MAXVIEW_BADGE;
		
		GameObject objStore = m_objBarLow.transform.FindChild("Store").gameObject;
		GameObject objBadgePosition = objStore.transform.FindChild("BadgePosition").gameObject;
		if(0 != iGpBagde)
		{
			GameObject objBadge = (GameObject)Instantiate(Resources.Load("Common/Badge000"));
			objBadge.transform.parent = objBadgePosition.transform;
			objBadge.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			objBadge.transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);
			
			TextMesh textMesh = objBadge.transform.FindChild("Text_NumBadge").GetComponent<TextMesh>();
			textMesh.text = iGpBagde.ToString();
		}
	}
	
	/// <summary>
	/// Compares levels before saving, so SetData must already have filled them; the new kill total
	/// is then written back to the gun data.
	/// </summary>
	private void SetGunLevel()
	{
		if(m_iCurrentLevel < m_iTotalLevel)
		{
			AddPopUp(POPUP_CATEGORY.GUNLEVELUP);
		}
		
		m_gunData.TotalKill = m_iTotalKill;
		m_gunData.SaveTotalKill();
	}
	
	/// <summary>
	/// Subscribes the social completion callbacks while the component is enabled; OnDisable removes
	/// the same three handlers, so every handler added here must also be removed there.
	/// </summary>
	void OnEnable()
	{
		//Notification centers
		FacebookManager.facebookComposerCompletedEvent += RequestSucceededFacebook;
		TwitterManager.requestDidFinishEvent += RequestSucceededTwitter;
		
		FacebookManager.dialogCompletedWithUrlEvent += RequestDialogSucceededFacebook;
	}

	void OnDisable()
	{
		// Records this scene as the previous one for whichever scene loads next.
		GameSetting.instance.S_PRESCENE = "Result";
		
		//Remove notification centers
		FacebookManager.facebookComposerCompletedEvent -= RequestSucceededFacebook;
		FacebookManager.dialogCompletedWithUrlEvent -= RequestDialogSucceededFacebook;
		
		TwitterManager.requestDidFinishEvent -= RequestSucceededTwitter;
	}
	
	/// <summary>
	/// Direct entry points used in test mode, where no social callback fires.
	/// </summary>
	void CompleteFaceBookFeed()
	{
		SuccccesFacebook();
	}
	
	void CompleteTwitterFeed()
	{
		SuccesTwitter();
	}

	void RequestSucceededFacebook(bool response)
	{
	    SuccccesFacebook();
	}

	void RequestDialogSucceededFacebook(string response)
	{
	   	SuccccesFacebook();
	}
	
	void RequestSucceededTwitter(object response)
	{
	    SuccesTwitter();
	}
	
	/// <summary>
	/// Shows the feed bonus for two seconds if today's Facebook bonus has not been given yet, or
	/// else just plays the share sound; in both cases the feed is marked complete and the button
	/// state refreshed.
	/// </summary>
	void SuccccesFacebook()
	{
		if(!GameManager.instance.HasFacebookDayBonus)
		{
			GameObject obj = (GameObject)Instantiate(m_objFeedBonus);
			GameManager.instance.SetFeedBonus(obj, GameManager.instance.GetFaceBookBonus());
			Destroy(obj, 2.0f);
		}
		else
		{
			audio.clip = m_sndSns;
			audio.Play();
		}
		GameManager.instance.CompleteFaceBookFeed();
		GameManager.instance.SetFaceBook(m_objFaceBook);
	}
	
	/// <summary>
	/// Twitter counterpart of SuccccesFacebook with the same bonus-or-sound choice.
	/// </summary>
	void SuccesTwitter()
	{
		if(!GameManager.instance.HasTwitterDayBonus)
		{
			GameObject obj = (GameObject)Instantiate(m_objFeedBonus);
			GameManager.instance.SetFeedBonus(obj, GameManager.instance.GetTwitterBonus());
			Destroy(obj, 2.0f);
		}
		else
		{
			audio.clip = m_sndSns;
			audio.Play();
		}
		GameManager.instance.CompleteTwitterFeed();
		GameManager.instance.SetTwitter(m_objTwitter, true);
	}
	
	/// <summary>
	/// Fills the left panel counters; damage is shown as a truncated whole percentage, so 15.7
	/// appears as 15.
	/// </summary>
	void SetTitle()
	{
		TextMesh textMesh = m_objBackLeft.transform.FindChild("Text_NumKills").GetComponent<TextMesh>();
		textMesh.text = m_iCountZombie.ToString();
		
		textMesh = m_objBackLeft.transform.FindChild("Text_NumCombo").GetComponent<TextMesh>();
		textMesh.text = ZombieManagerScript.ResultGameData.iCountHeadShotCombo.ToString();
		
		textMesh = m_objBackLeft.transform.FindChild("Text_NumDamageTaken").GetComponent<TextMesh>();
		int iDamage = (int)m_fDamageTaken;
		textMesh.text = iDamage.ToString();
	}
	
	/// <summary>
	/// Resets the time scale, which may have been changed by the game scene, and fetches the gun
	/// data that SetData reads.
	/// </summary>
	private void Init()
	{
		Time.timeScale = 1.0f;
		m_bStartGauge = false;
		
		m_fGaugeAni = 0.0f;
		
		m_gunData = GunManager.instance.GetGunData(string.Empty);
	}
	
	/// <summary>
	/// Queues one daily quest popup for each kill threshold crossed in this round, where the
	/// previous total was below the threshold and today's total is at or above it. For example, a
	/// jump from just under KILL_BULLET to past KILL_GRENADE queues two entries. The Contains check
	/// skips the whole step if a daily popup was already queued, such as by TestPopUp.
	/// </summary>
	private void SetDaily()
	{
		if(!m_arrPopUp.Contains(POPUP_CATEGORY.DAILYQUESTRESULT))
		{
			GameManager.instance.DailyQuestDayCheck();
			
			int iToday = GameManager.instance.TodayTotalKill;
			int iPreToday = GameManager.instance.BeforTodayTotalKill;
			// The DAILYKILLCHECK values are used directly as kill counts and are passed to the
			// popup as its payload.
			int iQuest0 = (int)DAILYKILLCHECK.KILL_BULLET;
			int iQuest1 = (int)DAILYKILLCHECK.KILL_GRENADE;
			int iQuest2 = (int)DAILYKILLCHECK.KILL_GP;
			
			if(iToday >= iQuest0 && iPreToday < iQuest0)
			{
				m_arrDailyQuest.Add(iQuest0);
				m_arrPopUp.Add(POPUP_CATEGORY.DAILYQUESTRESULT);
			}	
			if(iToday >= iQuest1 && iPreToday < iQuest1)
			{
				m_arrDailyQuest.Add(iQuest1);
				m_arrPopUp.Add(POPUP_CATEGORY.DAILYQUESTRESULT);
			}
			if(iToday >= iQuest2 && iPreToday < iQuest2)
			{
				m_arrDailyQuest.Add(iQuest2);
				m_arrPopUp.Add(POPUP_CATEGORY.DAILYQUESTRESULT);
			}
		}
	}
	
	/// <summary>
	/// The item-kill achievement list is read by position: index 1 goes with a blitz-time kill and
	/// index 0 with a grenade kill. Entries are appended without sorting.
	/// </summary>
	private void SetItemKill()
	{
		ArrayList arrData = AchievementManager.instance.GetAchieveData(ACHIEVEMENT_TYPE.ITEMKILL);
		
		if(m_bBlitKill)
		{
			ACHIEVEMENTINFO info = (ACHIEVEMENTINFO)arrData[1];
			m_arrAchievenment.Add(info);
			m_arrPopUp.Add(POPUP_CATEGORY.ACHIEVEMENT_REWARD);
		}
		
		if(m_bGranadeKill)
		{
			ACHIEVEMENTINFO info = (ACHIEVEMENTINFO)arrData[0];
			m_arrAchievenment.Add(info);
			m_arrPopUp.Add(POPUP_CATEGORY.ACHIEVEMENT_REWARD);
		}		
	}
	
	/// <summary>
	/// In test mode, queues whichever popup types the inspector flags select, so each can be
	/// previewed.
	/// </summary>
	private void TestPopUp()
	{
		if(GameManager.instance.Test())
		{
			if(bTestDaily)
			{
				AddPopUp(POPUP_CATEGORY.DAILYQUESTRESULT);
			}
			if(bTestGunUpgrade)
			{
				AddPopUp(POPUP_CATEGORY.GUNLEVELUP);
			}
			
			if(bTestMedal)
			{
				ArrayList arrObjective = AchievementManager.instance.GetArrayObjective();
				AddPopUp(POPUP_CATEGORY.MEDAL);
			}
			if(bTestLevel)
			{
				AddPopUp(POPUP_CATEGORY.LEVELUP);
			}	
			if(bTestSupply)
			{
				TestSupply();
			}
			if(bTestAchievement)
			{
				ACHIEVEMENTINFO info = new ACHIEVEMENTINFO();
				AchievementManager.instance.AddPopUp(info);
			}
			if(bTestRate)
			{
				AddPopUp(POPUP_CATEGORY.RATE);
			}
			if(bTestGunUnlock)
			{
				AddPopUp(POPUP_CATEGORY.GUN_UNLOCK);
			}
		}
	}
	
	/// <summary>
	/// Reports how many objectives are completed across all sets.
	/// </summary>
	private void LeaderBoardFeed()
	{
		ArrayList arrObjective = AchievementManager.instance.GetArrayObjective();
		int iCount = 0;
		foreach(ObjectiveData data in arrObjective)
		{
			if(data.Success)
			{
				iCount++;
			}
		}
		
		LeaderBoardManager.instance.ReportScore("H008", iCount);
	}
	
	/// <summary>
	/// Awards the boss medal for the current set: an objective with iId 0 whose iValue1 equals the
	/// cleared stage and that is not yet complete is marked complete, and a MEDAL entry is queued
	/// along with it.
	/// </summary>
	private void ObjectiveBoss()
	{
		ArrayList arrObjective = AchievementManager.instance.GetArrayObjective();
		foreach(ObjectiveData data in arrObjective)
		{
			if(data.iSet != GameManager.instance.Set) continue;
			
			if(data.Success) continue;
			
			if(0 != data.iId) continue;
			
			if(data.iValue1 == GameManager.instance.Stage)
			{
				m_arrPopUp.Add(POPUP_CATEGORY.MEDAL);
				// MEDAL entries are added without a duplicate check, one per medal, and the queue
				// is re-sorted so popups keep their category order.
				m_arrPopUp.Sort();
				data.Success = true;
				m_arrObjective.Add(data);
			}
		}
	}
	
	/// <summary>
	/// Returns as soon as any objective in the current set is incomplete; only when all of them are
	/// done is the act-master profile reported. Sets 1 to 5 map to MASTERACT1 to MASTERACT5, and
	/// any other set keeps the MASTERACT1 default.
	/// </summary>
	private void AchievementObjective()
	{
		ArrayList arrObjective = AchievementManager.instance.GetArrayObjective();
		foreach(ObjectiveData data in arrObjective)
		{
			if(data.iSet != GameManager.instance.Set) continue;
			
			if(false == data.Success) return;			
		}
		
		ACHIEVEMENT_PROFILE eProfile = ACHIEVEMENT_PROFILE.MASTERACT1;
		switch(GameManager.instance.Set)
		{
		case 1:
			eProfile = ACHIEVEMENT_PROFILE.MASTERACT1;
			break;
		case 2:
			eProfile = ACHIEVEMENT_PROFILE.MASTERACT2;
			break;
		case 3:
			eProfile = ACHIEVEMENT_PROFILE.MASTERACT3;
			break;
		case 4:
			eProfile = ACHIEVEMENT_PROFILE.MASTERACT4;
			break;
		case 5:
			eProfile = ACHIEVEMENT_PROFILE.MASTERACT5;
			break;
		}
		
		AchievementManager.instance.ReportProfile(eProfile, GameManager.instance.Set);
	}
	
	/// <summary>
	/// The objective with iId 1 needs every stage from 1 to GameSetting.MAX_GAMESTAGE in the
	/// current set to hold an S grade; the first stage that does not makes the whole method return.
	/// </summary>
	private void ObjectiveSGrade()
	{
		ArrayList arrObjective = AchievementManager.instance.GetArrayObjective();
		foreach(ObjectiveData data in arrObjective)
		{
			if(data.iSet != GameManager.instance.Set) continue;
			
			if(data.Success) continue;
			
			if(1 != data.iId) continue;
			
			for(int i = 0; i < GameSetting.MAX_GAMESTAGE; i++)
			{
				int iGrade = GameManager.instance.GetStgageGrade(GameManager.instance.Set, i + 1);
				if((int)GRADE.GRADE_S != iGrade)
				{
					return;
				}
			}
			
			m_arrPopUp.Add(POPUP_CATEGORY.MEDAL);
			m_arrPopUp.Sort();
			data.Success = true;
			m_arrObjective.Add(data);
		}
	}
	
	/// <summary>
	/// Queues a single unlock popup when the gun manager has any unlock data.
	/// </summary>
	private void SetGunUnlock()
	{
		ArrayList arrUnlock = GunManager.instance.GetGunUnlockData();
		if(0 < arrUnlock.Count)
		{
			AddPopUp(POPUP_CATEGORY.GUN_UNLOCK);
		}
	}
	
	/// <summary>
	/// Adds a category at most once and keeps the queue sorted by enum value, so popups always
	/// appear in category order regardless of when they were queued.
	/// </summary>
	private void AddPopUp(POPUP_CATEGORY ePopUp)
	{
		if(!m_arrPopUp.Contains(ePopUp))
		{
			m_arrPopUp.Add(ePopUp);
			m_arrPopUp.Sort();
		}
	}
	
	/// <summary>
	/// On the last level, experience is capped at that level's iScore and only grows while below
	/// it; reaching the cap also queues LEVELUP. On other levels the score is simply added and
	/// LEVELUP is queued when the total passes preLevel.iScore. SetScore must run first because it
	/// sets m_iScore.
	/// </summary>
	private void SetLevel()
	{
		m_iPreExp = GameManager.instance.UserExp;
		Level preLevel = GameManager.instance.GetLevel(m_iPreExp);
		
		if(GameManager.instance.IsLastLevel(preLevel))
		{
			m_iAfterExp = m_iPreExp;
			if(preLevel.iScore > m_iPreExp)
			{
				m_iAfterExp = m_iScore + m_iPreExp;
				if(m_iAfterExp > preLevel.iScore)
				{
					m_iAfterExp = preLevel.iScore;
					AddPopUp(POPUP_CATEGORY.LEVELUP);
				}
			}
		}
		else
		{
			m_iAfterExp = m_iScore + m_iPreExp;
			if(m_iAfterExp > preLevel.iScore)
			{
				AddPopUp(POPUP_CATEGORY.LEVELUP);
			}
		}
		
		SetLevelView(m_iAfterExp);
		
		// m_fGaugeAni is still 0 from Init at this point, so the bar is scaled by the level rate
		// for 0 experience.
		SetBarGauge((int)m_fGaugeAni);
		
		GameManager.instance.UserExp = m_iAfterExp;
	}
	
	private void SetBossKill()
	{
		if(IsBossStage())
		{
			GameManager.instance.BoossKill++;
		}
	}
	
	/// <summary>
	/// The full results pass. Its order matters: SetData feeds SetGrade, and SetGrade must come
	/// before SetScore because GradeToGp reads m_eGrade. SetScore must come before SetLevel so
	/// m_iScore is known, and SetSupply uses the grade and gun level found earlier. SetPopUp comes
	/// last to start showing the queue.
	/// </summary>
	private void StartAllCheck()
	{
		int iStage = GameManager.instance.Stage;
		iStage++;
		SetData();
		SetGrade();
		SetGunLevel();
		SetTitle();
		SetScore(true);	
		SetLevel();
		SetBossKill();
		AllGunMaster();
		// The level-up particle effect is shown later by SetScript when a LEVELUP popup was
		// queued.
		if(m_arrPopUp.Contains(POPUP_CATEGORY.LEVELUP))
		{
			m_bGradeEffect = true;
		}
		AskForReview();		
		SetSupply(m_iGrade,	m_iTotalLevel);
		
		TestPopUp();
		
		SetDaily();
		
		SetItemKill();
				
		SetLevelView(GameManager.instance.UserExp);
	
		SetPopUp();
	}
	
	/// <summary>
	/// Display-only pass used when coming back from the store: the score is shown but not saved,
	/// experience is shown as it stands, and the popup queue is cleared so no rewards are shown
	/// again.
	/// </summary>
	private void StartPass()
	{
		m_iPreExp = 0;
		m_iAfterExp = GameManager.instance.UserExp;
		SetLevelView(m_iAfterExp);
		SetData();
		SetGrade();
		SetTitle();
		SetScore(false);
		SetLevelView(m_iAfterExp);
		SetBarGauge(m_iAfterExp);
		
		TextMesh textMesh = m_objBackRight.transform.FindChild("Text_NumGp").GetComponent<TextMesh>();
		textMesh.text = GameManager.instance.Gp.ToString();
		
		AskForReview();
		
		m_arrPopUp.Clear();
	
		GameManager.instance.SetFaceBook(m_objFaceBook);
		GameManager.instance.SetTwitter(m_objTwitter, true);
	}
	
	/// <summary>
	/// Base GP for the grade: S 400, A 350, B 320, C 300, D 270, and 100 for any other value.
	/// </summary>
	public int GradeToGp()
	{
		int iGp = 100;
		switch(m_eGrade)
		{
		case GRADE.GRADE_S:
			 iGp = 400;
			break;
		case GRADE.GRADE_A:
			 iGp = 350;
			break;
		case GRADE.GRADE_B:
			 iGp = 320;
			break;
		case GRADE.GRADE_C:
			 iGp = 300;
			break;
		case GRADE.GRADE_D:
			 iGp = 270;
			break;
		}
		return iGp;
	}
	
	// Use this for initialization
	void Start ()
	{	
		Init();
		Test();
		SetObject();
		m_bNext = true;
		if("store" == GameSetting.instance.S_PRESCENE)
		{
			animation.Play("UI_result_default");			
			StartPass();
		}
		else
		{
			animation.Play("UI_result");
			StartAllCheck();
		}
		
		GameSetting.instance.DestoryAd();		
		GameSetting.instance.Ad(-70.0f, true);
	}
	
	/// <summary>
	/// Non-boss stages score from this round's figures using a global stage index: set 2, stage 5
	/// gives 5 + GameSetting.MAX_GAMESTAGE. Boss stages score from the zombie count in the
	/// preceding stage's script file instead, rounded down to whole thousands, so 12345 becomes
	/// 12000.
	/// </summary>
	private void SetScore(bool bSave)
	{
		int iStage = GameManager.instance.Stage;
		iStage += (GameManager.instance.Set - 1) * GameSetting.MAX_GAMESTAGE;
		
		if(IsBossStage())
		{
			m_iPreCount = 0;
			
			int iSet = GameManager.instance.Set;
			int iPreStage = GameManager.instance.Stage - 1;
			string strSet = iSet.ToString();
			string strFile = "Scripts/Game/Set" + strSet + "/Stage" + iPreStage.ToString();
			
			ReadScoreXml(strFile);
			
			int iScore = CalculateScore(m_iPreCount, m_iPreCount, (m_iPreCount - 1), 0.0f, 1.0f, (iStage - 1));
			float fScore = Mathf.Floor(iScore * 0.001f) * 1000.0f;
			m_iScore = (int)fScore;
		}
		else
		{
			m_iScore = CalculateScore(m_iCountZombie, m_iCountHeadShot, m_iCountHeadShotCombo, ZombieManagerScript.ResultGameData.m_fDamageTaken, ZombieManagerScript.ResultGameData.m_fAccuracy, iStage);
		}
		
		TextMesh textMesh = m_objBackRight.transform.FindChild("Text_NumGp").GetComponent<TextMesh>();
		textMesh.text = GameManager.instance.Gp.ToString();
		
		int iGp = GradeToGp();
		
		// GP is raised by the purchased GP item's rate, e.g. 350 with a rate of 0.2 gives 420, and
		// tripled during the bubble event, giving 1260. It is only added to the player's GP when
		// bSave is true.
		SItem itemLevelUp = GameManager.instance.ItemData[(int)ITEM.ITEM_GP_PLUS];
		itemLevelUp = GameManager.instance.GetLevelUpItem(itemLevelUp);
		ExText text = m_objBackRight.transform.FindChild("Text_GpPlus").GetComponent<ExText>();
		text.SetText(string.Empty);
		if(itemLevelUp.Purchased)
		{
			float fGp = (float)iGp;
			fGp *= (1.0f + itemLevelUp.fRate);
			iGp = (int)fGp;
			
			text.SetText(Language.Get("result_gpplus") + (itemLevelUp.fRate * 100.0f).ToString() + "% " + Language.Get("result_gpplus1"));
			
			GameObject obj = (GameObject)Instantiate(m_objSmallItem);
			obj.transform.parent = m_objBackRight.transform.FindChild("GpPlusPosition").transform;
			obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			obj.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, itemLevelUp.iType);
			GameSetting.instance.SetIconCount(itemLevelUp, obj);
		}
		
		if(GameManager.instance.ZooZooBubbleEventState)
		{
			iGp = iGp * 3;
		}
				
		TextMesh textMeshPlus = m_objBackRight.transform.FindChild("Text_NumGpPlus").GetComponent<TextMesh>();
		textMeshPlus.text = "+" + iGp.ToString();
				
		if(bSave)
		{
			 GameManager.instance.Gp += iGp;
		}	
	}
	
	/// <summary>
	/// Headshots score 170 and other kills 160. The total is then scaled by accuracy, damage and
	/// combo (combo capped at 50), by 3% per stage, and by the player's level bonus, and is clamped
	/// at 0. For example, 10 kills, 8 headshots, a combo of 3, 0 damage, accuracy 1 and stage 1
	/// give 1680 × 1.29 × 1.03 ≈ 2232, before the level bonus is applied.
	/// </summary>
	public int CalculateScore(int iCntZombie, int iCntHeadShot, int iCntHeadShotCombo, float fDamageTaken, float fAccuracy, int iStage)
	{
		int iScore = 0;
		float fScore = (iCntHeadShot * 170) + ((iCntZombie - iCntHeadShot) * 160);
		
		if(50 <= iCntHeadShotCombo) iCntHeadShotCombo = 50;
		
		fScore *= (1.0f + (fAccuracy * 0.2f) - (fDamageTaken * 0.1f) + ((float)iCntHeadShotCombo / (float)iCntZombie) * 0.3f);
		fScore *= (iStage * 0.03f) + 1.0f;
		
		Level level = GameManager.instance.GetLevel(GameManager.instance.UserExp);
		float fMultiLevel = 1.0f + (level.fPlusExp * 0.01f);
		
		fScore *= fMultiLevel;
		
		iScore = (int)(fScore);
		
		if(0 > iScore) 
		{
			iScore = 0;
		}
		
		return iScore;
	}
	
	/// <summary>
	/// Counts each opening Zombie tag in a text resource into m_iPreCount without resetting it.
	/// </summary>
	private void ReadScoreXml(string strFileName, int iReadCount = 0)
	{
        TextAsset txtAsset = (TextAsset)Resources.Load(strFileName);
		string txt = txtAsset.text;
    	
		TinyXmlReader xmlr = new TinyXmlReader(txt);
        while (xmlr.Read())
        {
			if(xmlr.tagName == "Zombie" && xmlr.isOpeningTag)
			{
				m_iPreCount ++;
			}
		}
	}

	/// <summary>
	/// Queues the rate popup only in set 1, only until the rate bonus has been claimed, and only on
	/// stages 10, 20 and so on.
	/// </summary>
	void AskForReview()
	{
		if(1 != GameManager.instance.Set)
		{
			return;
		}
		
		if(GameManager.instance.CompleteRateBonus)
		{
			return;
		}
		
		int iMod = GameManager.instance.Stage % 10;
		
		if(0 < GameManager.instance.Stage && 0 == iMod)
		{
			AddPopUp(POPUP_CATEGORY.RATE);
		}
	}
	
	/// <summary>
	/// Marks the rate bonus as claimed so AskForReview stops offering it, grants 5 grenades, and
	/// plays the bonus animation for two seconds.
	/// </summary>
	void RateButtonClicked()
	{
		GameManager.instance.CompleteRateBonus = true;
		
		GameObject obj = (GameObject)Instantiate(m_objFeedBonus);
		
		ExText text = obj.transform.FindChild("Animation").transform.FindChild("Text_Message").GetComponent<ExText>();
		GameObject objItem = obj.transform.FindChild("Animation").transform.FindChild("UI_Item").gameObject;
		string strTexPath = "Textures/Supply/UI_supplies_01";
		
		text.SetText(Language.Get("ingame_grenade"));
		
		Texture2D tex2D = (Texture2D)Resources.Load(strTexPath);
		objItem.renderer.material.mainTexture = tex2D;
		
		obj.animation.Play("FeedBonus");
		
		GameManager.instance.Grenade += 5;
		
		Destroy(obj, 2.0f);		
	}
	
	/// <summary>
	/// Captures the bar's current x scale as the reference size, then scales the bar by the level
	/// rate; UpdateGauge later scales relative to the same reference.
	/// </summary>
	private void SetBarGauge(int iExp)
	{
		m_fRefGauge = m_objBar.transform.localScale.x;	
		Vector3 vecScale = m_objBar.transform.localScale;
		vecScale.x = m_fRefGauge * GameManager.instance.LevelRate(iExp);
		m_objBar.transform.localScale = vecScale;
	}
	
	/// <summary>
	/// Starts the bar animation from 0 and shows the player's displayed GP total.
	/// </summary>
	private void StartGaugeAnimation()
	{
		m_bStartGauge = true;
		m_fGaugeAni = 0.0f;
		TextMesh textMesh = m_objBackRight.transform.FindChild("Text_NumGp").GetComponent<TextMesh>();
		textMesh.text = GameManager.instance.ViewGp.ToString();
	}
	
	/// <summary>
	/// Shows the level's localized name and loads its icon from a path built from the level id.
	/// </summary>
	private void SetLevelView(int iExp)
	{
		Level level = GameManager.instance.GetLevel(iExp);
		
		ExText text = m_objBackLeft.transform.FindChild("Text_Lv").GetComponent<ExText>();
		text.SetText(Language.Get(level.strLevel));
		 
		GameObject objIcon = m_objBackLeft.transform.FindChild("UI_icon").gameObject;
		string strTexPath = "Textures/Level/Level_" + level.iId.ToString();
		
		Texture2D tex2D = (Texture2D)Resources.Load(strTexPath);
		objIcon.renderer.material.mainTexture = tex2D;
	}
	
	private void StarNextLevel(string strNextScene)
	{
		GameSetting.instance.DestoryAd();
		StartCoroutine(GameSetting.instance.NextLevel(Camera.main.gameObject, strNextScene, null));
	}
	
	/// <summary>
	/// Grades from best to worst: 4 needs a headshot ratio over 0.6 and no damage, 3 needs over 0.5
	/// with damage of 20% or less, 2 needs over 0.4 with 50% or less, and 1 needs over 0.3 with 70%
	/// or less. Anything else gets 0. The first band that matches wins, so 0.55 with 10% damage
	/// gives 3.
	/// </summary>
	private int GetGrade(float fGrade, float fDamageTaken)
	{
		int iGrade = 0;
		if(0.6 < fGrade && 0.0f == fDamageTaken)
		{
			iGrade = 4;
		}
		else if(0.5 < fGrade && 20.0f >= fDamageTaken)
		{
			iGrade = 3;
		}
		else if(0.4 < fGrade && 50.0f >= fDamageTaken)
		{
			iGrade = 2;
		}
		else if(0.3 < fGrade && 70.0f >= fDamageTaken)
		{
			iGrade = 1;
		}
		else
		{
			iGrade = 0;
		}
		
		return iGrade;
	}

	private void SetScriptMode(bool bOn)
	{
		ResultManagerScript result = GetComponent("ResultManagerScript") as ResultManagerScript;
		result.enabled = bOn;
	}
	
	/// <summary>
	/// Turning on enables the script and reveals the panel, re-applying the non-S grade view and
	/// the level-up particles before playing the animation; turning off stops the animation and
	/// hides the panel.
	/// </summary>
	private void SetScript(bool bOn)
	{
		SetScriptMode(bOn);
		if(bOn)
		{	
			GameManager.instance.SetView(gameObject, true);
			
			GameObject objGradeEffect = m_objBackRight.transform.FindChild("UI_result_grade").gameObject;
			if(GRADE.GRADE_S != m_eGrade)
			{
				GameManager.instance.SetView(objGradeEffect, false);
				objGradeEffect.renderer.enabled = true;
			}
			
			if(m_bGradeEffect)
			{
				m_objBackLeft.transform.FindChild("GradeParticle").active = true;
			}
			
			animation.Play();
		}
		else
		{
			animation.Stop();
			GameManager.instance.SetView(gameObject, false);
		}
	}
	
	/// <summary>
	/// Fills the bar toward the target rate so that it arrives in m_fGaugeTime seconds; a target of
	/// 0.8 with 0.5 s fills at 1.6 per second, reaching 0.4 after 0.25 s. The value is clamped at
	/// the target and the animation then stops.
	/// </summary>
	private void UpdateGauge()
	{
		if(m_bStartGauge)
		{	
			float fDestGauge = GameManager.instance.LevelRate(m_iAfterExp);
			float fAddGauge = fDestGauge / m_fGaugeTime;
			m_fGaugeAni += fAddGauge * Time.deltaTime;
			
			if(fDestGauge <= m_fGaugeAni)
			{
				m_fGaugeAni =  fDestGauge;
				
				m_bStartGauge = false;
			}
			
			Vector3 vecScale = m_objBar.transform.localScale;
			vecScale.x = m_fRefGauge * m_fGaugeAni;
			m_objBar.transform.localScale = vecScale;
		}
	}
	
	private void Quit()
	{
		StarNextLevel("mission");
	}
	
	/// <summary>
	/// Posts the mission result; in test mode the completion runs at once because no callback
	/// arrives.
	/// </summary>
	void PressedFacebook()
	{
        string strName = "Mission Completed" + GameSetting.instance.FACEBOOK_MENT;
		string strCaption = "I Cleared Mission " + GameManager.instance.Set.ToString() + "-" + GameManager.instance.Stage.ToString() + ".   Rank: " + m_strGrade.ToUpper();
		string strDesc = "Kills: " + m_iCountZombie.ToString() + " Zombies / HeadShot Combo: " + m_iCountHeadShotCombo.ToString() + " / Damage Taken: " + m_fDamageTaken.ToString();
		
		GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_MISSION, strName, strCaption, strDesc, "1");
		if(GameManager.instance.Test())
		{
			CompleteFaceBookFeed();
		}
	}
	
	void PressedTwitter()
	{
		string strCaption = "I Cleared Mission " + GameManager.instance.Set.ToString() + "-" + GameManager.instance.Stage.ToString() + ".   Rank: " + m_strGrade.ToUpper();
		GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_MISSION, strCaption);
		
		if(GameManager.instance.Test())
		{
			CompleteTwitterFeed();
		}
	}

	/// <summary>
	/// The stage number is not advanced when the bubble event was active for this result; going
	/// past the last stage shows the stage-clear guide instead of loading the game scene.
	/// </summary>
	private void PressedNext()
	{
		m_bNext = false;
		if(!m_bZooZooBubbleEventState)
		{
			GameManager.instance.Stage++;
		}
		
		if(GameSetting.MAX_GAMESTAGE < GameManager.instance.Stage)
		{
			PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.POPUP_STAGECLEARGUIDE, gameObject, string.Empty);
		}
		else
		{
			StartCoroutine(GameSetting.instance.NextLevel(Camera.main.gameObject, "Game1", gameObject));
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Back or escape leaves for the mission scene at once.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		
		UpdateGauge();
		
		// Handles one touch per frame: on release, a ray from the touch point picks the collider,
		// and its object name decides the action. On the final stage, Restart and Quit show the
		// stage-clear guide instead.
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			if(TouchPhase.Ended == touch.phase)
			{
				RaycastHit hitInfo;
				Vector3 vPos = (Vector3)touch.position;
				Ray ray = Camera.main.ScreenPointToRay(vPos);
				if(Physics.Raycast(ray, out hitInfo))
				{
					audio.clip = m_sndSelect;
					audio.Play();
					
					if("Restart" == hitInfo.collider.gameObject.name)
					{
						if(GameSetting.MAX_GAMESTAGE == GameManager.instance.Stage)
						{
							PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.POPUP_STAGECLEARGUIDE, gameObject, string.Empty);		
						}
						else
						{
							StartCoroutine(GameSetting.instance.NextLevel(Camera.main.gameObject, "Game1", gameObject));
						}
					}
					
					if("Quit" == hitInfo.collider.gameObject.name)
					{
						if(GameSetting.MAX_GAMESTAGE == GameManager.instance.Stage)
						{
							PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.POPUP_STAGECLEARGUIDE, gameObject, string.Empty);
						}
						else
						{
							Quit();
						}
					}
					
					if("Store" == hitInfo.collider.gameObject.name)
					{
						StarNextLevel("store");
					}
					
					if("Facebook" == hitInfo.collider.gameObject.name)
					{
						PressedFacebook();
					}
					
					if("Twitter" == hitInfo.collider.gameObject.name)
					{
						PressedTwitter();
					}
					
					if("Next" == hitInfo.collider.gameObject.name)
					{
						if(m_bNext)
						{
							PressedNext();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the head of the queue, or, when the queue is empty, reveals the result panel, plays
	/// the result and grade sounds and refreshes the social buttons. A SUPPLY entry is put back at
	/// the front while supply data remains, so each supply gets its own popup. Other payload lists
	/// are read only when their category comes up, so the order of a category's entries matches the
	/// order of its payloads.
	/// </summary>
	private void SetPopUp()
	{
		if(0 < m_arrPopUp.Count)
		{
			POPUP_CATEGORY ePopUp = (POPUP_CATEGORY)m_arrPopUp[0];
			m_arrPopUp.RemoveAt(0);
			GameObject obj = PopUpManager.instance.CreatePopUp(ePopUp, gameObject, string.Empty);
			
			if(POPUP_CATEGORY.SUPPLY == ePopUp)
			{
				if(0 < m_arrSupply.Count)
				{
					SupplyData data = (SupplyData)m_arrSupply[0];
					m_arrSupply.RemoveAt(0);
					obj.SendMessage("SetSupply", data);
					if(0 < m_arrSupply.Count)
					{
						m_arrPopUp.Insert(0, ePopUp);
					}
				}
			}
			
			if(POPUP_CATEGORY.MEDAL == ePopUp)
			{
				if(0 < m_arrObjective.Count)
				{
					ObjectiveData data = (ObjectiveData)m_arrObjective[0];
					m_arrObjective.RemoveAt(0);
					obj.SendMessage("SetObjective", data);
				}
			}
			
			if(POPUP_CATEGORY.DAILYQUESTRESULT == ePopUp)
			{
				if(0 < m_arrDailyQuest.Count)
				{
					int iKill = (int)m_arrDailyQuest[0];
					m_arrDailyQuest.RemoveAt(0);
					obj.SendMessage("SetKill", iKill);
				}	
			}
			
			if(POPUP_CATEGORY.ACHIEVEMENT_REWARD == ePopUp)
			{
				if(0 < m_arrAchievenment.Count)
				{
					ACHIEVEMENTINFO info = (ACHIEVEMENTINFO)m_arrAchievenment[0];
					m_arrAchievenment.RemoveAt(0);
					obj.SendMessage("SetAchievement", info);
				}	
			}
		}
		else
		{
			SetScript(true);
			audio.clip = m_sndResult;
			audio.Play();
			audio.PlayOneShot(m_sndGrade);
			
			GameManager.instance.SetFaceBook(m_objFaceBook);
			GameManager.instance.SetTwitter(m_objTwitter, true);
			
			// The event flag is copied locally and then cleared on GameManager, so the event popup
			// appears once and PressedNext still knows the event applied.
			if(GameManager.instance.ZooZooBubbleEventState)
			{				
				m_bZooZooBubbleEventState = true;
				GameManager.instance.ZooZooBubbleEventState = false;
				
				SetzoozooBubbleAD();
			}
			else
			{
				if(!m_bZooZooBubbleEventState)
				{
					AppAdManager.instance.Init();
					ShowChartBoost();
				}
			}
		}
	}
	
	private void SetzoozooBubbleAD()
	{
		GameObject obj = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.ZOOZOOBUBBLE_EVENT, gameObject, string.Empty);
		GameSetting.instance.DestoryAd();
	}
	
	/// <summary>
	/// Reports the number of mastered guns to the leaderboard and to the gun-master achievement.
	/// </summary>
	private void AllGunMaster()
	{
		int iCount = GunManager.instance.GetGunMasterCount();
		LeaderBoardManager.instance.ReportScore ("H007", iCount);
		AchievementManager.instance.ReportUpCount(ACHIEVEMENT_TYPE.GUNMASTER, iCount);
	}
	
	/// <summary>
	/// Runs on the final stage and uses a zero-based set index. Blitz and grenade boss kills are
	/// each reported; a kill with neither is reported as full-HP when the HP rate is exactly 1.0,
	/// and as no-item otherwise. The 10%-HP achievement is checked separately when the rate is at
	/// most 0.1. A null result means nothing new was earned, so no popup is queued.
	/// </summary>
	private void AchievementBoss()
	{
		int iSet = GameManager.instance.Set - 1;
		if(GameSet.instance.m_baBossBlit)
		{
			ACHIEVEMENTINFO info = AchievementManager.instance.ReportBoss(ACHIEVEMENT_BOSS.BOSS_BLIT, iSet);
			if(null != info)
			{
				m_arrAchievenment.Add(info);
				m_arrPopUp.Add(POPUP_CATEGORY.ACHIEVEMENT_REWARD);
			}
		}
		
		if(GameSet.instance.m_baBossGrenade)
		{
			ACHIEVEMENTINFO info = AchievementManager.instance.ReportBoss(ACHIEVEMENT_BOSS.BOSS_GRENADE, iSet);
			if(null != info)
			{
				m_arrAchievenment.Add(info);
				m_arrPopUp.Add(POPUP_CATEGORY.ACHIEVEMENT_REWARD);
			}
		}
		
		if(false == GameSet.instance.m_baBossBlit && false == GameSet.instance.m_baBossGrenade)
		{
			if(1.0f == GameSet.instance.m_fBossHpRate)
			{
				ACHIEVEMENTINFO info = AchievementManager.instance.ReportBoss(ACHIEVEMENT_BOSS.BOSS_HP100, iSet);
				if(null != info)
				{
					m_arrAchievenment.Add(info);
					m_arrPopUp.Add(POPUP_CATEGORY.ACHIEVEMENT_REWARD);
				}
			}
			else
			{
				ACHIEVEMENTINFO info = AchievementManager.instance.ReportBoss(ACHIEVEMENT_BOSS.BOSS_NONITEM, iSet);
				if(null != info)
				{
					m_arrAchievenment.Add(info);
					m_arrPopUp.Add(POPUP_CATEGORY.ACHIEVEMENT_REWARD);
				}
			}
		}
		
		if(0.1f >= GameSet.instance.m_fBossHpRate)
		{
			ACHIEVEMENTINFO info = AchievementManager.instance.ReportBoss(ACHIEVEMENT_BOSS.BOSS_HP10, iSet);
			if(null != info)
			{
				m_arrAchievenment.Add(info);
				m_arrPopUp.Add(POPUP_CATEGORY.ACHIEVEMENT_REWARD);
			}
		}
	}
	
	/// <summary>
	/// Test-mode supply preview: takes rank-first supplies for the current set with a value of 3 or
	/// 4, and gun-level-first supplies for the set with a value of at most 10.
	/// </summary>
	private void TestSupply()
	{
		AddPopUp(POPUP_CATEGORY.SUPPLY);
		ArrayList arrSupply = GameManager.instance.GetArrSupply();
		for(int i=0 ; i<arrSupply.Count ; ++i)
		{
			SupplyData data = (SupplyData)arrSupply[i];
			if(eSUPPLY.SUPPLY_RANK_FIRST == data.m_eType && GameManager.instance.Set == data.m_iValue1)
			{
				if(3 == data.m_iValue2)
				{
					m_arrSupply.Add(data);
					continue;
				}
				else if(4 == data.m_iValue2)
				{
					m_arrSupply.Add(data);
					continue;
				}
			}
			
			if(eSUPPLY.SUPPLY_GUNLEVEL_FIRST == data.m_eType && GameManager.instance.Set == data.m_iValue1 && 10 >= data.m_iValue2)
			{
				m_arrSupply.Add(data);
			}
		}
	}
	
	/// <summary>
	/// Awards supplies not yet received: rank-first when its value equals the grade,
	/// gun-level-first when the gun level is at or above its value. Each one is marked Success so
	/// it is not given twice, and only one SUPPLY entry is queued however many match.
	/// </summary>
	private void SetSupply(int iRank, int iGunLevel)
	{
		ArrayList arrSupply = GameManager.instance.GetArrSupply();
		for(int i=0 ; i<arrSupply.Count ; ++i)
		{
			SupplyData data = (SupplyData)arrSupply[i];
			if(data.Success) continue;
			
			if(eSUPPLY.SUPPLY_RANK_FIRST == data.m_eType && GameManager.instance.Set == data.m_iValue1 && iRank == data.m_iValue2)
			{
				AddPopUp(POPUP_CATEGORY.SUPPLY);
				m_arrSupply.Add(data);
				data.Success = true;
			}
			else if(eSUPPLY.SUPPLY_GUNLEVEL_FIRST == data.m_eType && GameManager.instance.Set == data.m_iValue1 && iGunLevel >= data.m_iValue2)
			{
				AddPopUp(POPUP_CATEGORY.SUPPLY);
				m_arrSupply.Add(data);
				data.Success = true;
			}
		}
	}
	
	private void ShowChartBoost()
	{
	}
}
