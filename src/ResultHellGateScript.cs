/*
 * Runs the Hell Gate result screen. On Start it caches child objects and subscribes to ranking and
 * social events. If the previous scene was the store, it only redraws the stored experience and
 * trophy. Otherwise it scores the finished run, updates gun kills, trophy counts and experience,
 * and queues popups. Popups sit in m_arrPopUp and are shown one at a time by SetPopUp; when the
 * queue is empty the screen itself is revealed. Update handles Escape, the experience gauge
 * animation, dragging the ranking list on the left half of the screen, and button taps found by
 * raycast.
 */
using UnityEngine;
using System.Collections;

public class ResultHellGateScript : MonoBehaviour {
	
	/// <summary>
	/// Rows in the ranking list sit at multiples of minus this value, and scroll targets are whole
	/// multiples of it, so it also converts a list position into a row index in Update.
	/// </summary>
	private const float	HEIGHT 				= 20.0f;			// 한칸 높이
	/// <summary>
	/// A berserk level at or above this counts as maxed in SetBerSerkBadgeCount. The same value is
	/// returned there when an upgrade is affordable, and it matches the five entries of each
	/// UPGRADE_*_MONEY table.
	/// </summary>
	private const int	MAX_BERSERK_LEVELCOUNT	= 5;				// 등급 최대치 
	private const int	START_RANKPOS			= 4;				// 등급이 끝나고 랭크 시작지점(위치포함)인 4드번째가 첫 시작자리 
	/// <summary>
	/// With START_RANKPOS this sets the scroll limits: Update clamps the target row between
	/// START_RANKPOS and m_iMaxCount + START_RANKPOS + VIEW_RANK, and SetRankObject uses the same
	/// offsets to centre the player's row.
	/// </summary>
	private const int	VIEW_RANK				= 7;				// 첫 화면에 보여질 랭크 갯수 

	private GameObject m_oMyScore;									// 내 점수

	public GameObject	RANK;										// 랭크 오브젝트

	private GameObject	m_objBackLeft;								// 랭킹쪽 배경
	private GameObject	m_objBackRight;								// 경험치 쪽 배경
	
	private GameObject	m_objBarUp;									// 상단바
	private GameObject	m_objBarLow;								// 하단바

	private GameObject	m_objBar;									// 경험치 바
	private GameObject  m_objLvGauge;
	
	private GameObject	m_objScore;									// 상점에서 표시할거
	private GameObject	m_objInfo;									// 점수에서 표시할거 ( x 표시물)

	// Share
	private GameObject	m_objFaceBook;
	private GameObject	m_objTwitter;

	// Twitter Feed Bonus
	public GameObject	m_objFeedBonus;

	// Gp 대량 수급 기능 
	private GameObject	m_objGpDissemination;
	private GameObject	m_objGpDisseminationGauge;
	
	private GameObject	m_objBadge;									// 레벨업 Badge

	private GameObject	m_objLoad;									// 랭킹로딩
	
	public AudioClip	m_sndSelect;								// 선택사운드
	public AudioClip	m_sndResult;								// 결과 사운드
	public AudioClip	m_sndSns;									// SNS 알림음

	/// <summary>
	/// Set by StartGaugeAnimation and cleared by UpdateGauge once the fill reaches its target;
	/// while false, UpdateGauge leaves the bar untouched.
	/// </summary>
	private bool		m_bStartGauge;								// 만땅되게 하는거 

	/// <summary>
	/// Current fill fraction during the animation; UpdateGauge multiplies it by m_fRefGauge to get
	/// the bar's x scale.
	/// </summary>
	private float		m_fGaugeAni	= 0.0f;							// 게이지 가질 변수 
	/// <summary>
	/// Bar width captured by SetBarGauge from the gauge's x scale at the moment it runs.
	/// </summary>
	private float		m_fRefGauge	= 0.0f;							// 기본 게이지 
	/// <summary>
	/// Seconds the gauge takes to climb from 0 to its target; UpdateGauge adds target divided by
	/// this time each second.
	/// </summary>
	public float		m_fGaugeTime = 0.5f;						// 만땅시간 

	private bool		m_bGradeEffect;								// 등급이펙트
	
	private int			m_iScore;									// 점수
	private int			m_iPreExp;									// 이전경험치 
	private int			m_iAfterExp;								// 이후경험치 

	private int			m_iTrophy;									// 트로피 

	/// <summary>
	/// Filled by SetRankObject from the row whose rank type is 3 and used in the Btn_ShowOff
	/// message; it stays 0 if no such row arrives.
	/// </summary>
	private int			m_iFeedRank;								// 피드할 때 사용할 랭크
	private int			m_iFeedScore;								// 피드할 때 사용할 점수 

	// 버서커 업그레이드 금액 
	private int[]	UPGRADE_ONE_MONEY = { 500,	1000,	2000,	4000,	8000  };
	private int[]	UPGRADE_TWO_MONEY = { 1000,	2000,	4000,	8000,	16000 };
	private int[]	UPGRADE_THREE_MONEY = { 2000, 4000, 8000, 16000, 32000 };

	//	GP 대량수급 금액
	private int[]	m_iGpDissemination = { 500, 1000, 1500, 2000, 2500 };

	/// <summary>
	/// Text for SurvivalDailyBuff values 1 to 5, indexed by the value minus one in SetTitle.
	/// </summary>
	private string[]	m_arrDailyBuff = { "2", "4", "6", "8", "10" };

	// 일시 보스 킬 List
	private System.Collections.ArrayList m_arrPopUp = new System.Collections.ArrayList();

	/// <summary>
	/// Daily kill thresholds crossed this run, consumed from the front each time SetPopUp shows a
	/// DAILYQUESTRESULT popup.
	/// </summary>
	private System.Collections.ArrayList m_arrDailyQuest = new System.Collections.ArrayList();

	/// <summary>
	/// Consumed from the front whenever an ACHIEVEMENT_REWARD popup is shown.
	/// </summary>
	private System.Collections.ArrayList m_arrAchievenment = new System.Collections.ArrayList();			// 업적 list

	/// <summary>
	/// Copied from ResultGameData in Start before StartAllCheck, which reads them through
	/// SetItemKill.
	/// </summary>
	private bool		m_bBlitKill;
	private bool		m_bGranadeKill;

	// 등급 색상 변경할 변수 
	private Color		COLOR_RANK = new Color(  33.0f / 256.0f, 239.0f / 256.0f, 237.0f /256.0f );	

	/// <summary>
	/// Target local position of the ranking list. AutoScroll eases toward it; SetRankObject and
	/// touch dragging change only its y.
	/// </summary>
	private Vector3		m_vTatget = new Vector3( 136.0f, 80.0f, 1.89f );
	private Vector3		m_vFirst  = new Vector3( 423.0f, 60.0f, -2.0f );			// 스크롤 최상단 

