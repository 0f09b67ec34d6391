/*
 * Creates popup prefabs from Resources by category and queues small achievement notices.
 * CreatePopUp instantiates the prefab, calls GameSetting's DestoryAd, sends Pause to the
 * controlling object and passes that object to the popup through SetControl. AddPopUp does the
 * same without the ad and pause steps, for a popup opened over another one. AddAchievement only
 * queues an entry; Update then shows queued entries one at a time through AddPopUp, each after
 * more than two seconds of accumulated frame time. All hand-offs go through SendMessage by method
 * name, so receivers need methods with exactly those names.
 */
using UnityEngine;
using System.Collections;

//작은 업적관리 구조체
public class SMALL_ACHIEVEMENT
{
	/// <summary>
	/// The achievement whose name is shown, and the object passed to the notice popup as its
	/// controller.
	/// </summary>
	public ACHIEVEMENTINFO		aInfo;
	public GameObject			oControl;
}


public class PopUpManager : MonoBehaviour 
{		
	#region Gloval
	/// <summary>
	/// Method names used with SendMessage; the receiving objects must define methods with these
	/// exact names.
	/// </summary>
	public const string F_RESUME 		= ("Resume");
	public const string F_PAUSE 		= ("Pause");
	public const string F_SETCONTROL 	= ("SetControl");
	
	//작은 업적 출력 시간
	public const float	ACHIEVEMENT_TIME= 2.00f;
	/// <summary>
	/// Time accumulated toward the next notice. It grows only while the queue is non-empty and
	/// resets to zero on each show, so the first entry appears just over 2 seconds after it is
	/// queued, and later ones follow about 2 seconds apart.
	/// </summary>
	public float 		m_fTime;

	//작은 업적 팝업
	ArrayList			m_arrAchievement= new ArrayList();
	
	#endregion
	
	#region Value



	#endregion
	
	#region Instance
	private static PopUpManager s_Instance = null;
	public static PopUpManager instance
	{
		get
		{
			// Falls back to FindObjectOfType, then creates a new GameObject each time no instance
			// can be found.
			if (null == s_Instance)
				s_Instance = FindObjectOfType(typeof(PopUpManager)) as PopUpManager;
				
			if (null == s_Instance)
			{
				GameObject obj = new GameObject("PopUpManager");
				s_Instance = obj.AddComponent(typeof(PopUpManager)) as PopUpManager;
				Debug.Log("Could not locate an PopUpManager object. \n PopUpManager was Generated Automaticly.");
			}
		
			return s_Instance;
		}
	}
	
	

	#endregion
	
	#region MonoBehaviour
	void Awake()
	{
		// Resets the timer and empties the queue, so a newly woken manager starts with no pending
		// notices.
		m_fTime = 0.00f;
		m_arrAchievement.Clear();
	}
	
	void Start () 
	{
	}

	#endregion
	
	#region InterFace
	
	public GameObject CreatePopUp(POPUP_CATEGORY ePopUp, GameObject objControl, string strMessage = "" )
	{
		// The popup is created before Pause is sent, so objControl must be non-null. The popup
		// receives its controller last, through SetControl.
		GameObject oPopUp = InCreatePopUp(ePopUp, objControl);
		GameSetting.instance.DestoryAd();
		objControl.SendMessage(F_PAUSE);
		oPopUp.SendMessage(F_SETCONTROL, objControl);

		return oPopUp;
	}

	//팝업이 연달아 나올때 사용 ex)팝업-> 팝업(추가)
	public GameObject AddPopUp(POPUP_CATEGORY ePopUp, GameObject objControl )
	{
		// Unlike CreatePopUp, this does not remove the ad or send Pause, so the controller's state
		// is left as it is.
		GameObject oPopUp = InCreatePopUp(ePopUp, objControl);
		oPopUp.SendMessage(F_SETCONTROL, objControl);

		return oPopUp;
	}

	//업적 추가(화면상단에 출력됨)
	public void AddAchievement( ACHIEVEMENTINFO aInfo, GameObject objControl )
	{
		// Only queues the notice. Update creates it later, so several calls in one frame appear in
		// call order, about two seconds apart.
		SMALL_ACHIEVEMENT sSmallAchi = new SMALL_ACHIEVEMENT();
		
		sSmallAchi.aInfo		= aInfo;
		sSmallAchi.oControl		= objControl;
		
		m_arrAchievement.Add(sSmallAchi);
	}

	#endregion
	
	#region Local Method
	