	/// <summary>
	/// Number of rows built by SetRankObject; it sets the lower scroll limit in Update.
	/// </summary>
	private int			m_iMaxCount;																// 랭킹수 

	private GameObject	m_oControlRank;

	/// <summary>
	/// The five gauge children GpGuage1 to GpGuage5, cached by SetObject; exactly one is active at
	/// a time.
	/// </summary>
	private GameObject[] m_objRefGpDisseminationGauge = new GameObject[5];

	/// <summary>
	/// Refreshed every second by the ViewTime coroutine from NetworkManager.ViewTime.
	/// </summary>
	private TextMesh		m_tDay;
	private TextMesh		m_tHour;

	private int				m_iCurrentLevel;													// 현재레벨 

	// Test 코드 
	public bool		bTestDaily = false;
	public bool		bTestLevel = false;
	public bool		bTestHellReward = false;
	public bool		bTestTrophy = false;
	public bool		bTestGunUpgrade = false;
	public bool		bTestHellgateModeGuide = false;

	/// <summary>
	/// Restores normal time scale, which the WaitForSeconds loop in ViewTime and the
	/// deltaTime-driven gauge rely on. It also keeps the gauge still until StartGaugeAnimation
	/// runs.
	/// </summary>
	private void Init() {
		Time.timeScale	= 1.0f;

		m_bStartGauge	= false;
	}

	/// <summary>
	/// Turns Update back on and shows the next queued popup; with an empty queue SetPopUp reveals
	/// the screen instead.
	/// </summary>
	private void Resume() {

		enabled = true;

		SetPopUp();
	}

	/// <summary>
	/// Disabling the component stops Update, so taps, scrolling and the gauge animation pause.
	/// </summary>
	private void Pause() {

		enabled = false;
	}

	/// <summary>
	/// Computes the experience after the run from m_iPreExp plus m_iScore, queues LEVELUP when the
	/// level cap is passed, updates the level view and bar, and stores the result in UserExp. It
	/// must run after SetScore, which sets m_iScore.
	/// </summary>
	private void SetTitleRank() {
		// 이전 경험치를 가져옵니다.
		m_iPreExp = GameManager.instance.UserExp;

		Level level = GameManager.instance.GetLevel( m_iPreExp );

		// At the last level, experience only grows while it is still below that level's cap. Once
		// the score would push it past the cap, it stops at the cap and a level-up popup is queued.
		if( GameManager.instance.IsLastLevel( level ) ){
			m_iAfterExp = m_iPreExp;						// 이전 경험치와 이후 경험치를 동일하게 유지 

			if( level.iScore > m_iPreExp ){					// Max경험치까지 채우지 못했다면 	
				m_iAfterExp = m_iScore + m_iPreExp;			// 이후 경험치로 변경 

				if( m_iAfterExp > level.iScore ){			// 채울 수 없다면 
					m_iAfterExp = level.iScore;
					AddPopUp( POPUP_CATEGORY.LEVELUP );		// 레벨업 추가 
				}
			}
		}
		else {
			// 점수를 더해 이후 경험치로 변경 
			m_iAfterExp = m_iScore + m_iPreExp;
			// Example for a level that is not the last: previous 900, score 300, cap 1000 gives
			// 1200 > 1000, so LEVELUP is queued and 1200 is stored unclamped. At the last level
			// the same numbers are clamped to 1000; if the previous value already equals the cap,
			// nothing changes and no popup is added.
			if( m_iAfterExp > level.iScore ){				// 레벨업을 했을 때 레벨업 문구 추가 
				AddPopUp( POPUP_CATEGORY.LEVELUP );
			}	
		}

		SetLevelView( m_iAfterExp );							// 경험치에 맞게  레벨 단계 세팅 
		// Receives the truncated animation value, which is 0 right after Init, and records the bar
		// width in m_fRefGauge for UpdateGauge.
		SetBarGauge( (int)m_fGaugeAni );						// 경험치 게이지 최신으로 

		// The store-return branch of Start reads this value back to redraw the same level and bar.
		GameManager.instance.UserExp	= m_iAfterExp;			// 최신 경험치 변경  

	}

	// NOTE : Enable이 될 때 전면광고를 제거합니다 
	private void OnEnable(){

		GameSetting.instance.DestoryAd();
	}

	// NOTE : Disable되기 직전에 이름을 HellGateResult로 변경합니다 이렇게 하지않으면 drawList에서 ChallboostAnalytics 이름으로 받아들여져 오류가 발생 
	private void OnDisable(){
		GameSetting.instance.S_PRESCENE = "ResultHellGate";
	}



	/// <summary>
	/// Removes the four handlers that Start adds to these static events; otherwise the events would
	/// keep calling into a destroyed component.
	/// </summary>
	private void OnDestroy() {
		NetworkManager.SelectHellGateScoreRank			-= ViewServerRank;
		FacebookManager.facebookComposerCompletedEvent	-= RequestSucceededFacebook;
		FacebookManager.dialogCompletedWithUrlEvent		-= RequestDialogSucceededFacebook;
		TwitterManager.requestDidFinishEvent			-= RequestSucceededTwitter;
	}

	/// <summary>
	/// Called directly in test mode to act as if the Facebook share had finished.
	/// </summary>
	private void CompleteFaceBookFeed() {
		SuccccesFacebook();
	}

	private void CompleteTwitterFeed() {
		SuccesTwitter();
	}

	/// <summary>
	/// Adapters for the Facebook and Twitter event signatures; the response argument is ignored.
	/// </summary>
	private void RequestSucceededFacebook( bool response ) {
		SuccccesFacebook();
	}

	private void RequestDialogSucceededFacebook( string response ) {
		SuccccesFacebook();
	}

	private void RequestSucceededTwitter( object response ) {
		SuccesTwitter();
	}

	/// <summary>
	/// Both Facebook completion events end here, so each event raised adds one to FacebookFeedCount
	/// and plays the SNS sound.
	/// </summary>
	private void SuccccesFacebook() {
		// 소리를 냄 
		audio.clip	= m_sndSns;
		audio.Play();

		GameManager.instance.FacebookFeedCount++;
	}

	/// <summary>
	/// While HasTwitterDayBonus is false, a bonus object is shown and destroyed after 2 seconds
	/// instead of the plain sound. Afterwards the feed is marked complete and the Twitter button is
	/// refreshed.
	/// </summary>
	private void SuccesTwitter() {
		if( !GameManager.instance.HasTwitterDayBonus ) {
			GameObject objFeed = ( GameObject )Instantiate( m_objFeedBonus );
			GameManager.instance.SetFeedBonus( objFeed, GameManager.instance.GetTwitterBonus() );
			Destroy( objFeed, 2.0f );
		}
		else {
			audio.clip	= m_sndSns;
			audio.Play();
		}

		GameManager.instance.CompleteTwitterFeed();
		GameManager.instance.SetTwitter( m_objTwitter, false );
	}

	/// <summary>
	/// ArrayList.Contains compares the boxed enum values with Equals, so a category that is already
	/// queued is not added again.
	/// </summary>
	private void AddPopUp( POPUP_CATEGORY ePopUp ){
		if( !m_arrPopUp.Contains( ePopUp ) ){
			m_arrPopUp.Add( ePopUp );
		}
	}

	/// <summary>
	/// Shows the head of the queue and hands it any payload it needs. When the queue is empty, it
	/// instead refreshes Gp, enables and shows the screen, plays the result sound and refreshes the
	/// share buttons.
	/// </summary>
	private void SetPopUp() {
		if( 0 < m_arrPopUp.Count ) {
			POPUP_CATEGORY ePopUp	= ( POPUP_CATEGORY )m_arrPopUp[0];
			m_arrPopUp.RemoveAt(0);

			GameObject objPopUp		= PopUpManager.instance.CreatePopUp( ePopUp, gameObject, string.Empty );

			// TrophyPopUp 을 생성 했다면 내 Trophy를 보낸다 
			if( ePopUp == POPUP_CATEGORY.HELLGATETROPHY ) {
				objPopUp.SendMessage( "SetTrophy", m_iTrophy );
			}

			// The count check lets a DAILYQUESTRESULT added by TestPopUp, which carries no kill
			// value, open without SetKill.
			if( POPUP_CATEGORY.DAILYQUESTRESULT == ePopUp
				&& 0 < m_arrDailyQuest.Count ) {

					int iKill	= ( int )m_arrDailyQuest[0];
					m_arrDailyQuest.RemoveAt(0);

					objPopUp.SendMessage( "SetKill", iKill );
			}
			// Same pairing for achievements: a popup with no queued info opens without
			// SetAchievement.
			if( POPUP_CATEGORY.ACHIEVEMENT_REWARD == ePopUp 
				&& 0 < m_arrAchievenment.Count ) {

					ACHIEVEMENTINFO info = ( ACHIEVEMENTINFO )m_arrAchievenment[0];
					m_arrAchievenment.RemoveAt( 0 );

					objPopUp.SendMessage( "SetAchievement", info );
			}

			// Uses the same mode and CanIndicate checks as SetTrophy to pick the guide text and
			// records the indicator at once. If no branch matches, for example a MESSAGE forced in
			// test mode, the popup gets no SetMessage call.
			if( POPUP_CATEGORY.MESSAGE == ePopUp ) {
				HELLGATEMODE eMode = GameSetting.instance.CanTrophyHellGateMode();

				if( eMode == HELLGATEMODE.NIGHTMARE
					&& GameSetting.instance.CanIndicate("INDICATE_THROPY_10K") ) {

						GameSetting.instance.SetIndicate( "INDICATE_THROPY_10K", true );
					objPopUp.GetComponent<PopUpScript>().SetMessage(	PopUpScript.eMessagePopUp.TrophyGuide,
						Language.Get("Survival_open_nightmare_popup2"),
						"Survival_open_tip1",
						"Survival_open_tip2",
						"Survival_open_nightmare_popup1",
						"halloween_actunlock_title",
						string.Empty );

				}

				if( eMode == HELLGATEMODE.HELL
					&& GameSetting.instance.CanIndicate("INDICATE_THROPY_30K") ) {

						GameSetting.instance.SetIndicate( "INDICATE_THROPY_30K", true );
					objPopUp.GetComponent<PopUpScript>().SetMessage(	PopUpScript.eMessagePopUp.TrophyGuide,
						Language.Get("Survival_open_hell_popup2"),
						"Survival_open_tip1",
						"Survival_open_tip2",
						"Survival_open_hell_popup1",
						"halloween_actunlock_title",
						string.Empty );
				}

				if( eMode == HELLGATEMODE.INFERNO 
					&& GameSetting.instance.CanIndicate("INDICATE_THROPY_50K") ) {

						GameSetting.instance.SetIndicate( "INDICATE_THROPY_50K", true );
					// The inferno guide passes empty tip keys, unlike the other two modes.
					objPopUp.GetComponent<PopUpScript>().SetMessage(	PopUpScript.eMessagePopUp.TrophyGuide,
						Language.Get("Survival_open_inferno_popup2"),
						string.Empty,
						string.Empty,
						"Survival_open_inferno_popup1",
						"halloween_actunlock_title",
						string.Empty );
				}
			}
			
		}
		else {

			// Reached once every queued popup has been shown.
			ChangeGp();

			SetScript( true );

			// 결과 소리 재생 
			audio.clip	= m_sndResult;
			audio.Play();

			GameManager.instance.SetFaceBook( m_objFaceBook );
			GameManager.instance.SetTwitter( m_objTwitter, false );	

			AppAdManager.instance.Init();
			ShowChartBoost();
		}
	}

	/// <summary>
	/// Queues the mode guide. eMode holds a single value, so at most one branch adds, and nothing
	/// is added if a MESSAGE is already queued, such as one from TestPopUp.
	/// </summary>
	private void SetTrophy() {
		if( !m_arrPopUp.Contains( POPUP_CATEGORY.MESSAGE ) ) {
			HELLGATEMODE eMode = GameSetting.instance.CanTrophyHellGateMode();

			if( eMode == HELLGATEMODE.NIGHTMARE
				&& GameSetting.instance.CanIndicate("INDICATE_THROPY_10K") ) {

					m_arrPopUp.Add( POPUP_CATEGORY.MESSAGE );
			}

			if( eMode == HELLGATEMODE.HELL
				&& GameSetting.instance.CanIndicate("INDICATE_THROPY_30K") ) {

					m_arrPopUp.Add( POPUP_CATEGORY.MESSAGE );
			}

			if( eMode == HELLGATEMODE.INFERNO 
				&& GameSetting.instance.CanIndicate("INDICATE_THROPY_50K") ) {
					m_arrPopUp.Add( POPUP_CATEGORY.MESSAGE );
			}
		}
	}

	/// <summary>
	/// A daily threshold counts only when the kill total before this run was below it and today's
	/// total is at or above it. Each crossed threshold adds its value and a DAILYQUESTRESULT in the
	/// same order; the whole step is skipped if that category is already queued.
	/// </summary>
	private void SetDaily() {

		if( !m_arrPopUp.Contains( POPUP_CATEGORY.DAILYQUESTRESULT ) ){
			GameManager.instance.DailyQuestDayCheck();

			int iCompleteKill	= GameManager.instance.TodayTotalKill;
			int iBeforeKill		= GameManager.instance.BeforTodayTotalKill;

			int iComplete1		= ( int )DAILYKILLCHECK.KILL_BULLET;
			int iComplete2		= ( int )DAILYKILLCHECK.KILL_GRENADE;
			int iComplete3		= ( int )DAILYKILLCHECK.KILL_GP;

			if( iCompleteKill >= iComplete1 && iBeforeKill < iComplete1 ) {
				m_arrDailyQuest.Add( iComplete1 );
				m_arrPopUp.Add( POPUP_CATEGORY.DAILYQUESTRESULT );
			}
			if( iCompleteKill >= iComplete2 && iBeforeKill < iComplete2 ) {
				m_arrDailyQuest.Add( iComplete2 );
				m_arrPopUp.Add( POPUP_CATEGORY.DAILYQUESTRESULT );
			}
			if( iCompleteKill >= iComplete3 && iBeforeKill < iComplete3 ) {
				m_arrDailyQuest.Add( iComplete3 );
				m_arrPopUp.Add( POPUP_CATEGORY.DAILYQUESTRESULT );
			}
		}
	}