	GameObject InCreatePopUp(POPUP_CATEGORY ePopUp, GameObject objControl )
	{
		// A category with no matching case keeps this empty path.
		string strFileName = string.Empty;
		
		switch(ePopUp)
		{

		case POPUP_CATEGORY.OPTION:
			strFileName = "Common/PopUp/Common/Option";
			break;
			
		case POPUP_CATEGORY.MYINFO:
			strFileName = "Common/PopUp/Select/Profile";
			break;
		case POPUP_CATEGORY.GUNINFO:
			strFileName = "Common/PopUp/Select/WeaponINfo";
			break;
		case POPUP_CATEGORY.ACHIEVEMENT:
			strFileName = "Common/PopUp/Select/Achievement";
			break;
			
		case POPUP_CATEGORY.WEAPONSELECT:
			strFileName = "Common/PopUp/Select/WeaponPopUp";
			break;
			
		case POPUP_CATEGORY.WEAPONCOLOR:
			strFileName = "Common/PopUp/Select/WeaponColor";
			break;

		case POPUP_CATEGORY.MEDAL:
			strFileName = "Common/PopUp/Result/MedalPopUp";
			break;
			
		case POPUP_CATEGORY.GUNLEVELUP:
			strFileName = "Common/PopUp/Result/GunUpgrade";
			break;
			
		case POPUP_CATEGORY.LEVELUP:
			strFileName = "Common/Popup/Result/GradeUpgrade";
			break;
			
			#region Store
		case POPUP_CATEGORY.BULLETTIME:
			strFileName = "Common/Popup/Store/BulletTime";
			break;
		case POPUP_CATEGORY.GP:
			strFileName = "Common/Popup/Store/Gp";
			break;
		case POPUP_CATEGORY.GRENADE:
			strFileName = "Common/Popup/Store/Grenade";
			break;
		case POPUP_CATEGORY.SHOTGUN:
			strFileName = "Common/Popup/Store/Shotgun";
			break;
		case POPUP_CATEGORY.STAMINA:
			strFileName = "Common/Popup/Store/Stamina";
			break;
            #endregion

		case POPUP_CATEGORY.GAMEPAUSE:
			strFileName = "Common/Popup/Game/PauseMenu";
			break;

		case POPUP_CATEGORY.DAILYQUEST:
			strFileName = "Common/PopUp/Select/DailyMission";
			break;
		case POPUP_CATEGORY.DAILYQUESTRESULT:
			// Opens the daily mission popup first through CreatePopUp, which also removes the ad
			// and pauses the controller; the result popup is then created on top of it. Because
			// objControl is a local parameter, the caller still sends SetControl with its own
			// original controller.
			objControl = CreatePopUp(POPUP_CATEGORY.DAILYQUEST, objControl);
			strFileName = "Common/PopUp/Select/DailyMissionPopUp";
			break;
		case POPUP_CATEGORY.DAILYBUFF:
			strFileName = "Common/PopUp/HellGate/DailyBuffPopUp";
			break;
		case POPUP_CATEGORY.ADDACHIEVEMENT:
			strFileName = "Common/PopUp/Common/SmallObjective";
			break;

		case POPUP_CATEGORY.MESSAGE:
			strFileName = "Common/PopUp/UI_MessageBox";
			break;
			
		case POPUP_CATEGORY.RATE:
			strFileName = "Common/Popup/Common/RateBox";
			break;

		case POPUP_CATEGORY.SUPPLY:
			strFileName = "Common/Popup/Result/Supplies";
			break;

		case POPUP_CATEGORY.GAMETIP:
			strFileName = "Common/Popup/Result/GameTip";
			break;

		case POPUP_CATEGORY.UPDATENEWS:
			strFileName = "Common/PopUp/Select/UI_updatenews";
			break;
            
		case POPUP_CATEGORY.APP_AD:       //배너광고
			strFileName = "Common/PopUp/UI_AppAD";
			break;

		case POPUP_CATEGORY.ZOOZOOBUBBLE_EVENT:
			strFileName = "Common/PopUp/ZooZooBubbleEvent";
			break;


		// HellGate

		// 접속지옥
		case POPUP_CATEGORY.HELLGATE:
			strFileName = "Common/Popup/Select/HellGate";
			break;

		// 서바이벌 모드 랭킹
		case POPUP_CATEGORY.RANK_SURVIVAL:
			strFileName = "Common/Popup/Select/Rank_Survival";
			break;

		case POPUP_CATEGORY.HELLGATEUPGRADE:
			strFileName = "Common/Popup/HellGate/Berserk";
			break;



		// 인겜End팝업
		case POPUP_CATEGORY.INGAME_END:
			strFileName = "Common/Popup/Game/EndPopUp";
			break;
		// 미션보기팝업
		case POPUP_CATEGORY.INGAME_VIEWMISSION:
			strFileName = "Common/Popup/Game/ViewMissionPopUp";
			break;
            
		// 감도팝업
		case POPUP_CATEGORY.INGAME_SENSITIVITY:
			strFileName = "Common/Popup/Game/ControlSensitivity";
			break;
		// 튜토리얼팝업
		case POPUP_CATEGORY.INGAME_TUTORIAL:
			strFileName = "Common/Popup/Game/Tutorial";
			break;
		// 얼럿팝업
		case POPUP_CATEGORY.INGAME_ALERT:
			strFileName = "Common/Popup/Game/Alert";
			break;
		// 실패팝업
		case POPUP_CATEGORY.INGAME_FAIL:
			strFileName = "Common/Popup/Game/FailPopUp";
			break;
		// 접속지옥 보상팝업
		case POPUP_CATEGORY.HELLGATEREWARD:
			strFileName = "Common/Popup/Result/HellGateReward";
			break;
		// 업적도전 보상
		case POPUP_CATEGORY.HELLGATETROPHY:
			strFileName = "Common/Popup/Result/TrophyPopUp";
			break;
		// 엽적 보상팝업
		case POPUP_CATEGORY.ACHIEVEMENT_REWARD:
			strFileName = "Common/Popup/Result/AchievementReward";
			break;

		case POPUP_CATEGORY.TEST:
			strFileName = "Common/Popup/Common/Test";
			break;

		case POPUP_CATEGORY.POPUP_ACTSELECT:
			strFileName = "Common/PopUp/UI_ActSelect";
			break;
		case POPUP_CATEGORY.POPUP_PROFILE_MEDAL:
			strFileName = "Common/PopUp/UI_ActMedal";
			break;
		case POPUP_CATEGORY.POPUP_MYINFO:
			strFileName = "Common/PopUp/Common/MyInfo";
			break;
		case POPUP_CATEGORY.POPUP_MEDALLIST:
			strFileName = "Common/PopUp/TrophyListPopUp";
			break;
		case POPUP_CATEGORY.POPUP_STAGECLEARGUIDE:
			strFileName = "Common/Popup/Result/StageClearGuide";
			break;
		case POPUP_CATEGORY.POPUP_INDICATE_STAMINA:
			strFileName = "Common/Popup/UI_StaminaInfo";
			break;
		case POPUP_CATEGORY.POPUP_INDICATE_STARTBONUS:
			strFileName = "Common/Popup/StartBonus";
			break;
		case POPUP_CATEGORY.POPUP_MEDALSUPPLY:
			strFileName = "Common/Popup/Result/MedalSupplyPopUp";
			break;
		case POPUP_CATEGORY.GUN_CHECKLIST:
			strFileName = "Common/Popup/HellGate/Gun_CheckList_UI";
			break;
		case POPUP_CATEGORY.POPUP_BATZOMBIEGUIDE:
			strFileName = "Common/PopUp/Game/BatZombieGuide";
			break;
		case POPUP_CATEGORY.POPUP_BOSSGUIDE:
			strFileName = "Common/PopUp/Game/BossGuide";
			break;
		case POPUP_CATEGORY.POPUP_BUMBZOMBIEGUIDE:
			strFileName = "Common/PopUp/Game/BumbZombieGuide";
			break;
		case POPUP_CATEGORY.POPUP_DOGZOMBIEGUIDE:
			strFileName = "Common/PopUp/Game/DogZombieGuide";
			break;
		case POPUP_CATEGORY.POPUP_SHIELDZOMBIEGUIDE:
			strFileName = "Common/PopUp/Game/ShieldZombieGuide";
			break;
		case POPUP_CATEGORY.POPUP_SPEEDCHANGEZOMBIEGUIDE:
			strFileName = "Common/PopUp/Game/SpeedchangeZombieGuide";
			break;
		case POPUP_CATEGORY.POPUP_THROWZOMBIEGUIDE:
			strFileName = "Common/PopUp/Game/ThrowZombieGuide";
			break;
		case POPUP_CATEGORY.POPUP_JUMPZOMBIEGUIDE:
			strFileName = "Common/PopUp/Game/JumpZombieGuide";
			break;
		case POPUP_CATEGORY.POPUP_SIDEMOVEZOMBIEGUIDE:
			strFileName = "Common/PopUp/Game/MoveChangeZombieGuide";
			break;
		case POPUP_CATEGORY.POPUP_ONEJUMPZOMBIEGUIDE:
			strFileName = "Common/PopUp/Game/OneJumpZombieGuide";
			break;
		case POPUP_CATEGORY.GUN_UNLOCK:
			strFileName = "Common/Popup/Result/Gun_Unlock";
			break;


		}
		
		// Resources.Load returns the prefab asset and Instantiate returns a scene copy of it; the
		// cast assumes the asset is a GameObject.
		return (GameObject)Instantiate(Resources.Load(strFileName));
	}
	#endregion
	
	#region Unity event function
	
	// Update is called once per frame
	void Update () 
	{
		// Only the head of the queue is shown per interval. Example: three entries queued at once
		// appear at about 2, 4 and 6 seconds, each a frame past the threshold.
		if(0 < m_arrAchievement.Count)
		{
			m_fTime += Time.deltaTime;
			if(ACHIEVEMENT_TIME < m_fTime)
			{
				m_fTime = 0.00f;
				
				SMALL_ACHIEVEMENT sSmallAchi = (SMALL_ACHIEVEMENT)m_arrAchievement[0];
				// Shown through AddPopUp, so a notice does not pause its stored controller. The
				// text is Language.Get applied to the achievement's m_strName.
				GameObject objPopUp = PopUpManager.instance.AddPopUp(POPUP_CATEGORY.ADDACHIEVEMENT, sSmallAchi.oControl);
				objPopUp.SendMessage("NotificationAchievement", Language.Get(sSmallAchi.aInfo.m_strName));
				
				// The entry is removed only after its popup is made, so an exception above leaves
				// it at the head, and it is tried again one interval later.
				m_arrAchievement.RemoveAt(0);
			}
		}
		
	}
	
	#endregion
	
	#region External function	
	#endregion
}