	/// <summary>
	/// Forces popups for checking in test mode. The hell reward case overwrites the run's kill
	/// count with 310 before queuing, and the trophy case sets m_iTrophy to 0 so the trophy popup
	/// has a valid index.
	/// </summary>
	private void TestPopUp() {
		if( GameManager.instance.Test() ){
			if( true == bTestDaily ){
				AddPopUp( POPUP_CATEGORY.DAILYQUESTRESULT );
			}
			if( true == bTestLevel ){
				AddPopUp( POPUP_CATEGORY.LEVELUP );
			}
			if( true == bTestHellReward ){
				ZombieManagerScript.ResultGameData.iCountZombieKill = 310;			// 보상을 넉넉하게 줌 

				AddPopUp( POPUP_CATEGORY.HELLGATEREWARD );
			}
			if( true == bTestGunUpgrade ){
				AddPopUp( POPUP_CATEGORY.GUNLEVELUP );
			}
			if( true == bTestTrophy ){
				m_iTrophy	= 0;
				AddPopUp( POPUP_CATEGORY.HELLGATETROPHY );
			}
			if( true == bTestHellgateModeGuide ){
				AddPopUp( POPUP_CATEGORY.MESSAGE );
			}
		}
	}

	// 상점에서 들어오면 트로피를 변경한다 
	private void ChangeTrophy() {
		m_iScore		= GameManager.instance.CurrentHellGateScore;
		m_iTrophy		= GameSetting.instance.GetScoreThropy( m_iScore );

		m_objBarUp.transform.FindChild( "Trophy" ).renderer.material.mainTexture	= ( Texture2D )Resources.Load("Textures/Trophy/Trophy_" + ( m_iTrophy + 1 ));
		if( -1 >= m_iTrophy ) {
			GameObject oGlow	= m_objBarUp.transform.FindChild( "TrophyGlow" ).gameObject;
			oGlow.active		= false;
			oGlow.transform.FindChild( "TrophyGlowA" ).active	= false;
			oGlow.transform.FindChild( "TrophyGlowB" ).active	= false;
		}
	}

	/// <summary>
	/// Fresh-run path: queues the reward popup when HellGateClearBonusGp returns a positive amount
	/// for this run's kills, then picks the trophy texture, and either counts the trophy and queues
	/// its popup or hides the glow.
	/// </summary>
	private void SetScore() {
	
		// 대량 수급에 대한 보상금
		// 대량 수급 체크 Gp 100당 한번
		if( 0 < GameManager.instance.HellGateClearBonusGp( ZombieManagerScript.ResultGameData.iCountZombieKill ) ) {
			AddPopUp( POPUP_CATEGORY.HELLGATEREWARD );
		}

		m_iScore		= GameManager.instance.CurrentHellGateScore;
		m_iTrophy		= GameSetting.instance.GetScoreThropy( m_iScore );

		// 해당 트로피를 보이게 함 
		m_objBarUp.transform.FindChild( "Trophy" ).renderer.material.mainTexture	= ( Texture2D )Resources.Load("Textures/Trophy/Trophy_" + ( m_iTrophy + 1));

		int[] arrTrophy		= GameSetting.instance.TrophyData;

		// 점수 중 트로피를 획득했다면 
		// 획득 점수가 기존 점수(-1)보다 크다면 획득
		if( -1 < m_iTrophy ) {
			// 트로피 획득회수 추가
			AddPopUp( POPUP_CATEGORY.HELLGATETROPHY );

			SetTrophyData();
		}
		else {
			GameObject oGlow	= m_objBarUp.transform.FindChild( "TrophyGlow" ).gameObject;
			oGlow.active		= false;
			oGlow.transform.FindChild( "TrophyGlowA" ).active	= false;
			oGlow.transform.FindChild( "TrophyGlowB" ).active	= false;
		}
	}

	/// <summary>
	/// Increments the count for the earned trophy and assigns the array back through the TrophyData
	/// setter. m_iTrophy must be 0 or more; SetScore calls this only in that case.
	/// </summary>
	private void SetTrophyData() {
		int[] arrTrophy	= GameSetting.instance.TrophyData;

		arrTrophy[m_iTrophy]++;

		GameSetting.instance.TrophyData	= arrTrophy;
	}

	// LateSetPopUp 애니메이션이 완전히 끝나고 실행되도록 이벤트를 건다.
	private void LateSetPopUp() {
		SetScript( true );

		animation.Play( "UI_resulthellgate_default" );
	}

	// Use this for initialization
	private void Start () {
		NetworkManager.SelectHellGateScoreRank			+= ViewServerRank;
		FacebookManager.facebookComposerCompletedEvent	+= RequestSucceededFacebook;
		FacebookManager.dialogCompletedWithUrlEvent		+= RequestDialogSucceededFacebook;

		TwitterManager.requestDidFinishEvent			+= RequestSucceededTwitter;

		Init();

		SetObject();
		
		SetTime();

		// The loop has no exit; it ends when the GameObject is deactivated or destroyed.
		StartCoroutine( ViewTime() );

		SetBerSerkBadge();

		GameManager.instance.SetFaceBook( m_objFaceBook );
		GameManager.instance.SetTwitter( m_objTwitter, false );	


		// OnDisable sets S_PRESCENE to "ResultHellGate", so "store" here means the player came
		// back from the store.
		if( "store" == GameSetting.instance.S_PRESCENE )  {

			animation.Play( "UI_resulthellgate_default" );

			// 이후에 서버에서 불러온 데이터로 갱신 
			m_iAfterExp				= GameManager.instance.UserExp;

			SetLevelView( m_iAfterExp );

			SetBarGauge( m_iAfterExp );
			ChangeTrophy();

			// Cached weekly data is drawn at once; otherwise a request is sent and the ranking is
			// built when SelectHellGateScoreRank fires.
			if( NetworkManager.instance.HasWeeklyData() ){
				ViewServerRank();
			}
			else {
				NetworkManager.instance.SelectWeeklyHellGateScoreRanking();
			}
		}
		else {
			SetScore();

			GameManager.instance.HellGatePlayCount++;
			GameManager.instance.HellGateTotalKill	+= ZombieManagerScript.ResultGameData.iCountZombieKill;

			// SetScore의 딜레이 문제
			m_bBlitKill		= ZombieManagerScript.ResultGameData.bBlitTimeKill;
			m_bGranadeKill	= ZombieManagerScript.ResultGameData.bGrenadeKill;


			// 나의 랭킹을 변경시킨다 
			NetworkManager.instance.UpdateHellGateScore( m_iScore );
			// 총의 킬을 추가시킨다 
			GunData	gunData		= GunManager.instance.GetGunData( string.Empty );
			gunData.LoadKill();
			int iKill			= gunData.TotalKill + ZombieManagerScript.ResultGameData.iCountZombieKill;

			// Example: if GetLevel gives 3 for the stored total and 4 for the total plus this
			// run's kills, GUNLEVELUP is queued; the new total is saved either way.
			int iNormlizeLevel	= gunData.GetLevel( gunData.TotalKill );
			int iPlusLevel		= gunData.GetLevel( iKill );

			// 1.Notice 
			// Gun의 레벨 정규화가 다른 숫자 일 때 SetTotalKill()은 무조건 레벨업할 때 호출시킨다 
			if( iNormlizeLevel < iPlusLevel ) {
				AddPopUp( POPUP_CATEGORY.GUNLEVELUP );
			}

			gunData.TotalKill	= iKill;
			gunData.SaveTotalKill();




			// 이전에 저장된 데이터로 표시 
			SetTitleRank();

			animation.Play( "UI_resulthellgate" );

			// Queues the remaining popups and shows the first one.
			StartAllCheck();
		}

		SetTitle();
	}

	private IEnumerator ViewTime() {
		while( true ) {
			SetTime();
			yield return new WaitForSeconds(1.0f);
		}
	}

	/// <summary>
	/// Shows only days and hours of the remaining time, each padded to two digits; minutes and
	/// seconds are dropped.
	/// </summary>
	private void SetTime() {
		System.TimeSpan	timeSpan	= NetworkManager.instance.ViewTime;
		m_tDay.text		= string.Format( "{0:00}", timeSpan.Days );
		m_tHour.text	= string.Format( "{0:00}", timeSpan.Hours );
	}

	// 1.레벨업, 2.데일리퀘스트, 3.무기킬, 4.팝업
	private void StartAllCheck() {
		TestPopUp();

		// 레벨업이 이미지 보다 우선 
		if( m_arrPopUp.Contains( POPUP_CATEGORY.LEVELUP ) ){
			m_bGradeEffect	= true;
		}

		SetTrophy();
		SetDaily();
		SetItemKill();

		SetPopUp();
	}

	/// <summary>
	/// The label comes from Language.Get on level.strLevel and the icon from Textures/Level/Level_
	/// plus the level id.
	/// </summary>
	private void SetLevelView( int iExp ) {
		Level level					= GameManager.instance.GetLevel( iExp );

		ExText text					= m_objBar.transform.FindChild( "Text_Lv" ).GetComponent<ExText>();
		text.SetText( Language.Get(level.strLevel) );

		// 등급 변경 
		GameObject	oGrade			= m_objBar.transform.FindChild( "UI_icon" ).gameObject;

		string strIcon				= ( "Textures/Level/Level_" + level.iId.ToString() );
		Texture2D texIcon			= ( Texture2D )Resources.Load( strIcon );

		oGrade.renderer.material.mainTexture	= texIcon;
	}

	/// <summary>
	/// Example: if the bar's x scale is 200 and LevelRate returns 0.25, the new x is 50.
	/// </summary>
	private void SetBarGauge( int iExp ) {
		m_fRefGauge	= m_objLvGauge.transform.localScale.x;

		Vector3 vGauge				= m_objLvGauge.transform.localScale;
		vGauge.x					= m_fRefGauge * GameManager.instance.LevelRate( iExp );

		m_objLvGauge.transform.localScale	= vGauge;
	}

	/// <summary>
	/// Looks up every cached object by child name, so a renamed child makes FindChild return null
	/// and the following access throws. It also builds the store Gp badge and the GP gauge.
	/// </summary>
	private void SetObject() {
		m_objBackLeft		= transform.FindChild( "back1" ).gameObject;
		m_objBackRight		= transform.FindChild( "back2" ).gameObject;

		m_objBarUp			= transform.FindChild( "Bar_Upper" ).gameObject;
		m_objBar			= m_objBackRight.transform.FindChild( "Level" ).gameObject;		// 경험치 Bar의 Root

		m_objScore			= m_objBarUp.transform.FindChild( "Score" ).gameObject;
		m_objLvGauge		= m_objBar.transform.FindChild( "UI_result_exp" ).gameObject;	// 레벨게이지

		m_objInfo			= m_objBackRight.transform.FindChild( "Info" ).gameObject;

		m_objBarLow			= transform.FindChild( "Bar_Lower" ).gameObject;

		m_objLoad			= transform.FindChild( "Load" ).gameObject;
		
		m_oControlRank		= m_objBackLeft.transform.FindChild( "ControlRank" ).gameObject;
		m_oMyScore			= m_objBackLeft.transform.FindChild( "BarRankServer" ).gameObject;

		GameManager.instance.SetView( m_oMyScore, false );

		GameObject oTime	= m_objBarLow.transform.FindChild( "Time" ).gameObject;

		m_tDay				= oTime.transform.FindChild( "Num_Day" ).GetComponent<TextMesh>();
		m_tHour				= oTime.transform.FindChild( "Num_Hour" ).GetComponent<TextMesh>();

		// Feed 중계 
		m_objFaceBook				= m_objBarUp.transform.FindChild( "Facebook" ).transform.FindChild( "Facebook" ).gameObject; 
		m_objTwitter				= m_objBarUp.transform.FindChild( "Twitter" ).transform.FindChild( "Twitter" ).gameObject; 

		// 배지는 무조건 한개 
		int iNum			= GameManager.instance.Gp / 1000;
		// Example: Gp 3500 gives 3; anything under 1000 gives 0 and shows no badge, and large
		// amounts stop at MAXVIEW_BADGE.
		if( 0 >= iNum ){
			iNum			= 0;
		}
		else if( GameSetting.MAXVIEW_BADGE < iNum ){
			iNum			= GameSetting.MAXVIEW_BADGE;
		}

		GameObject objStore		= m_objBarLow.transform.FindChild( "Store" ).gameObject;
		GameObject objPosition	= objStore.transform.FindChild( "BadgePosition" ).gameObject;
		if( 0 != iNum ){
			GameObject objBadge	= ( GameObject )Instantiate( Resources.Load( "Common/Badge000" ) );
			objBadge.transform.parent	= objPosition.transform;
			objBadge.transform.localPosition	= new Vector3( 0.0f, 0.0f, 0.0f);
			objBadge.transform.localScale		= new Vector3( 0.75f, 0.75f, 1.0f );
			TextMesh tNum		= objBadge.transform.FindChild( "Text_NumBadge" ).GetComponent<TextMesh>();
			tNum.text			= iNum.ToString();
		}

		// 1. Gp 대량 수급 오브젝트 설정 
		// 핸들만 붙여놓는다 실제 갱신은 다른 방법으로 함 
		m_objGpDissemination	= ( GameObject )Instantiate( Resources.Load( "Game/Gpdissemination" ) );
		m_objGpDissemination.transform.parent	= m_objBar.transform;
		m_objGpDissemination.transform.localPosition	= new Vector3( -125.0f, -58.0f, -1.0f );
		for( int i = 0; i < m_objRefGpDisseminationGauge.Length; ++i ) {
			m_objRefGpDisseminationGauge[i]	= m_objGpDissemination.transform.FindChild( "GpGuage" + ( i + 1 ) ).gameObject;
		}
		SetGpDissemnation();
	}

	/// <summary>
	/// Fills the score panel. NEW is hidden only when the current score is below the best, so an
	/// equal score keeps it visible.
	/// </summary>
	private void SetTitle() {
		string strHighScore		= GameSetting.instance.CommaCount( GameManager.instance.HellGateBestScore );
		string strCurrentScore	= GameSetting.instance.CommaCount( GameManager.instance.CurrentHellGateScore );

		m_objScore.transform.FindChild( "Text_HellGateHighScore" ).GetComponent<TextMesh>().text	= strHighScore;
		m_objScore.transform.FindChild( "Text_HellGateOver" ).GetComponent<TextMesh>().text	 		= strCurrentScore;

		// 기존 점수보다 작다면 NEW를 끕니다.
		if( GameManager.instance.CurrentHellGateScore < GameManager.instance.HellGateBestScore ) {
			m_objScore.transform.FindChild( "Text_HellGateNew" ).active	= false;
		}

		ChangeGp();

		m_objInfo.transform.FindChild( "Text_NumKill" ).GetComponent<TextMesh>().text	= GameSetting.instance.CommaCount( ZombieManagerScript.ResultGameData.iCountZombieKill );
		m_objInfo.transform.FindChild( "Text_NumPlayCount" ).GetComponent<TextMesh>().text		= GameSetting.instance.CommaCount( GameManager.instance.HellGatePlayCount );
		m_objInfo.transform.FindChild( "Text_NumBonusScore" ).GetComponent<TextMesh>().text		= GameSetting.instance.CommaCount( GameManager.instance.BerserkBonusScore );
		
		// SurvivalDailyBuff must be between 1 and 5 to index this five-entry array.
		m_objInfo.transform.FindChild( "Text_NumBuffRateCount" ).GetComponent<TextMesh>().text	= m_arrDailyBuff[ GameManager.instance.SurvivalDailyBuff - 1 ];
	}

	private void ChangeGp() {
		m_objBarUp.transform.FindChild( "Text_NumGp" ).GetComponent<TextMesh>().text	= GameSetting.instance.CommaCount( GameManager.instance.Gp );
	}

	// PopUp이 완전히 끝나고 실행되도록 
	private void StartGaugeAnimation() {
		m_bStartGauge	= true;
		m_fGaugeAni		= 0.0f;
	}



	// 타입은 무조건 Donwload로 만들었음 
	private void ViewServerRank(){

		GameManager.instance.SetView( m_objLoad, false );
		GameManager.instance.SetView( m_oMyScore, true );

		System.Collections.ArrayList arrRank		= NetworkManager.instance.ArrHellRank;
		
		SetRankObject( arrRank, m_oControlRank );
	}

	/// <summary>
	/// Creates one row per entry at y = -i * HEIGHT and moves the m_oMyScore marker under the row
	/// with rank type 3, recording its index, rank and score. The list then jumps straight to the
	/// player's row: index 0 gives y = (0 + 4 + 7 + 1) * 20 = 240, and index 5 gives 340.
	/// </summary>
	private void SetRankObject( System.Collections.ArrayList arrRank, GameObject oControl ) {

		float fHeight					= 0.0f;
		m_iMaxCount						= arrRank.Count;

		int iPos						= 0;

		for( int i = 0; i < arrRank.Count; ++i ){
			RANKHELLGATE rank			= ( RANKHELLGATE )arrRank[i];

			GameObject oInstance		= ( GameObject )Instantiate( RANK );
			oInstance.transform.parent	= oControl.transform;
			oInstance.transform.localPosition	= new Vector3( 0.0f, fHeight );

			string strName				= rank.m_iRank.ToString() + " " + GameSetting.instance.GetRankString( rank.m_iRank );
			oInstance.transform.FindChild( "Num_rank" ).GetComponent<TextMesh>().text	= strName;
			oInstance.transform.FindChild( "Num_Score" ).GetComponent<TextMesh>().text	= rank.m_iMaxScore.ToString();
			oInstance.transform.FindChild( "Text_name" ).GetComponent<TextMesh>().text	= rank.m_strNick.ToString();

			fHeight		-= HEIGHT;


			if( rank.m_iRankType == 3 ){
				iPos							= i;
				m_iFeedRank						= rank.m_iRank;
				m_iFeedScore					= rank.m_iMaxScore;

				m_oMyScore.transform.parent		= oInstance.transform;
				m_oMyScore.transform.localPosition	= new Vector3( 44.0f, 10.0f, -2.0f );
			}
		}

		// 2.계산식으로 넘어가는 값을 줄임 
		m_vTatget.y		= ( iPos + START_RANKPOS + VIEW_RANK + 1 ) * HEIGHT;
		m_oControlRank.transform.localPosition	= m_vTatget;
		GameManager.instance.SetActivie( m_objLoad, false );
	}


	/// <summary>
	/// GetComponent by name returns this same component, so this toggles this script's Update.
	/// Enabling also shows the object, refreshes the badge and Gp, and plays the default animation;
	/// disabling stops the animation and hides the object.
	/// </summary>
	private void SetScript( bool bOn ) {
		ResultHellGateScript script	= GetComponent( "ResultHellGateScript" ) as ResultHellGateScript;
		script.enabled				= bOn;

		if( bOn ) {
			GameManager.instance.SetView( gameObject, true );

			if( m_bGradeEffect ) {
				m_objBar.transform.FindChild( "GradeParticle" ).active = true;
			}

			SetBerSerkBadge();
			ChangeGp();

			animation.Play();
		}
		else {
			animation.Stop();
			GameManager.instance.SetView( gameObject, false );
		}
	}
	

	/// <summary>
	/// Example: target rate 0.8 with m_fGaugeTime 0.5 gives 1.6 per second, so the bar reaches 0.8
	/// after about half a second and then stops. Any target takes the same time to reach.
	/// </summary>
	private void UpdateGauge() {
		if( m_bStartGauge ) {
			float fMaxRate	= GameManager.instance.LevelRate( m_iAfterExp );

			// 1초안에 fMaxRate만큼 증가 
			float fAdd		= fMaxRate / m_fGaugeTime;
			m_fGaugeAni		+= fAdd * Time.deltaTime;

			if( fMaxRate <= m_fGaugeAni ) {
				m_fGaugeAni			= fMaxRate;
				m_bStartGauge		= false;
			}	

			Vector3 scale		= m_objLvGauge.transform.localScale;
			scale.x				= m_fRefGauge * m_fGaugeAni;
			m_objLvGauge.transform.localScale	= scale;
		}
	}

	/// <summary>
	/// Sets PopUpGunListScript.AutoOpen before loading the Title scene through FastNextLevel.
	/// </summary>
	private void Quit(){
		PopUpGunListScript.AutoOpen	= true;

		GameSetting.instance.FastNextLevel( Camera.main.gameObject, "Title", null );
	}

	/// <summary>
	/// Moves at most 30 units per frame toward the target, and only when the finger is not
	/// dragging, so the list settles after release.
	/// </summary>
	private void AutoScroll( bool bTouch ) {
		if( !bTouch ) {
			Vector3 vPresent		= m_oControlRank.transform.localPosition;

			vPresent				= Vector3.MoveTowards( vPresent, m_vTatget, 30.0f );

			m_oControlRank.transform.localPosition	= vPresent;
		}
	}
	
	// Update is called once per frame
	private void Update () {
		if( Input.GetKeyDown( KeyCode.Escape ) ) {
			Quit();
			return;
		}

		UpdateGauge();

		bool bTouch			= false;

		if( 0 < iPhoneToMouse.touchCount ) {
			iPhoneToMouse.pos tm	= iPhoneToMouse.GetTouch( 0 );

			if( TouchPhase.Moved == tm.phase
				|| TouchPhase.Stationary == tm.phase ) {

					// Only touches on the left half of the screen drag the list. Example: y 130
					// gives 130 / 20 = 6.5, which Mathf.RoundToInt rounds to 6; the row is then
					// clamped to 4 through m_iMaxCount + 11 and stored as target y 120.
					if( Screen.width / 2 > tm.position.x ) {
						bTouch						= true;

						Vector3 vPosition			= m_oControlRank.transform.localPosition;

						// 이동할 만큼 이동 시킴 
						vPosition					+= new Vector3( 0.0f, tm.deltaPosition.y );
						m_oControlRank.transform.localPosition	= vPosition;

						// 이벤트가 끝나면 이동시키기 위해 타켓 위치로 설정 
						int iTatget					= Mathf.RoundToInt( vPosition.y / HEIGHT );

						if( START_RANKPOS > iTatget ) {
							iTatget	= START_RANKPOS;
						}

						// NOTE : 유저가 스크롤을 손가락에 맡겨 랭킹 끝까지 밀 수 있었음, 예외처리의 수정
						if( ( m_iMaxCount + START_RANKPOS + VIEW_RANK ) < iTatget ) {
							iTatget					= m_iMaxCount + START_RANKPOS + VIEW_RANK;
						}

						m_vTatget.y					= iTatget * HEIGHT;
					}
			}

			// The button is found by the name of the collider under the released finger. Any hit
			// plays the select sound, even one that is not a button.
			if( TouchPhase.Ended == tm.phase ) {
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay ((Vector3)tm.position);

				if( Physics.Raycast( ray, out hit ) ) {
					string strButton		= hit.collider.gameObject.name;

					audio.clip		= m_sndSelect;
					audio.Play();

					// 퀘스트는 보내지 않는다 
					if( "Revenge" == strButton ) { 
						StartCoroutine( GameSetting.instance.NextLevel( Camera.main.gameObject, "Game1", gameObject ) );
					}

					if( "Quit" == strButton ) {
						Quit();
					}
					
					if( "Store" == strButton ) {
						StartCoroutine( GameSetting.instance.NextLevel( Camera.main.gameObject, "store", gameObject ) );
						// Returning here skips AutoScroll for this frame once the store load has
						// started.
						return;
					}

					if( "LeaderBoard" == strButton ) {
						LeaderBoardManager.instance.ShowLeaderBoard();
					}

					if( "Berserk" == strButton ) {
						PopUpManager.instance.CreatePopUp( POPUP_CATEGORY.HELLGATEUPGRADE, gameObject, string.Empty );
					}
					if( "Trophy" == strButton ) {
						PopUpManager.instance.CreatePopUp( POPUP_CATEGORY.POPUP_MEDALLIST, gameObject, string.Empty );
					}

					if( "Facebook" == strButton ) {
						string strMsg		= "Hell Gate Score";
						string strDesc		= Language.Get("result_hellgate_feed1") + GameSetting.instance.CommaCount(ZombieManagerScript.ResultGameData.iCountZombieKill) + Language.Get("result_hellgate_feed2") + GameSetting.instance.CommaCount( GameManager.instance.CurrentHellGateScore ) + Language.Get("result_hellgate_feed3");
						GameManager.instance.FacebookFeed( FEEDMESSAGE.FEED_HELLGATE, strMsg, strDesc, string.Empty, "1" );

						// 디버그를 위해 
						if( GameManager.instance.Test() ) {
							CompleteFaceBookFeed();
						}
					}
					if( "Btn_ShowOff" == strButton ) {
						string strMsg		= "My rank & Score on GUN ZOMBIE:HALLOWEEN";
						// Uses the rank and score picked up by SetRankObject, which stay 0 until
						// the ranking has loaded.
						string strDesc		= Language.Get( "facebook_feed_rank01" ) + Language.Get( "facebook_feed_rank02" ) + " " + m_iFeedScore.ToString() + Language.Get( "facebook_feed_rank03" ) + " " + m_iFeedRank.ToString() + Language.Get( "facebook_feed_rank04" );
						GameManager.instance.FacebookFeed( FEEDMESSAGE.FEED_HELLGATE, strMsg, strDesc, string.Empty, "1" );
					}
					if( "Twitter" == strButton ) {
						audio.clip	= m_sndSelect;
						audio.Play();

						string strTweet		= Language.Get("result_hellgate_feed1") + GameSetting.instance.CommaCount(ZombieManagerScript.ResultGameData.iCountZombieKill) + Language.Get("result_hellgate_feed2") + GameSetting.instance.CommaCount( GameManager.instance.CurrentHellGateScore ) + Language.Get("result_hellgate_feed3");
						GameManager.instance.TwitterFeed( FEEDMESSAGE.FEED_HELLGATE, strTweet );

						if( GameManager.instance.Test() ) {
							CompleteTwitterFeed();
						}
					}
				}
			}
		}

		AutoScroll( bTouch );
	}

	/// <summary>
	/// Copies the whole screen into an RGB24 texture, encodes it as PNG and frees the texture. It
	/// writes myImage.png under persistentDataPath, replacing any earlier file, and returns the
	/// path.
	/// </summary>
	private string saveScreenshotToSDCard() {
		Texture2D screenImage	= new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false );
		screenImage.ReadPixels( new Rect( 0, 0, Screen.width, Screen.height ), 0, 0, false );
		byte[] imageBytes		= screenImage.EncodeToPNG();

		Destroy(screenImage);

		// sd card 경로 
		string	filename		= System.IO.Path.Combine(Application.persistentDataPath, "myImage.png");
		System.IO.File.WriteAllBytes( filename, imageBytes );
		return filename;	
	}

	// Save an image to the gallery
	private void SaveImage() {
		string filePath		= saveScreenshotToSDCard();

		bool didSave		= EtceteraAndroid.saveImageToGallery(filePath, "My image from Unity");
		Debug.Log("did save to gallery: " + didSave);
	}

	// 1.Gp수급 오브젝트 변경 
	private void SetGpDissemnation() {
		float fValue		= 0;

		GPDISSEMINATION eMode	= ZombieManagerScript.ResultGameData.eGpDisseminationMode;
		int iGp				= GameManager.instance.GpDissemination;

		switch( eMode ) {
		case GPDISSEMINATION.DISSEMINATION_Non:
			m_objGpDisseminationGauge	= m_objRefGpDisseminationGauge[0];
			fValue						= ( float )iGp / ( float )m_iGpDissemination[0];
			break;
		case GPDISSEMINATION.DISSEMINATION_1:
			m_objGpDisseminationGauge	= m_objRefGpDisseminationGauge[1];
			float fOverGp1				= iGp - m_iGpDissemination[0];
			fValue						= fOverGp1 / m_iGpDissemination[0];
			break;
		case GPDISSEMINATION.DISSEMINATION_2:
			m_objGpDisseminationGauge	= m_objRefGpDisseminationGauge[2];
			float fOverGp2				= iGp - m_iGpDissemination[1];
			fValue						= fOverGp2 / m_iGpDissemination[0];
			break;
		case GPDISSEMINATION.DISSEMINATION_3:
			m_objGpDisseminationGauge	= m_objRefGpDisseminationGauge[3];
			float fOverGp3				= iGp - m_iGpDissemination[2];
			fValue						= fOverGp3 / m_iGpDissemination[0];
			break;
		case GPDISSEMINATION.DISSEMINATION_4:
			m_objGpDisseminationGauge	= m_objRefGpDisseminationGauge[4];
			float fOverGp4				= iGp - m_iGpDissemination[3];
			fValue						= fOverGp4 / m_iGpDissemination[0];
			break;
		case GPDISSEMINATION.DISSEMINATION_5:
			m_objGpDisseminationGauge	= m_objRefGpDisseminationGauge[4];
			fValue						= 1.0f;
			break;
		}

		SetGpDisseminationObject();
		SetGpDisseminationGauge( fValue );
	}

	// 2.gp수급 오브젝트 변경
	private void SetGpDisseminationObject() {
		for( int i = 0; i < m_objRefGpDisseminationGauge.Length; ++i ) {
			m_objRefGpDisseminationGauge[i].active	= false;
		}

		m_objGpDisseminationGauge.active	= true;
	}

	// 3.gp수급 오브젝트 변경 
	private void SetGpDisseminationGauge( float fSize ) {
		Vector3 vecSize		= m_objGpDisseminationGauge.transform.localScale;

		if( 0 > fSize ) {
			fSize	= 0.0f;
		}

		vecSize.x			= fSize;

		m_objGpDisseminationGauge.transform.localScale	= vecSize;
	}

	// 4.버서커 등급 갱신 
	// 5. 버서커 짱 큰 등급 1~5까지 있고 3까지 배지를 표시 
	private void SetBerSerkBadge() {
		int[] arrLevel	= { GameManager.instance.Berserk_Lv1, GameManager.instance.Berserk_Lv2, GameManager.instance.Berserk_Lv3 };
		int[][] arrMoney	= { UPGRADE_ONE_MONEY, UPGRADE_TWO_MONEY, UPGRADE_THREE_MONEY };
		int iCount		= 0;

		for( int i = 0; i < 3; ++i ) {
			iCount			+= SetBerSerkBadgeCount( arrLevel[i], arrMoney[i] );
		}

		if( 0 != iCount ) {
			if( null == m_objBadge ) {
				GameObject objBar	= transform.FindChild( "Bar_Lower" ).gameObject;
				GameObject objStore	= objBar.transform.FindChild( "Berserk" ).gameObject;
				GameObject objPos	= objStore.transform.FindChild( "BadgePosition" ).gameObject;
				m_objBadge			= ( GameObject )Instantiate( Resources.Load( "Common/Badge000" ) );
				m_objBadge.transform.parent		= objPos.transform;
			}
			m_objBadge.transform.localPosition	= new Vector3( 0.0f, 0.0f, 0.0f);
			m_objBadge.transform.localScale		= new Vector3( 0.75f, 0.75f, 1.0f );
			TextMesh tNum		= m_objBadge.transform.FindChild( "Text_NumBadge" ).GetComponent<TextMesh>();
			tNum.text			= "1";
		}
		else {
			Destroy( m_objBadge );
		}
	}

	
	 // NOTE : 입력파라미터는 레벨입니다.
	private int SetBerSerkBadgeCount( int iBerserkLevel, int[] arrMoney ) {
		iBerserkLevel	= Mathf.Abs( iBerserkLevel );

		bool bResult		= ( MAX_BERSERK_LEVELCOUNT <= iBerserkLevel );

		int iGp				= GameManager.instance.Gp;

		// NOTE : 업데이트가 가능한지 체크합니다.// 1.보유한 Gp체크, 2.레벨이 만땅인지 체크(반대로 돌림), 3.레벨이 최대치를 넘지는 않는지 체크
		if( !bResult && arrMoney[iBerserkLevel] <= iGp ) {
			return MAX_BERSERK_LEVELCOUNT;
		}
		return 0;
	}

	// Achievement Check 
	private void SetItemKill() {

		System.Collections.ArrayList arrAchievement		= AchievementManager.instance.GetAchieveData( ACHIEVEMENT_TYPE.ITEMKILL );

		if( m_bBlitKill ) {
			ACHIEVEMENTINFO achInfo		= ( ACHIEVEMENTINFO )arrAchievement[1];

			m_arrAchievenment.Add( achInfo );
			m_arrPopUp.Add( POPUP_CATEGORY.ACHIEVEMENT_REWARD );
		}

		if( m_bGranadeKill ) {
			ACHIEVEMENTINFO achInfo		= ( ACHIEVEMENTINFO )arrAchievement[0];	// Granade은 0번 째임

			m_arrAchievenment.Add( achInfo );
			m_arrPopUp.Add( POPUP_CATEGORY.ACHIEVEMENT_REWARD );
		}
	}


	private void ShowChartBoost(){
	}
}
