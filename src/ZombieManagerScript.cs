/*
 * Spawns and tracks the zombies of one play session in two modes: a mission run and an endless
 * hellgate run of waves. Start reads XML stage scripts into per-group lists of ZombieData.
 * CreateZombie instantiates every entry as a hidden child of this object and queues the instances
 * group by group in m_arrZombieUpdate; ViewOrganic then reveals the front group. Zombies report
 * each kill to ZombieDead, which updates counters, the hellgate berserk, GP and score state, and
 * combos. When a group is emptied it moves on to the next group, and when the stage or wave is
 * emptied it ends the mission or starts the next hellgate wave. In hellgate mode the next wave's
 * script is always read one wave ahead, so it is ready when the current wave ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieManagerScript : MonoBehaviour 
{
    /// <summary>
    /// Per-wave reduction factor for hellgate spawn times. ReadXml applies it once for each wave
    /// after the first.
    /// </summary>
    public static float HELLGATE_TIME_DOWNPERCENT = 0.03f;
    /// <summary>
    /// Per-wave reduction factor for hellgate zombie speed, applied by ReadXml's speed loop.
    /// </summary>
    public static float HELLGATE_SPEED_DOWNPERCENT = 0.011f;
    public static float HELL_ENERGY = 2.0f;

    /// <summary>
    /// Highest row index into HELLGATE_LEVEL_VALENCE. Later waves keep using this row (the third).
    /// </summary>
    private const int MAX_HELL_LEVEL_VALENCESTAGE = 2;
    public const float HP_UP = 0.5f;
    /// <summary>
    /// Doubles as the stage divisor for LEVEL_VALENCE columns and boss-clear checks (Stage % 10 ==
    /// 0), and as the number of organ slots InitZombieList creates. An organ value in a script must
    /// therefore be 0..9.
    /// </summary>
    private const int BOSS_STAGE = 10;
    /// <summary>
    /// BerserkBomb hits only visible zombies whose world z is below this value.
    /// </summary>
    private const float BERSERK_BOMB_ARRANGE = 6.0f;
    /// <summary>
    /// Full pixel height of the berserk icon gauge; UpdateBerserkTime shrinks it linearly as
    /// berserk time runs out.
    /// </summary>
    private const float MAX_GAUGESIZE = 182.0f;

    /// <summary>
    /// Static result record read after the game. Start zeroes its counters, and SetEnd,
    /// SaveHellGateData and SaveMissionGameData fill it.
    /// </summary>
    public static GameData ResultGameData;
    /// <summary>
    /// Copied from GameManager in Start. CreateZombie uses it to choose the hellgate attack damage
    /// multiplier.
    /// </summary>
    public static HELLGATEMODE HellgateMode = HELLGATEMODE.NORMAL;
    /// <summary>
    /// GP tier last computed by SetGpDissemination; SaveHellGateData stores it in the result.
    /// </summary>
    public static GPDISSEMINATION m_eGpDissemination = GPDISSEMINATION.DISSEMINATION_Non;

    private int m_iZombieTest;

    /// <summary>
    /// Element 1 is instantiated each time a new hellgate wave starts in SetHellGateNextStage.
    /// </summary>
    public GameObject[]               arrRefItem;
    public GameObject[]               arrBossItem;
    /// <summary>
    /// Receives the SendMessage notifications SetBerserk, IncreseZombieKill, EndGame, BombShake and
    /// ZombieBombShake, and is handed to each zombie as its user.
    /// </summary>
    public GameObject                 m_objGameManager;
    /// <summary>
    /// Prefab cache keyed "g&lt;group&gt;i&lt;id&gt;". ReadXml loads each key once from Resources,
    /// and CreateZombie instantiates from it, so the key formats in both places must match.
    /// </summary>
    public Dictionary<string, GameObject> m_arrRefZombie = new Dictionary<string, GameObject>();
    /// <summary>
    /// One material per prefab key, taken from the first spawned instance's first renderer. Later
    /// instances get it as sharedMaterial, so all zombies of a key share one material.
    /// </summary>
    public Dictionary<string, Material>        m_arrRefMaterial = new Dictionary<string, Material>();
    /// <summary>
    /// Active spawn data: an ArrayList of ArrayLists of ZombieData, one per non-empty organ slot in
    /// ascending organ order. Because empty slots are removed, a position here is not the organ
    /// value.
    /// </summary>
    private ArrayList    m_arrScriptZombieList = new ArrayList();
    /// <summary>
    /// Spawned GameObjects grouped per spawn list. The front group is the one ViewOrganic reveals
    /// and ChangeOrganic removes.
    /// </summary>
    private ArrayList    m_arrZombieUpdate = new ArrayList();
    /// <summary>
    /// Spawn data for the next hellgate wave, read ahead by LoadHellGateScript.
    /// </summary>
    private ArrayList    m_arrHellGateNextZombieList = new ArrayList();

    /// <summary>
    /// Number of zombies in the preloaded next-wave script. It becomes m_iInGameZombieCount when
    /// that wave starts.
    /// </summary>
    private int          m_iCopyZombieCount = 0;

    /// <summary>
    /// Clock for the current group, advanced in Update (scaled by HELLGATE_ADDSPEED in hellgate
    /// mode) and reset by InitData and ZombieList. It times the headshot text and is exposed
    /// through GetZombieTiem.
    /// </summary>
    private float        m_fZombieTime = 0.0f;
    /// <summary>
    /// Zombies still to be killed in the whole stage or wave. EndProcess ends the stage or wave
    /// when it reaches zero.
    /// </summary>
    private int          m_iInGameZombieCount = 0;
    /// <summary>
    /// Zombies left in the current group. ViewOrganic sets it to the front group's size, and
    /// ZombieList advances once it drops to zero or below.
    /// </summary>
    private int          m_iOraganicZombieCount = 0;
    /// <summary>
    /// Index of the current group, broadcast to zombies by ViewOrganic. ZombieList increments it
    /// and InitData resets it to 0.
    /// </summary>
    private int          m_iCountOrganic = 0;
    private bool         m_bOrganicChange = false;

    /// <summary>
    /// Running total kill count. In mission mode it starts from the saved GameManager total so
    /// SetEnd can derive this run's new kills; in hellgate mode Start resets it to 0.
    /// </summary>
    private int          m_iAccumulationKill = 0;
    private int          m_iAccumulationHeadShot = 0;
    private int          m_iAccumulationHellWaveKill = 0;
    private int          m_iCurCountMissionKill = 0;
    /// <summary>
    /// Kills in this hellgate run. It is added to the saved GP in SetGpDissemination and SetEnd.
    /// </summary>
    private int          m_iCurCountHellGateKill = 0;
    /// <summary>
    /// Headshots counted for the result. Tutorial headshots are excluded because IncreseHeadShot
    /// returns before this increment.
    /// </summary>
    private int          m_iCurCountHeadShot = 0;
    private int          m_iPreCountHellWaveKill = 0;

    /// <summary>
    /// Mission kills made while blit time is on, reported for the blit-time kill achievement.
    /// </summary>
    private int          m_iCountBlitKill = 0;

    /// <summary>
    /// Current consecutive-headshot streak. It resets to 0 on any body kill, and in mission mode it
    /// carries over from GameManager.m_iContinueHeadShotCombo.
    /// </summary>
    private int          m_iHeadShotCombo = 0;
    private int          m_iMaxHeadShotCombo = 0;

    /// <summary>
    /// One-based number of the current hellgate wave. Start sets it to 1 and EndProcess increments
    /// it before loading the next wave.
    /// </summary>
    private int          m_iCntHellWave = 0;
    private int          m_iCurHellGateBestScore = 0;

    public float[,] HELL_LEVEL_VALENCE = new float[,]
	{
        {0.5f, 0.3f},           // 1단계   
        {0.5f, 0.3f},           // 2단계
        {0.4f,0.2f},            // 3단계
	};

    /// <summary>
    /// Rows are hellgate levels (wave index, capped at MAX_HELL_LEVEL_VALENCESTAGE). Column 0
    /// multiplies spawn Time and column 1 multiplies Speed in ReadXml.
    /// </summary>
    public float[,] HELLGATE_LEVEL_VALENCE = new float[,]
	{
        {0.47f, 0.27f},           // 1단계   
        {0.45f, 0.25f},           // 2단계
        {0.4f,0.2f},            // 3단계
	};

    /// <summary>
    /// Mission scaling: row is Set - 1 and column is Stage / 10. Time and speed are multiplied by
    /// one minus the entry. For example, Set 2 Stage 15 uses row 1, column 1, which is 0.25, so a
    /// time of 10 becomes 7.5 before the difficulty step.
    /// </summary>
    public float[,] LEVEL_VALENCE = new float[,]
	{
        {0.1f,0.15f,0.25f},            // 1Set
        {0.15f,0.25f,0.35f},           // 2Set 
        {0.25f,0.35f,0.4f},            // 3Set
        {0.35f,0.50f,0.55f},           // 4Set
        {0.4f,0.54f,0.76f},            // 5Set
	};

    /// <summary>
    /// Second mission scaling step: row Set - 1, column min(Set, 3). Values are multiplied by one
    /// minus the entry, so Set 1 uses column 1 (0.1), a factor of 0.9.
    /// </summary>
    private float[,] MISSION_DIFFICULTY = new float[,]
	{
        {0.0f, 0.1f, 0.4f, 0.6f},            // 1Set
        {0.0f, 0.1f, 0.4f, 0.6f},            // 2Set 
        {0.0f, 0.1f, 0.4f, 0.6f},            // 3Set
        {0.0f, 0.1f, 0.4f, 0.6f},            // 4Set
        {0.0f, 0.1f, 0.4f, 0.6f},            // 5Set
	};

    /// <summary>
    /// One row per hellgate wave index (wave number - 1, wrapped modulo 20). Column 0 is the script
    /// set number and columns 1-5 are candidate stage numbers; GetStageName picks one of them at
    /// random.
    /// </summary>
    private int[,] HellGateSetInfo = new int[,]
	{
                                        {1, 17, 18, 19, 23, 24},
                                        {1, 25, 26, 27, 28, 29},
                                        {1, 7 , 8 , 9 , 14, 16},
                                        {2, 7 , 8 , 9 , 11, 12},
                                        {2, 13, 14, 15, 17, 18},
                                        {2, 19, 21, 22, 23, 24},
                                        {2, 25, 26, 27, 28, 29},
                                        {3, 7 , 8 , 9 , 11, 12},
                                        {3, 13, 14, 15, 17, 18},
                                        {3, 19, 21, 22, 23, 24},
                                        {3, 25, 26, 27, 28, 29},
                                        {4, 7 , 8 , 9 , 11, 12},
                                        {4, 13, 14, 15, 17, 18},
                                        {4, 19, 21, 22, 23, 24},
                                        {4, 25, 26, 27, 28, 29},
                                        {5, 7 , 8 , 9 , 11, 12},
                                        {5, 13, 14, 15, 17, 18},
                                        {5, 19, 21, 22, 23, 24},
                                        {5, 25, 26, 27, 28, 29},
                                        {5, 4 , 5 , 6 , 1 , 2},
	};

    private bool         m_iHeadShotUp = false;

    private Vector3      m_vBossPostion = new Vector3();

    private GameObject   m_objTxtHeadShot;
    private Animation    m_aniTotalKill;
    private TextMesh     m_txtTotalKill;
    private TextMesh     m_txtCurrentKill;
    private ExText       m_txtHeadShot;

    /// <summary>
    /// True while the headshot text is shown. ViewHeadShot hides the text once m_fZombieTime is
    /// more than 0.5 past m_fTimeHeadShot.
    /// </summary>
    private bool         m_bHeadShot = false;
    private bool         m_bObjective = false;

    private float        m_fTimeHeadShot = 0;
    private float        m_fTimeObjective = 0; 

    /// <summary>
    /// Set by a failed end. ZombieDead then ignores further kills, and MissionEndGame skips the
    /// clear message and sound.
    /// </summary>
    private bool        m_bMissionFail = false;

    private bool        m_bBlitTime = false;
    private GameObject  m_oTutorial;
    /// <summary>
    /// While paused, SetEnd returns without saving anything.
    /// </summary>
    private bool        m_bPause = false;
    /// <summary>
    /// Set by Bomb. In mission mode each kill then also counts into m_iBomb, which a body kill
    /// resets to 0.
    /// </summary>
    private bool        m_bBomb = false;
    private int         m_iBomb = 0;

    public GameObject   m_objEffBomb;

    private GunData      m_gGun;

    public AudioClip    m_sndHeadShot;
    public AudioClip    m_sndClear;
    public AudioClip    m_sndBossClear;

    private GameObject              m_objBerserk;
    private GameObject              m_objGpDissemination;

    private Sprite                  m_sprBerserkiConGauge;
    private GameObject              m_objBerserkGauge;
    
    /// <summary>
    /// Movement input factor written to GameSet for berserk levels 0-3 (index = level).
    /// </summary>
    private float[]                 BERSERK_INPUT = {1.0f, 1.15f, 1.35f, 1.50f};
    /// <summary>
    /// Base berserk duration in seconds for levels one to three. BERSERK_ADDTIME, indexed by the
    /// upgrade level, is added to it.
    /// </summary>
    private float[]                 BERSERK_TIME = {6.0f, 6.0f, 6.0f};
    /// <summary>
    /// Score multiplier: the row is berserk level one to three and the column is that level's
    /// GameManager upgrade (Berserk_Lv1..3), so those upgrades must stay within 0..5.
    /// </summary>
    private float[,]                BERSERK_ADDSCORE_RATE = 
	{
                                    {1.0f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f},
                                    {1.0f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f},
                                    {1.0f, 1.5f, 1.6f, 1.7f, 1.8f, 2.0f}
	};
    private float[]                 BERSERK_ADDTIME = {0.0f, 1.0f, 2.0f, 3.0f, 4.0f, 5.0f};
    
    /// <summary>
    /// Fractional score bonus by hellgate mode index. For example, mode 2 adds 70% of the base
    /// score, truncated.
    /// </summary>
    private float[]                 m_arrScoreTier = {0.0f, 0.4f, 0.7f, 1.1f};
    /// <summary>
    /// Daily survival buff fraction indexed by SurvivalDailyBuff - 1, so that value must be 1..5 in
    /// hellgate mode.
    /// </summary>
    private float[]                 m_arrDailyBuff = {0.02f, 0.04f, 0.06f, 0.08f, 0.1f};

    private GameObject              m_objGpDisseminationGauge;

    private GameObject              m_objBerserkAni = null;
    private GameObject              m_objBerserkGaugeBack = null;

    private GameObject[]            m_objRefBerserkGauge = new GameObject[3];
    private GameObject[]            m_objRefBerserkAni = new GameObject[3];
    private GameObject[]            m_objRefGpDisseminationGauge = new GameObject[5];
    /// <summary>
    /// Score factor by gun tier (row 0..5) and hellgate mode (column 0..3). For example, a tier 3
    /// gun in mode 1 keeps 25% of the score.
    /// </summary>
    private float[,]                HellGateModeTierScore = 
	{
                                    {1.0f, 1.0f, 1.0f, 1.0f},
                                    {0.5f, 1.0f, 1.0f, 1.0f},
                                    {0.25f, 0.5f, 1.0f, 1.0f},
                                    {0.125f, 0.25f, 0.5f, 1.0f},
                                    {0.125f, 0.25f, 0.5f, 1.0f},
                                    {0.125f, 0.25f, 0.5f, 1.0f}
	};

    private BERSERK_MODE            m_eBerserk = BERSERK_MODE.BerserkNon;
    private BERSERK_ZOMBIE_MODE     m_eBerserkZombie = BERSERK_ZOMBIE_MODE.BerserkZombieNon;
    /// <summary>
    /// Cumulative GP thresholds for tiers one to five. Consecutive thresholds are 500 apart, which
    /// is why every band's gauge divides by element 0.
    /// </summary>
    private int[]                   m_iGpDissemination = {500, 1000, 1500, 2000, 2500};

    public GameObject               m_objUicamera;

    private float                   m_fBerserKGaugeSize = 0;
    /// <summary>
    /// True while a berserk level is active and its timer is running in UpdateBerserkTime.
    /// </summary>
    private bool                    m_bBerserk = false;
    private float                   m_fBerserkTime = 0.0f;
    /// <summary>
    /// Zombie-berserk meter fed by AddBerserkZombie. At 250, 500 and 750 it raises the hellgate
    /// speed tier.
    /// </summary>
    private int                     m_iBerserkCount = 0;
    /// <summary>
    /// Rage score that drives the berserk level in SetBerserk. SetHellGateScore adds to it, and the
    /// berserk timer's expiry resets it to 0.
    /// </summary>
    private int                     m_iBerserkScore = 0;
    /// <summary>
    /// Duration of the current berserk level. It is only nonzero while a level above none is
    /// active.
    /// </summary>
    private float                   m_fMaxBerserkTime = 0;
    /// <summary>
    /// True during the three-second top zombie-berserk phase. While it is set, kills add nothing to
    /// m_iBerserkCount.
    /// </summary>
    private bool                    m_bBerserkZombie = false;
    private float                   m_fBerserkZombieTime = 0.0f;

    private int                     m_iGunLevelUpItem = 0;

    /// <summary>
    /// Scratch count of visible zombies that HellgateAllKill credits as kills. It is reset to 0
    /// after use.
    /// </summary>
    private int                     m_iHellgateEndZombieCount = 0;

    /// <summary>
    /// GetStageName shifts the previous next-stage label here before it writes a new one.
    /// </summary>
    private string                  m_strCurrentStageName;
    private string                  m_strNextStageName;

    public GameObject               m_TxtNumTotalKill;

    public bool m_bZooZooBubbleEvent;

    private int                     m_iOrgin = -1;

    void Awake() 
    {
        // SetObject must run first because ChangeTotalKill writes to the text meshes and the kill
        // total that it assigns.
        SetObject();
        ChangeTotalKill();

        // The daily event flag is latched here so that LoadScript, run later from Start, sees a
        // fixed value for this session.
        GameManager.instance.ZooZooBubbleEventState = GameManager.instance.ZooZooBubbleDaily;
    }

    private void Resume()
    {
        // Enabling the component resumes Update, which advances the zombie clock and the berserk
        // timers.
        this.enabled = true;
    }

    private void Pause()
    {
        this.enabled = false;
    }

    private void SetObject()
    {
        // The named scene objects must exist; GameObject.Find returns null for a missing name and
        // the GetComponent call would then throw.
        m_txtTotalKill = m_TxtNumTotalKill.GetComponent<TextMesh>();
        m_txtCurrentKill = GameObject.Find("txtNumCurrentKill").GetComponent<TextMesh>();

        ExText tempTotalText = GameObject.Find("txtTotalKill").GetComponent<ExText>();
        ExText tempCurrentText = GameObject.Find("txtCurrentKill").GetComponent<ExText>();

        tempTotalText.strAddress = "ingame_totalkill";
        tempTotalText.SetText(Language.Get("ingame_totalkill"));

        tempCurrentText.strAddress = "ingame_kill";
        tempCurrentText.SetText(Language.Get("ingame_kill"));

        m_objTxtHeadShot = GameObject.Find("txtHeadShot").gameObject;
        m_objTxtHeadShot.renderer.enabled = false;
        m_txtHeadShot = GameObject.Find("txtHeadShot").GetComponent<ExText>();

        // The GP gauge prefab is created in both modes, but only hellgate Start parents it to the
        // UI camera and fills m_objRefGpDisseminationGauge.
        m_objGpDissemination = (GameObject)Instantiate(Resources.Load("Game/GpDissemination"));

        // In mission mode the run's total starts at the saved lifetime kills; hellgate Start later
        // overrides this with 0.
        m_iAccumulationKill = GameManager.instance.TotalKill;
    }

	// Use this for initialization
	void Start() 
    {
        // Restores normal speed in case a previous scene left time scaled.
        Time.timeScale = 1.0f;

        if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            HellgateMode = GameManager.instance.HellGateMode;
            m_iCurCountHellGateKill = 0;
            m_iCntHellWave = 1;

            GameManager.instance.CurrentHellGateScore = 0;
            GameManager.instance.BerserkBonusScore = 0;

            GameObject.Find("txtTotalKill").active = false;

            m_TxtNumTotalKill.SetActive(false);

            ExText tempCurrentText = GameObject.Find("txtCurrentKill").GetComponent<ExText>();
            tempCurrentText.strAddress = "ingame_score";
            tempCurrentText.SetText(Language.Get("ingame_score"));

            m_iInGameZombieCount = 0;
            m_iCopyZombieCount = 0;

            // The first wave's script uses HellGateSetInfo row 0. Both this load and the preload
            // below run with m_iCntHellWave at 1, so ReadXml scales both with iLoadWave 2.
            LoadHellGateScript(GetStageName(m_iCntHellWave - 1));
            // The outer list is copied because the next LoadHellGateScript call clears
            // m_arrHellGateNextZombieList in place. Without the copy, the active wave would lose
            // its groups.
            m_arrScriptZombieList = new ArrayList(m_arrHellGateNextZombieList);
            m_iInGameZombieCount = m_iCopyZombieCount;

            // Preloads wave 2 (row 1) into the next-wave list while wave 1 is played from the
            // copy.
            LoadHellGateScript(GetStageName(m_iCntHellWave));
            m_iHeadShotCombo = 0;

            GameManager.instance.m_bHellMode = true;

            m_objGpDissemination.transform.parent = m_objUicamera.transform;
            m_objGpDissemination.transform.localPosition = new Vector3(-185.0f, 95.0f, 92.0f);

            for (int i = 0; i < m_objRefGpDisseminationGauge.Length; ++i)
            {
                // Children GpGuage1..GpGuage5 fill indexes 0..4. SetGpDissemination indexes them
                // directly, so all five must exist.
                m_objRefGpDisseminationGauge[i] = m_objGpDissemination.transform.FindChild("GpGuage" + (i + 1).ToString()).gameObject;
            }

            SetGpDissemination();

            m_objBerserk = (GameObject)Instantiate(Resources.Load("Game/Berserk"));
            m_objBerserk.transform.parent = m_objUicamera.transform;
            m_objBerserk.transform.localPosition = new Vector3(-185.0f, 110.0f, 92.0f);

            m_objRefBerserkGauge[0] = m_objBerserk.transform.FindChild("BerserkGuage1st").gameObject;
            m_objRefBerserkGauge[1] = m_objBerserk.transform.FindChild("BerserkGuage2nd").gameObject;
            m_objRefBerserkGauge[2] = m_objBerserk.transform.FindChild("BerserkGuage3rd").gameObject;

            m_objRefBerserkAni[0] = m_objBerserk.transform.FindChild("BerserkIcon1st").gameObject;
            m_objRefBerserkAni[1] = m_objBerserk.transform.FindChild("BerserkIcon2nd").gameObject;
            m_objRefBerserkAni[2] = m_objBerserk.transform.FindChild("BerserkIcon3rd").gameObject;
            
            SetBerserkObject();

            // The level-one gauge must be assigned before SetBerserk below, because
            // SetBerserkGauge scales whatever m_objBerserkGauge holds.
            m_objBerserkGauge = m_objRefBerserkGauge[0];
            m_objBerserkGauge.active = true;

            m_objBerserkGaugeBack = m_objBerserk.transform.FindChild("BerserkGuageBack").gameObject;
            m_sprBerserkiConGauge = m_objRefBerserkAni[0].transform.FindChild("Icon").GetComponent<Sprite>();
            
            // With a rage score of 0 and the mode already none, these calls only size the gauge to
            // 0 and leave the speed settings untouched.
            SetBerserk();
            SetBerserkZombie();

            // Hellgate kills are counted from zero for this run rather than from the saved
            // lifetime total.
            m_iAccumulationKill = 0;

            GameManager.instance.SurvivalDailyBuffDayCheck();
        }
        else
        {
            GameManager.instance.m_bHellMode = false;

            // LoadScript adds the script's zombie count to m_iInGameZombieCount, which starts at
            // 0.
            LoadScript();

            m_iAccumulationKill = GameManager.instance.TotalKill;
            m_iAccumulationHeadShot = GameManager.instance.TotalHeadShot;
            m_iCurCountMissionKill = 0;

            m_iMaxHeadShotCombo = 0;
            // A headshot streak left over from the previous mission stage continues here.
            m_iHeadShotCombo = GameManager.instance.m_iContinueHeadShotCombo;
        }

        ResultGameData.iCountZombieKill = 0;
        ResultGameData.iCountZombieHeadShot = 0;
        ResultGameData.iCountHeadShotCombo = 0;
        ResultGameData.bBlitTimeKill = false;
        ResultGameData.bGrenadeKill = false;

        m_bHeadShot = false;
        m_objTxtHeadShot.renderer.enabled = false;

        m_iCurHellGateBestScore = GameManager.instance.HellGateBestScore;

		// Spawning runs as a coroutine, so zombies are created across frames after Start returns.
		StartCoroutine(CreateZombie());
    }

    private void SetGpDissemination()
    {   
        // GP for the gauge is the saved GP plus this run's hellgate kills. For example, 900 saved
        // plus 300 kills is 1200, which falls in the band from 1000, so the tier is
        // DISSEMINATION_2, gauge index 2 is used, and its fill is (1200 - 1000) / 500 = 0.4.
        int iGp = GameManager.instance.GpDissemination + m_iCurCountHellGateKill;
        float fSize = 0.0f;

        if (m_iGpDissemination[4] <= iGp)
        {
            m_eGpDissemination = GPDISSEMINATION.DISSEMINATION_5;
            m_objGpDisseminationGauge = m_objRefGpDisseminationGauge[4];
            fSize = 1.0f;
        }
        else if (m_iGpDissemination[3] <= iGp)
        {
            m_eGpDissemination = GPDISSEMINATION.DISSEMINATION_4;

            float gauge = iGp - m_iGpDissemination[3];
            // Tier four uses the last gauge object, the same one tier five shows full.
            m_objGpDisseminationGauge = m_objRefGpDisseminationGauge[4];
            fSize = gauge / (float)m_iGpDissemination[0];
        }
        else if (m_iGpDissemination[2] <= iGp)
        {
            m_eGpDissemination = GPDISSEMINATION.DISSEMINATION_3;

            float gauge = iGp - m_iGpDissemination[2];
            m_objGpDisseminationGauge = m_objRefGpDisseminationGauge[3];
            fSize = gauge / (float)m_iGpDissemination[0];
        }
        else if (m_iGpDissemination[1] <= iGp)
        {
            m_eGpDissemination = GPDISSEMINATION.DISSEMINATION_2;

            float gauge = iGp - m_iGpDissemination[1];
            m_objGpDisseminationGauge = m_objRefGpDisseminationGauge[2];
            fSize = gauge / (float)m_iGpDissemination[0];
        }
        else if (m_iGpDissemination[0] <= iGp)
        {
            m_eGpDissemination = GPDISSEMINATION.DISSEMINATION_1;

            float gauge = iGp - m_iGpDissemination[0];
            m_objGpDisseminationGauge = m_objRefGpDisseminationGauge[1];
            fSize = gauge / (float)m_iGpDissemination[0];
        }
        else
        {
            m_eGpDissemination = GPDISSEMINATION.DISSEMINATION_Non;

            m_objGpDisseminationGauge = m_objRefGpDisseminationGauge[0];
            // Below the first threshold the fill is the plain fraction of 500, so 250 GP gives
            // 0.5.
            fSize = (float)iGp / (float)m_iGpDissemination[0];
        }

        SetGpDisseminationObject();
        SetGpDisseminationGauge(fSize);
    }

    private void SetGpDisseminationObject()
    {
        for (int i = 0; i < m_objRefGpDisseminationGauge.Length; ++i)
        {
            // All five gauges are hidden first so that exactly the chosen one is visible
            // afterwards.
            m_objRefGpDisseminationGauge[i].active = false;
        }
        m_objGpDisseminationGauge.active = true;
    }

    private void SetGpDisseminationGauge(float fSize)
    {
        Vector3 vSize = m_objGpDisseminationGauge.transform.localScale;
        // The gauge fill is expressed as the x scale: 0 is empty and 1 is full.
        vSize.x = fSize;

        m_objGpDisseminationGauge.transform.localScale = vSize;
    }

    private void SetBerserkObject()
    {
        for (int i = 0; i < m_objRefBerserkGauge.Length; ++i)
        {
            m_objRefBerserkGauge[i].active = false;
        }

        for (int i = 0; i < m_objRefBerserkAni.Length; ++i)
        {
            m_objRefBerserkAni[i].active = false;
            // GameManager.SetView is applied as well as deactivation, so every icon is hidden
            // through both paths.
            GameManager.instance.SetView(m_objRefBerserkAni[i], false);
        }
    }

    private void SetBerserk()
    {
        BERSERK_MODE ePrevMode = m_eBerserk;
        float fSize = 0.0f;
        int[] iMaxScore = {200, 400, 400};
        // Thresholds are cumulative: 200, 600 and 1000. For example, a score of 750 reaches level
        // two, with a fill of (750 - 600) / 400 = 0.375.
        int[] iScore = {iMaxScore[0], iMaxScore[0] + iMaxScore[1], iMaxScore[0] + iMaxScore[1] + iMaxScore[2]};

        if (iScore[2] <= m_iBerserkScore)
        {
            m_eBerserk = BERSERK_MODE.BerserkThree;
            fSize = 1.0f;
        }
        else if (iScore[1] <= m_iBerserkScore)
        {
            float score = m_iBerserkScore - iScore[1];
            fSize = score / (float)iMaxScore[2];
            m_eBerserk = BERSERK_MODE.BerserkTwo;
        }
        else if (iScore[0] <= m_iBerserkScore)
        {
            float score = m_iBerserkScore - iScore[0];
            fSize = score / (float)iMaxScore[1];
            m_eBerserk = BERSERK_MODE.BerserkOne;
        }
        else
        {
            fSize = (float)m_iBerserkScore / (float)iMaxScore[0];
            m_eBerserk = BERSERK_MODE.BerserkNon;
            // Falling back below the first threshold stops the berserk timer.
            m_bBerserk = false;
        }

        // The GameManager message, the gauge/icon swap, the speed factor and the duration are only
        // refreshed when the level actually changes. A score rise within one level only resizes
        // the gauge.
        if (ePrevMode != m_eBerserk)
        {
            m_objGameManager.SendMessage("SetBerserk", m_eBerserk);

            switch (m_eBerserk)
            {
                case BERSERK_MODE.BerserkNon:
                    m_objBerserkGauge = m_objRefBerserkGauge[0];
                    m_objBerserkAni = m_objRefBerserkAni[0];
                    GameSet.instance.HELLGATE_INPUTMOVE = BERSERK_INPUT[0];
                    m_fMaxBerserkTime = 0;
                    break;

                case BERSERK_MODE.BerserkOne:
                    m_objBerserkGauge = m_objRefBerserkGauge[1];
                    m_objBerserkAni = m_objRefBerserkAni[0];
                    GameSet.instance.HELLGATE_INPUTMOVE = BERSERK_INPUT[1];
                    // Duration is the base plus the upgrade bonus. For example, Berserk_Lv1 = 2
                    // gives 6 + 2 = 8 seconds.
                    m_fMaxBerserkTime = BERSERK_TIME[0] + BERSERK_ADDTIME[GameManager.instance.Berserk_Lv1];
                    break;

                case BERSERK_MODE.BerserkTwo:
                    m_objBerserkGauge = m_objRefBerserkGauge[2];
                    m_objBerserkAni = m_objRefBerserkAni[1];
                    GameSet.instance.HELLGATE_INPUTMOVE = BERSERK_INPUT[2];
                    m_fMaxBerserkTime = BERSERK_TIME[1] + BERSERK_ADDTIME[GameManager.instance.Berserk_Lv2];
                    break;

                case BERSERK_MODE.BerserkThree:
                    // Levels two and three share the third gauge object and differ only in the
                    // icon.
                    m_objBerserkGauge = m_objRefBerserkGauge[2];
                    m_objBerserkAni = m_objRefBerserkAni[2];               
                    GameSet.instance.HELLGATE_INPUTMOVE = BERSERK_INPUT[3];
                    m_fMaxBerserkTime = BERSERK_TIME[2] + BERSERK_ADDTIME[GameManager.instance.Berserk_Lv3];
                    break;
            }

            SetBerserkObject();
            m_objBerserkGauge.active = true;
            m_sprBerserkiConGauge = m_objBerserkAni.transform.FindChild("Icon").GetComponent<Sprite>();

            if (BERSERK_MODE.BerserkNon != m_eBerserk)
            {
                GameManager.instance.SetView(m_objBerserkAni, true);
                m_objBerserkAni.active = true;
                m_objBerserkAni.animation.Play();

                m_bBerserk = true;
                // Entering any higher level restarts the timer from zero with that level's
                // duration, so climbing from one to two grants a fresh full period.
                m_fBerserkTime = 0.0f;
                
                // Each level gain immediately blasts nearby zombies through BerserkBomb.
                BerserkBomb();
            }
        }

        SetBerserkGauge(fSize);
    }

    private void SetBerserkZombie()
    {
        BERSERK_ZOMBIE_MODE ePrevMode = m_eBerserkZombie;
        int[] BERSERK_ZOMBIE_MAX = {250, 250, 250};
        // Cumulative thresholds: 250, 500 and 750.
        int[] iMax = {BERSERK_ZOMBIE_MAX[0], BERSERK_ZOMBIE_MAX[0] + BERSERK_ZOMBIE_MAX[1], BERSERK_ZOMBIE_MAX[0] + BERSERK_ZOMBIE_MAX[1] + BERSERK_ZOMBIE_MAX[2]};

        if (iMax[2] <= m_iBerserkCount)
        {
            m_eBerserkZombie = BERSERK_ZOMBIE_MODE.BerserkZombieThree;
            // Reaching 750 sets the phase flag even if the mode was already three, so kills stop
            // feeding the meter.
            m_bBerserkZombie = true;
        }
        else if (iMax[1] <= m_iBerserkCount)
        {
            m_eBerserkZombie = BERSERK_ZOMBIE_MODE.BerserkZombieTwo;
        }
        else if (iMax[0] <= m_iBerserkCount)
        {
            m_eBerserkZombie = BERSERK_ZOMBIE_MODE.BerserkZombieOne;
        }
        else
        {
            m_eBerserkZombie = BERSERK_ZOMBIE_MODE.BerserkZombieNon;
            m_bBerserkZombie = false;
        }

        if (ePrevMode != m_eBerserkZombie)
        {
            switch (m_eBerserkZombie)
            {
                case BERSERK_ZOMBIE_MODE.BerserkZombieNon:
                    GameSet.instance.HELLGATE_ADDSPEED = 1.0f;
                    break;

                case BERSERK_ZOMBIE_MODE.BerserkZombieOne:
                    GameSet.instance.HELLGATE_ADDSPEED = 1.2f;
                    break;
            
                case BERSERK_ZOMBIE_MODE.BerserkZombieTwo:
                    GameSet.instance.HELLGATE_ADDSPEED = 1.4f;
                    break;

                case BERSERK_ZOMBIE_MODE.BerserkZombieThree:
                    GameSet.instance.HELLGATE_ADDSPEED = 1.6f;
                    // The top tier starts the three-second phase that UpdateBerserkZombieTime ends
                    // by resetting the meter.
                    m_fBerserkZombieTime = 0.0f;

                    m_bBerserkZombie = true;
                    break;
            }

            // Live zombies refresh their animation timing after HELLGATE_ADDSPEED changes.
            SetHellGateAniTime();
        }
    }

    private void AddBerserkZombie(bool bHeadShot)
    {
        if (false == m_bBerserkZombie)
        {
            if (bHeadShot)
            {
                // ZombieDead calls this before IncreseHeadShot, so the combo here is the streak
                // before this shot. A headshot adds 30 only when that streak is 0 or 1; the third
                // headshot in a row adds nothing, and a body kill always adds 45.
                if (1 >= m_iHeadShotCombo)
                {
                    m_iBerserkCount += 30;
                }
            }
            else
            {
                m_iBerserkCount += 45;
            }
        }

        // The tier is rechecked even when nothing was added, which keeps the mode in step with the
        // current count.
        SetBerserkZombie();
    }

    private void SetBerserkGauge(float fSize)
    {
        Vector3 vSize = m_objBerserkGauge.transform.localScale;
        vSize.x = fSize;

        m_objBerserkGauge.transform.localScale = vSize;
    }

    private void SetHellGateAniTime()
    {
        for (int i = 0; i < this.transform.GetChildCount(); ++i)
        {
            GameObject objZombie = this.transform.GetChild(i).gameObject;
            // Every child of this object is expected to carry a ZombieScript; a child without one
            // makes the as-cast null and the call throw.
            ZombieScript zombieScript = objZombie.GetComponent("ZombieScript") as ZombieScript;

            zombieScript.SetAniTime();
        }
    }

    private void SetHellGateScore(bool bHeadShot)
    {
        int iScore = 0;

        if (bHeadShot)
        {
            iScore = 200;

            // ZombieDead has already counted this headshot into the streak, so the second
            // consecutive headshot onward scores 300.
            if (1 < m_iHeadShotCombo)
            {
                iScore = 300;
            }
        }
        else
        {
            iScore = 100;
        }

        float berserkRate = 1.0f;

        switch (m_eBerserk)
        {
            case BERSERK_MODE.BerserkOne:
                berserkRate = BERSERK_ADDSCORE_RATE[0, GameManager.instance.Berserk_Lv1];
                break;

            case BERSERK_MODE.BerserkTwo:
                berserkRate = BERSERK_ADDSCORE_RATE[1, GameManager.instance.Berserk_Lv2];
                break;

            case BERSERK_MODE.BerserkThree:
                berserkRate = BERSERK_ADDSCORE_RATE[2, GameManager.instance.Berserk_Lv3];
                break;
        }

        GunData tempGun = GunManager.instance.GetGunData(string.Empty);

        float fscore = iScore * berserkRate;
        // Worked example: a 300-point headshot at berserk level one with Berserk_Lv1 = 0 stays at
        // 300. In mode 1 the tier bonus adds 120 for 420, a tier-1 gun in mode 1 keeps 1.0, and
        // buff 1 adds round(8.4) = 8, giving 428.
        iScore = (int)fscore;

        int iHellMode = (int)GameManager.instance.HellGateMode;
        int iTear = tempGun.iTier;

        // The run score and the rage score are computed identically, so each hellgate kill adds
        // the same amount to the displayed score and to the berserk meter.
        float fRunScore = iScore + (int)((float)iScore * m_arrScoreTier[iHellMode]);
        float fRageScore = iScore + (int)((float)iScore * m_arrScoreTier[iHellMode]);

        float fTierRate = HellGateModeTierScore[iTear, iHellMode];

        fRunScore *= fTierRate;
        fRageScore *= fTierRate;

        // In mission mode the calculation still runs, but nothing is added and only the
        // GameManager mirrors below are written.
        if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            int iRunScore = (int)(fRunScore + System.Math.Round((double)(fRunScore * m_arrDailyBuff[GameManager.instance.SurvivalDailyBuff - 1])));
            GameSet.instance.m_eHellScore.encValue = GameSet.instance.m_eHellScore.encValue + iRunScore;
            int iRageScore = (int)(fRageScore + System.Math.Round((double)(fRageScore * m_arrDailyBuff[GameManager.instance.SurvivalDailyBuff - 1])));
            m_iBerserkScore += iRageScore;
        }

        GameManager.instance.BerserkBonusScore = m_iBerserkScore;
        GameManager.instance.CurrentHellGateScore = GameSet.instance.m_eHellScore.encValue;

        if (m_iCurHellGateBestScore < GameSet.instance.m_eHellScore.encValue)
        {
            m_iCurHellGateBestScore = GameSet.instance.m_eHellScore.encValue;
        }
    }

    private void SetScript(bool bOn)
    {
        ZombieManagerScript script = this.GetComponent("ZombieManagerScript") as ZombieManagerScript;
        // Enables or disables this component through a lookup on its own GameObject.
        script.enabled = bOn;
    }

    public void SetPause(bool bPause)
    {
        m_bPause = bPause;

        if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            if (m_bPause)
            {
                // While paused, the GP gauge moves to a second screen position; unpausing restores
                // the position Start used.
                m_objGpDissemination.transform.localPosition = new Vector3(-180.0f, -34.0f, 85.0f);
            }
            else
            {
                m_objGpDissemination.transform.localPosition = new Vector3(-185.0f, 95.0f, 92.0f);
            }
        }
    }

    void OnDisable()
    {
        // Leaving this component records the previous scene name and undoes any time scaling.
        GameSetting.instance.S_PRESCENE = "Game1";
        Time.timeScale = 1.0f;
    }

    private void SetDaily(int iKillCount)
    {
        // The day check runs before the counts are updated so that a new day starts from reset
        // values.
        GameManager.instance.DailyQuestDayCheck();

        GameManager.instance.BeforTodayTotalKill = GameManager.instance.TodayTotalKill;
        GameManager.instance.TodayTotalKill += iKillCount;
    }

    public void SetBlitItem(bool bOn)
    {
        m_bBlitTime = bOn;
    }

    private void InitData()
    {
        m_fZombieTime = 0;
        m_iCountOrganic = 0;
    }

    public void ZombieView(bool bView)
    {
        GameObject[] tempZombieList = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject zombie in tempZombieList)
        {
            // Every object tagged Enemy receives the View message. Weapon renderers are set to the
            // opposite visibility.
            zombie.SendMessage("View", bView);
        }

        GameObject[] tempWeaponList = GameObject.FindGameObjectsWithTag("Weapon");
        foreach (GameObject weapon in tempWeaponList)
        {
            weapon.renderer.enabled = !bView;
        }
    }

    private void IncreseHeadShot(bool bComboShot)
    {
        // The streak and lifetime headshots count even in the tutorial; only the text, timing and
        // result count are skipped there.
        m_iHeadShotCombo++;
        m_iAccumulationHeadShot++;

        if (m_iMaxHeadShotCombo < m_iHeadShotCombo)
        {
            m_iMaxHeadShotCombo = m_iHeadShotCombo;
        }

        if (false == bComboShot)
        {
            // Combo shots play no sound.
            audio.clip = m_sndHeadShot;
            audio.Play();
        }

        if (GameSet.STAGE_TUTORIAL)
        {
            return;
        }


        m_bHeadShot = true;
        // The display start is stamped on the zombie clock that ViewHeadShot compares against.
        m_fTimeHeadShot = m_fZombieTime;

        m_iCurCountHeadShot++;

        if (bComboShot)
        {
            m_txtHeadShot.SetText(Language.Get("ingame_combo2") + m_iHeadShotCombo.ToString());
        }
        else
        {
            m_txtHeadShot.SetText(Language.Get("ingame_combo") + m_iHeadShotCombo.ToString());
        }


        if (GameSet.instance.CanAchievement())
        {
            AchievementManager.instance.ReportUpCount(ACHIEVEMENT_TYPE.TOTALHEADSHOTCOMBO, m_iHeadShotCombo);
        }

        m_objTxtHeadShot.renderer.enabled = m_bHeadShot;
    }

	private void RespawnZombie(int ICount)
	{
		// Adds zombies to both the current group and the stage totals so that neither count
		// reaches zero early.
		m_iOraganicZombieCount += ICount;
		m_iInGameZombieCount += ICount;
	}

    public void ZombieDead(bool bHeadShot, bool bComboShot = false)
    {
        // After a fail, further kills, including those caused by the end-of-run mass kill, leave
        // all counts and scores unchanged.
        if (m_bMissionFail)
        {
            return;
        }

        // Both counters drop first because ZombieList and EndProcess below test them.
        m_iInGameZombieCount--;
        m_iOraganicZombieCount--;

        if (GAMEMODE.GAME_MISSION == GameSet.GameMode)
        {
            m_iCurCountMissionKill++;

            if (m_bBlitTime)
            {
                m_iCountBlitKill++;
            }

            if (m_bBomb)
            {
                m_iBomb++;
            }
        }
        else if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            m_iCurCountHellGateKill++;

            // The berserk level is re-evaluated from the rage score left by earlier kills; this
            // kill's score is only added by SetHellGateScore further down.
            SetBerserk();

            AddBerserkZombie(bHeadShot);

            SetGpDissemination();
        }



        if (bHeadShot)
        {
            IncreseHeadShot(bComboShot);
           
            if (GameSet.instance.CanAchievement())
            {
                AchievementManager.instance.ReportUpCount(ACHIEVEMENT_TYPE.TOTALHEADSHOT, m_iAccumulationHeadShot);
            }
        }
        else
        {
            m_iHeadShotCombo = 0;
            // A body kill breaks the headshot streak and the bomb kill chain.
            m_iBomb = 0;
        }

        if (0 >= m_iOraganicZombieCount)
        {
            // Once the current group is cleared, the next queued group is revealed before the
            // score and total updates.
            ZombieList();
        }

        SetHellGateScore(bHeadShot);


        // GameManager receives the current rage score with each kill notice.
        m_objGameManager.SendMessage("IncreseZombieKill", m_iBerserkScore);

        m_iAccumulationKill++;

        if (GameSet.instance.CanAchievement())
        {
            AchievementManager.instance.ReportUpCount(ACHIEVEMENT_TYPE.TOTALKILL, m_iAccumulationKill);
            ACHIEVEMENTINFO refTempAchievement = AchievementManager.instance.ReportBlitTimeKill(m_iCountBlitKill);

            if (null != refTempAchievement)
            {
                ResultGameData.bBlitTimeKill = true;
            }
        }

        ChangeTotalKill();
        // EndProcess runs last, so a stage end or new wave only starts after this kill is fully
        // counted.
        EndProcess();
    }

    private void ChangeTotalKill()
    {
        if (GAMEMODE.GAME_MISSION == GameSet.GameMode)
        {
            m_txtCurrentKill.text = m_iCurCountMissionKill.ToString();
            m_txtTotalKill.text = m_iAccumulationKill.ToString();
        }
        else if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            m_txtCurrentKill.text = GameSet.instance.m_eHellScore.encValue.ToString();
        }
    }

    private void SetTutorial(GameObject oTutorial)
    {
        m_oTutorial = oTutorial;
    }

    public void SetEnd()
    {
        if (m_bPause)
        {
            return;
        }

        if (GameSet.STAGE_TUTORIAL)
        {
            return;
        }

        if (GAMEMODE.GAME_MISSION == GameSet.GameMode)
        {
            // New kills are the run total minus the saved lifetime total, floored at 0. For
            // example, 1037 minus 1000 gives 37.
            int iNewKill = m_iAccumulationKill - GameManager.instance.TotalKill;
            if (0 > iNewKill)
            {
                iNewKill = 0;
            }

            GameManager.instance.TotalKill = m_iAccumulationKill;

            GameManager.instance.TotalHeadShot = m_iAccumulationHeadShot;
            
            // Per-set kill totals only receive this run's new kills, not the lifetime total.
            GameManager.instance.SetSetTotalKill(GameManager.instance.Set, iNewKill);
            GameManager.instance.HeadShotCombo = m_iHeadShotCombo;

            ResultGameData.iCountZombieKill = iNewKill;

            SetDaily(iNewKill);
        }
        else if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            GameManager.instance.HellGateBestScore = GameSet.instance.m_eHellScore.encValue;
            // This run's kills are added permanently to the saved GP.
            GameManager.instance.GpDissemination += m_iCurCountHellGateKill;

            SaveHellGateData();

            SetDaily(m_iCurCountHellGateKill);
        }
    }

    private void MissionFailed()
    {
        if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            // Hellgate runs do not fail outright; any zombies still visible are cleared and
            // credited, and then the run ends.
            HellgateAllKill();
        }
        else
        {
            m_bMissionFail = true;
            SetEnd();
        }
    }

    private void EndProcess()
    {
        if (0 == m_iInGameZombieCount)
        {
            if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
            {
                m_iCntHellWave++;
                // The wave counter is raised before the next stage loads, because GetStageName and
                // ReadXml both depend on it.
                SetHellGateNextStage();
            }
            else
            {
                MissionEndGame();
            }
        }
    }

    private void SetHellGateNextStage()
    {
        m_arrScriptZombieList.Clear();
        m_arrZombieUpdate.Clear();

        // The preloaded list is copied, as in Start, because the following LoadHellGateScript
        // clears the next-wave list in place.
        m_arrScriptZombieList = new ArrayList(m_arrHellGateNextZombieList);

        m_iInGameZombieCount = m_iCopyZombieCount;
        // Cleared so that the preload below can store the following wave's count.
        m_iCopyZombieCount = 0;
        
        LoadHellGateScript(GetStageName(m_iCntHellWave));

        // Each new wave also drops one item.
        Instantiate(arrRefItem[1]);

        // The hellgate flag makes CreateZombie pace spawns by the scripted time instead of one per
        // frame.
        StartCoroutine(CreateZombie(true));
    }

    private void SaveHellGateData()
    {
        ResultGameData.iCountZombieKill = m_iCurCountHellGateKill;
        ResultGameData.iCountZombieHeadShot = m_iCurCountHeadShot;
        ResultGameData.iCountHeadShotCombo = m_iMaxHeadShotCombo;

        ResultGameData.GunLevelUpItem = m_iGunLevelUpItem;

        ResultGameData.eGpDisseminationMode = m_eGpDissemination;
    }

    private void SetGunLevelUpItem(int iItem)
    {
        m_iGunLevelUpItem += iItem;
    }

    private void ClearHellItem()
    {
        // Destroys every object tagged Weapon, ItemShell or ItemHp.
        GameObject[] arrRefObject = GameObject.FindGameObjectsWithTag("Weapon");

        if (0 < arrRefObject.Length)
        {
            for (int i = 0; i < arrRefObject.Length; ++i)
            {
                Destroy(arrRefObject[i]);
            }
        }

        arrRefObject = GameObject.FindGameObjectsWithTag("ItemShell");

        if (0 < arrRefObject.Length)
        {
            for (int i = 0; i < arrRefObject.Length; ++i)
            {
                Destroy(arrRefObject[i]);
            }
        }

        arrRefObject = GameObject.FindGameObjectsWithTag("ItemHp");

        if (0 < arrRefObject.Length)
        {
            for (int i = 0; i < arrRefObject.Length; ++i)
            {
                Destroy(arrRefObject[i]);
            }
        }
    }

    private void MissionEndGame()
    {
        // SetEnd runs before SaveMissionGameData so that the saved totals and daily counts are in
        // place first.
        SetEnd();
        SaveMissionGameData();

        if (m_bMissionFail)
        {
            return;
        }

        m_objGameManager.SendMessage("EndGame", m_objGameManager);

        // Every tenth stage plays the boss-clear sound, except in the tutorial, which always uses
        // the normal clear sound.
        if (0 == GameManager.instance.Stage % BOSS_STAGE)
        {
            if (GameSet.STAGE_TUTORIAL)
            {
                audio.clip = m_sndClear;
            }
            else
            {
                audio.clip = m_sndBossClear;
            }
        }
        else
        {
            audio.clip = m_sndClear;
        }

        audio.Play();
    }

    private void SaveMissionGameData()
    {
        ResultGameData.iCountZombieKill = m_iCurCountMissionKill;
        ResultGameData.iCountZombieHeadShot = m_iCurCountHeadShot;
        ResultGameData.iCountHeadShotCombo = m_iMaxHeadShotCombo;

        // The streak at the end of the stage carries over to the next mission stage through
        // GameManager.
        GameManager.instance.m_iContinueHeadShotCombo = m_iHeadShotCombo;
    }

    private void AllKill()
    {
        for (int i = 0; i < this.transform.GetChildCount(); ++i)
        {
            GameObject objZombie = this.transform.GetChild(i).gameObject;
            ZombieScript zombieScript = objZombie.GetComponent("ZombieScript") as ZombieScript;

            if (false == zombieScript.OnHide())
            {
                // Only zombies that are not hidden are hit, with a value large enough to kill them
                // outright.
                zombieScript.HeadShot(10000);
            }
        }
    }

    private void HellgateAllKill()
    {
        // The fail flag is set first so that ZombieDead ignores any kill reports from the mass
        // kill below. The kills are credited manually afterwards.
        m_bMissionFail = true;

        // Visible zombies are counted before any are hit, so the count is not affected by the hits
        // changing their state.
        for (int i = 0; i < this.transform.GetChildCount(); ++i)
        {
            GameObject objZombie = this.transform.GetChild(i).gameObject;
            ZombieScript zombieScript = objZombie.GetComponent("ZombieScript") as ZombieScript;

            if (false == zombieScript.OnHide())
            {
                m_iHellgateEndZombieCount++;
            }
        }

        for (int i = 0; i < this.transform.GetChildCount(); ++i)
        {
            GameObject objZombie = this.transform.GetChild(i).gameObject;
            ZombieScript zombieScript = objZombie.GetComponent("ZombieScript") as ZombieScript;

            if (false == zombieScript.OnHide())
            {
                zombieScript.HeadShot(10000);
            }
        }

        for (int i = 0; i < m_iHellgateEndZombieCount; ++i)
        {
            m_iCurCountHellGateKill++;
            SetGpDissemination();
            m_iAccumulationKill++;
            // Each cleared zombie is credited as a body kill. For example, four visible zombies
            // add four kills, four GP steps and four 100-based score awards.
            SetHellGateScore(false);
        }

        m_iHellgateEndZombieCount = 0;

        SetEnd();

        // The fail popup opens only after SetEnd has saved the score and GP.
        PopUpManager.instance.AddPopUp(POPUP_CATEGORY.INGAME_FAIL, this.gameObject);
    }

    public void Bomb()
    {
        GameObject gObj = (GameObject)Instantiate(m_objEffBomb);
        // The explosion effect is removed after half a second.
        Destroy(gObj, 0.5f);

        m_bBomb = true;
        int iCount = 0;

        for (int i = 0; i < this.transform.GetChildCount(); ++i)
        {
            GameObject objZombie = this.transform.GetChild(i).gameObject;
            ZombieScript zombieScript = objZombie.GetComponent("ZombieScript") as ZombieScript;

            if (false == zombieScript.OnHide())
            {
                zombieScript.HeadShot(50000);
                iCount++;
            }
        }

        if (GameSet.instance.CanAchievement())
        {
            // The number of zombies hit by this bomb is reported for the grenade-kill achievement.
            ACHIEVEMENTINFO refTempAchievement = AchievementManager.instance.ReportGrenadeKill(iCount);
            if (null != refTempAchievement)
            {
                ResultGameData.bGrenadeKill = true;
            }
        }

        GameObject[] arrRefObject = GameObject.FindGameObjectsWithTag("Weapon");

        if (0 < arrRefObject.Length)
        {
            for (int i = 0; i < arrRefObject.Length; ++i)
            {
                // Weapons are told to destroy themselves through a message rather than being
                // destroyed here.
                arrRefObject[i].SendMessage("Destroy");
            }
        }
    }

    protected void BerserkBomb()
    {
        m_objGameManager.SendMessage("BombShake");

        for (int i = 0; i < this.transform.GetChildCount(); ++i)
        {
            GameObject objZombie = this.transform.GetChild(i).gameObject;
            ZombieScript zombieScript = objZombie.GetComponent("ZombieScript") as ZombieScript;

            if (BERSERK_BOMB_ARRANGE > zombieScript.transform.position.z &&
                 false == zombieScript.OnHide())
            {
                // The berserk blast uses a smaller hit value than the full bomb and is limited by
                // distance.
                zombieScript.HeadShot(500);
            }
        }
    }

    public IEnumerator ZombieBomb(Vector3 vPos, bool bHeadShot)
    {
        m_objGameManager.SendMessage("ZombieBombShake");

        // The effect is raised half a unit and drawn at twice its scale, centred on the given
        // position.
        vPos.y += 0.5f;
        
        GameObject gObj = (GameObject)Instantiate(m_objEffBomb, vPos, m_objEffBomb.transform.localRotation);

        Vector3 vScale = gObj.transform.localScale;
        vScale *= 2;
        gObj.transform.localScale = vScale;

        Destroy(gObj, 0.5f);

        for (int i = 0; i < this.transform.GetChildCount(); ++i)
        {
            GameObject gTemp = this.transform.GetChild(i).gameObject;
            ZombieScript tScript = gTemp.GetComponent("ZombieScript") as ZombieScript;

            if (false == tScript.OnHide())
            {
                if (bHeadShot)
                {
                    tScript.HeadShot(50f);
                    // After each zombie is hit, the coroutine waits one frame, so the chain
                    // spreads over several frames.
                    yield return null;
                }
                else
                {
                    tScript.Damage(50.0f);
                    yield return null;
                }
            }
        }

        yield return null;
    }

    private void ViewHeadShot()
    {
        if (m_bHeadShot)
        {
            // The text stays up for half a unit of zombie time, which runs faster when hellgate
            // speed is raised.
            if (m_fTimeHeadShot + 0.5f < m_fZombieTime)
            {
                m_bHeadShot = false;
                m_objTxtHeadShot.renderer.enabled = m_bHeadShot;
            }
        }
    }

    public float GetZombieTiem()
    {
        return m_fZombieTime;
    }


	// Update is called once per frame
	void Update() 
    {
        float fDeltaTime = Time.deltaTime;

        if (GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
        {
            // In hellgate mode the zombie clock runs faster by the zombie-berserk speed tier.
            m_fZombieTime += fDeltaTime * GameSet.instance.HELLGATE_ADDSPEED;
        }
        else
        {
            m_fZombieTime += fDeltaTime;
        }

        ViewHeadShot();

        if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            // Berserk timers advance with unscaled frame time, unlike the zombie clock.
            UpdateBerserkTime(fDeltaTime);
            UpdateBerserkZombieTime(fDeltaTime);
        }
	}

    private void UpdateBerserkTime(float fTime)
    {
        if (m_bBerserk)
        {
            m_fBerserkTime += fTime;

            // The icon gauge drains from full. For example, with a duration of 8 and 2 seconds
            // elapsed, the height is 0.75 * 182 = 136.5. m_bBerserk is only set after a level has
            // given a duration of at least 6, so the divisor is never zero here.
            float gaugeSize = (1.0f - (m_fBerserkTime / m_fMaxBerserkTime)) * MAX_GAUGESIZE;

            m_sprBerserkiConGauge.height = gaugeSize;

            Vector2 vSize = m_sprBerserkiConGauge.pixelDimensions;
            vSize.y = gaugeSize;
            m_sprBerserkiConGauge.pixelDimensions = vSize;

            m_sprBerserkiConGauge.SetLeftPixel();

            if (m_fMaxBerserkTime < m_fBerserkTime)
            {
                // When the timer runs out, the rage score is cleared and SetBerserk drops the
                // level back to none, restoring the normal input factor and an empty gauge.
                m_iBerserkScore = 0;
                m_fBerserkTime = 0.0f;

                m_bBerserk = false;

                SetBerserk();
            }
        }
    }

    private void UpdateBerserkZombieTime(float fTime)
    {
        if (m_bBerserkZombie)
        {
            m_fBerserkZombieTime += fTime;

            // The top zombie-berserk phase lasts three seconds. The meter then resets and
            // SetBerserkZombie returns the speed to normal.
            if (3.0f < m_fBerserkZombieTime)
            {
                m_fBerserkZombieTime = 0.0f;

                m_bBerserkZombie = false;
                m_iBerserkCount = 0;

                SetBerserkZombie();
            }
        }
    }

    private void InitZombieList(ref ArrayList arrZombieList)
    {
        arrZombieList.Clear();

        // One empty list is created per organ value 0..9, so ReadXml can index directly by organ.
        for (int i = 0; i < BOSS_STAGE; ++i)
        {
            arrZombieList.Add(new ArrayList());
        }
    }

    private void ClearArrayList(ref ArrayList arrClear)
    {
        for (int i = 0; i < arrClear.Count; ++i)
        {
            ArrayList arrTemp = (ArrayList)arrClear[i];

            if (0 == arrTemp.Count)
            {
                arrClear.Remove(arrTemp);
                // The index is stepped back because removal shifts the next element into this
                // slot. For example, [A, empty, empty, B] becomes [A, B] in one pass.
                --i;
            }
        }
    }

    private void LoadScript()
    {
        string strSet = GameManager.instance.Set.ToString();
        string strFileName = "Scripts/Game/Set" + strSet + "/Stage" + GameManager.instance.Stage;

        if (!GameSet.STAGE_TUTORIAL)
        {
            // Outside the tutorial, the daily event flag replaces the normal stage script with one
            // fixed script.
            if (GameManager.instance.ZooZooBubbleEventState)
                strFileName = "Scripts/Game/Set1/Stage31";
        }

        InitZombieList(ref m_arrScriptZombieList);

        m_iInGameZombieCount += ReadXml(strFileName, ref m_arrScriptZombieList);

        // Organ slots the script left empty are dropped, so CreateZombie only walks groups that
        // have zombies.
        ClearArrayList(ref m_arrScriptZombieList);
    }

    private string GetStageName(int iHellWave)
    {
        int iDifficult = iHellWave;

        // Wave indexes wrap every 20. For example, index 23 uses row 3, which is set 2 with one of
        // stages 7, 8, 9, 11 or 12.
        if (20 <= iDifficult)
        {
            iDifficult = iDifficult % 20;
        }

        HellGateSet = HellGateSetInfo[iDifficult, 0];
        // The integer overload excludes its upper bound, so this picks one of columns 1..5.
        int iRandStage = Random.RandomRange(1, 6);
        int iStage = HellGateSetInfo[iDifficult, iRandStage];

        string strFileName = "Scripts/Game/Set" + HellGateSet.ToString() + "/Stage" + iStage.ToString();
        m_strCurrentStageName = m_strNextStageName;
        // The label is "<set>-<stage>". The previous next label becomes the current one, matching
        // the one-ahead preload.
        m_strNextStageName = HellGateSet.ToString() + "-" + iStage.ToString();

        return strFileName;
    }

	private void LoadHellGateScript(string strFileName)
	{
		InitZombieList(ref m_arrHellGateNextZombieList);
		// The zombie count is kept separately until SetHellGateNextStage moves it into the live
		// count.
		m_iCopyZombieCount = ReadXml(strFileName, ref m_arrHellGateNextZombieList);
		ClearArrayList(ref m_arrHellGateNextZombieList);
	}

    private int ReadXml(string strFileName, ref ArrayList arrZombieList)
    {
        TextAsset textAsset = (TextAsset)Resources.Load(strFileName);
        // The script must exist as a TextAsset under Resources; Resources.Load returns null for a
        // missing path, and reading its text would then throw.
        string strScripts = textAsset.text;

        TinyXmlReader tinyXmlReader = new TinyXmlReader(strScripts);
        // Hellgate scaling uses the wave after m_iCntHellWave because scripts are preloaded one
        // wave ahead. While wave 1 is active, the next script is read with iLoadWave = 2.
        int iLoadWave = m_iCntHellWave + 1;

		int iCount = 0;

        while (tinyXmlReader.Read())
        {
            if (tinyXmlReader.tagName == "Zombie" && tinyXmlReader.isOpeningTag)
            {
                ZombieData tempData = new ZombieData();
				// Each opening Zombie tag counts as one zombie. The inner loop then reads its
				// child tags until the matching close.
				iCount += 1;

                while (tinyXmlReader.Read("Zombie"))
                {
                    if (tinyXmlReader.tagName == "organ" && tinyXmlReader.isOpeningTag)
                    {
                        tempData.iOrgan = System.Convert.ToInt32(tinyXmlReader.content);
                    }

                    if (tinyXmlReader.tagName == "group" && tinyXmlReader.isOpeningTag)
                    {
                        tempData.iGroup = System.Convert.ToInt32(tinyXmlReader.content);
                    }
                    if (tinyXmlReader.tagName == "id" && tinyXmlReader.isOpeningTag)
                    {
                        tempData.iId = System.Convert.ToInt32(tinyXmlReader.content);
                    }
                    if (tinyXmlReader.tagName == "Time" && tinyXmlReader.isOpeningTag)
                    {
                        tempData.fTime = (float)System.Convert.ToDouble(tinyXmlReader.content);

                        if (GameSet.GameMode == GAMEMODE.GAME_MISSION)
                        {
                            if (false == GameSet.instance.IsBossStage())
                            {
                                // Mission example: Set 2 Stage 15 uses LEVEL_VALENCE[1,1] = 0.25
                                // and MISSION_DIFFICULTY[1,2] = 0.4, so a time of 10 becomes 10 *
                                // 0.75 * 0.6 = 4.5. Boss stages keep the scripted value.
                                int iSet = GameManager.instance.Set - 1;
                                int iStageGroup = GameManager.instance.Stage / BOSS_STAGE;

                                int iMissionDifficult = GameManager.instance.Set;

                                if (3 <= iMissionDifficult)
                                {
                                    iMissionDifficult = 3;
                                }

                                tempData.fTime *= (1.0f - LEVEL_VALENCE[iSet, iStageGroup]);
                                tempData.fTime *= (1.0f - MISSION_DIFFICULTY[iSet, iMissionDifficult]);
                            }
                        }
                        else
                        {
                            int iIndexTemp = iLoadWave - 1;
                            // The level is capped at row 2. For example, loading for wave 4 uses
                            // row 2, whose 0.4 factor is followed by three 3% steps.
                            int iHellLevel = iIndexTemp;

                            if (MAX_HELL_LEVEL_VALENCESTAGE < iIndexTemp)
                            {
                                iHellLevel = MAX_HELL_LEVEL_VALENCESTAGE;
                            }

                            float fValence = HELLGATE_LEVEL_VALENCE[iHellLevel, 0];

                            if (1 < iLoadWave)
                            {
                                tempData.fTime *= fValence;

                                // The time is reduced by HELLGATE_TIME_DOWNPERCENT once per wave
                                // beyond the first. Example: loading for wave 2 (iLoadWave 2) gives
                                // a row-1 valence of 0.45 and one 3% step, so 10 becomes 10 * 0.45
                                // * 0.97 = 4.365.
                                for (int i = 1; i < iLoadWave; ++i)
                                {
                                    tempData.fTime *= (1.0f - HELLGATE_TIME_DOWNPERCENT);
                                }
                            }
                            else
                            {
                                tempData.fTime *= fValence;
                            }
                        }
                    }

                    if (tinyXmlReader.tagName == "PosX" && tinyXmlReader.isOpeningTag)
                    {
                        tempData.fPosX = (float)System.Convert.ToDouble(tinyXmlReader.content);
                    }
                    if (tinyXmlReader.tagName == "Speed" && tinyXmlReader.isOpeningTag)
                    {
                        tempData.fSpeed = (float)System.Convert.ToDouble(tinyXmlReader.content);

                        if (GameSet.GameMode == GAMEMODE.GAME_MISSION)
                        {
                            if (false == GameSet.instance.IsBossStage())
                            {
                                int iSet = GameManager.instance.Set - 1;
                                int iStageGroup = GameManager.instance.Stage / BOSS_STAGE;
                                int iMissionDifficult = GameManager.instance.Set;

                                if (3 <= iMissionDifficult)
                                {
                                    iMissionDifficult = 3;
                                }

                                tempData.fSpeed *= (1.0f - LEVEL_VALENCE[iSet, iStageGroup]);
                                tempData.fSpeed *= (1.0f - MISSION_DIFFICULTY[iSet, iMissionDifficult]);
                            }
                        }
                        else
                        {
                            int iIndexTemp = iLoadWave - 1;
                            int iHellLevel = iIndexTemp;

                            if (MAX_HELL_LEVEL_VALENCESTAGE < iIndexTemp)
                            {
                                iHellLevel = MAX_HELL_LEVEL_VALENCESTAGE;
                            }

                            float fValence = HELLGATE_LEVEL_VALENCE[iHellLevel, 1];

                            if (1 < iLoadWave)
                            {
                                tempData.fSpeed *= fValence;

                                // This loop is bounded by m_iCntHellWave, not iLoadWave, so speed
                                // gets one fewer HELLGATE_SPEED_DOWNPERCENT step than time gets
                                // time steps. For the wave-2 preload it runs zero times.
                                for (int i = 1; i < m_iCntHellWave; ++i)
                                {
                                    tempData.fSpeed *= (1.0f - HELLGATE_SPEED_DOWNPERCENT);
                                }
                            }
                            else
                            {
                                tempData.fSpeed *= fValence;
                            }
                        }
                    }
                    if (tinyXmlReader.tagName == "Move" && tinyXmlReader.isOpeningTag)
                    {
                        tempData.zMove = (ZOMBIE_MOVE)System.Convert.ToInt32(tinyXmlReader.content);
                    }

                    if (tinyXmlReader.tagName == "PosZ" && tinyXmlReader.isOpeningTag)
                    {
                        tempData.fPosZ = (float)System.Convert.ToDouble(tinyXmlReader.content);
                    }

                    if (tinyXmlReader.tagName == "AttackTime" && tinyXmlReader.isOpeningTag)
                    {
                        tempData.fAttackTime = (float)System.Convert.ToDouble(tinyXmlReader.content);
                    }

                    if (tinyXmlReader.tagName == "FlyHeight" && tinyXmlReader.isOpeningTag)
                    {
                        tempData.fFlyHeight = (float)System.Convert.ToDouble(tinyXmlReader.content);
                    }
                }

                // The key format must match the one CreateZombie builds to look up the prefab.
                string strKeyName = "g" + tempData.iGroup.ToString() + "i" + tempData.iId.ToString();

                if (false == m_arrRefZombie.ContainsKey(strKeyName))
                {
                    string strResource = "Game/ZombieTest/Group" + tempData.iGroup.ToString() + "/Zombie" + tempData.iId.ToString();
                    GameObject gObj = (GameObject)Resources.Load(strResource);
                    m_arrRefZombie.Add(strKeyName, gObj);
                }

                // iOrgan must be 0..9 to index a slot created by InitZombieList.
                ArrayList arrTemp = (ArrayList)arrZombieList[tempData.iOrgan];
                arrTemp.Add(tempData);
                arrZombieList[tempData.iOrgan] = arrTemp;
            }
        }

        return iCount;
    }

	private void ZombieList()
	{
		// With no queued group left, the group counter is not advanced.
		if (0 >= m_arrZombieUpdate.Count)
		{
			return;
		}

		if (1 <= m_arrZombieUpdate.Count)
		{
            if (GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
            {
                // In hellgate mode the group clock simply restarts; in mission mode the headshot
                // text is also hidden and a wave alert is shown.
                m_fZombieTime = 0.0f;
            }
            else
            {
        		m_fZombieTime = 0.0f;
                m_bHeadShot = false;
                m_objTxtHeadShot.renderer.enabled = false;
                
                if (false == GameSet.STAGE_TUTORIAL)
                {
                    GameObject g = PopUpManager.instance.AddPopUp(POPUP_CATEGORY.INGAME_ALERT, this.gameObject);
                    g.transform.parent = m_objUicamera.transform;
                    g.transform.localPosition = new Vector3(0.0f, 10.0f, 89.0f);

                    // The component is re-enabled so that Update resumes after the alert.
                    Resume();

                    m_objUicamera.SendMessage("SetAlertSound");
                }
            }
		}

        // The counter is raised before ViewOrganic broadcasts it, so the next group receives the
        // new index.
        m_iCountOrganic++;

		ViewOrganic();
	}

    protected void ChangeOrganic()
    {
        ArrayList arrTemp = (ArrayList)m_arrZombieUpdate[0];
        // Removes the group just revealed, leaving the next one at the front.
        m_arrZombieUpdate.Remove(arrTemp);

        if (GameSet.STAGE_TUTORIAL)
        {
            // In the tutorial, each revealed group advances the tutorial state.
            m_oTutorial.SendMessage("NextState");
        }
    }

	/// <summary>
	/// Instantiates every scripted zombie as a hidden child of this object and queues one
	/// GameObject group per spawn list. When done, it resets the clock and counter and reveals the
	/// first group through ViewOrganic.
	/// </summary>
	public IEnumerator CreateZombie(bool bHellGate = false)
    {        
	    for (int iList = 0; iList < m_arrScriptZombieList.Count; ++iList)
	    {
		    ArrayList arrTemp = (ArrayList)m_arrScriptZombieList[iList];
		    ArrayList arrUpdatTemp = new ArrayList();
		
		    for (int i = 0; i < arrTemp.Count; ++i)
		    {
			    ZombieData tempzombie = (ZombieData)arrTemp[i];
			    ZombieInfoData tempInfoData = GameManager.instance.GetZombieInfData(tempzombie.iGroup, tempzombie.iId);

                string strKeyName = "g" + tempzombie.iGroup.ToString() + "i" + tempzombie.iId.ToString();
			    GameObject gTemp = m_arrRefZombie[strKeyName];
			
			    Vector3 pos = gTemp.transform.position;

                float fRandom = Random.RandomRange(-1.0f, 1.0f);
                // Spawn x is random in -0.75..0.75; the tutorial uses the scripted PosX instead.
                pos.x = 0.75f * fRandom;

                if (GameSet.STAGE_TUTORIAL)
                {
                    pos.x = tempzombie.fPosX;
                }

			    GameObject tZombie = (GameObject)Instantiate(gTemp, pos, gTemp.transform.rotation);

                // Parenting under this object is what lets the child loops in AllKill, the bombs
                // and SetHellGateAniTime reach each zombie.
                tZombie.transform.parent = this.gameObject.transform;
			
			    tZombie.SendMessage("SetManager", this.GetComponent<ZombieManagerScript>());
			    tZombie.SendMessage("SetiD", tempzombie.iId);
			    tZombie.SendMessage("SetGroup", tempzombie.iGroup);
			    tZombie.SendMessage("SetOrganic", tempzombie.iOrgan);
			    tZombie.SendMessage("SetUser", m_objGameManager);
			    tZombie.SendMessage("ViewTime", tempzombie.fTime);

                tZombie.SendMessage("ChangeStageColor", GameSet.instance.ZombieChangeColor * GameSet.instance.RateZombieColor);

                // Stats from the info table apply only outside boss stages and to groups other
                // than 5; the others keep their prefab values.
                if (!GameSet.instance.IsBossStage() && tempzombie.iGroup != 5)
                {
                    if (GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
                    {
                        float fRate = 2.0f;

                        if (HELLGATEMODE.NORMAL == HellgateMode)
                        {
                            // Hellgate attack damage is multiplied by 1.5 in NORMAL mode and by 2
                            // otherwise. For example, a base of 10 becomes 15 or 20, truncated to
                            // an integer.
                            fRate = 1.5f;
                        }

                        tZombie.SendMessage("SetAttackDamage", (int)(tempInfoData.iAttackDamage * fRate));
                    }
                    else
                    {
                        tZombie.SendMessage("SetAttackDamage", tempInfoData.iAttackDamage);
                    }
			
                    tZombie.SendMessage("SetMove", tempInfoData.zMoveType);
                    tZombie.SendMessage("UpgradeEnergy", tempInfoData.iEnergy);
                    tZombie.SendMessage("SetAttackTime", tempInfoData.fAttackTime);
                    tZombie.SendMessage("SetMoveSpeed", tempInfoData.fMoveSpeed);
                    tZombie.SendMessage("SetEndZombieLine", tempInfoData.fEndZombieLine);
                }
			
			    if (tempzombie.zMove == ZOMBIE_MOVE.MOVE_FLY)
			    {
                    tZombie.SendMessage("SetFlyHeight", tempzombie.fFlyHeight);
			    }
			
			    if (false == m_arrRefMaterial.ContainsKey(strKeyName))
			    {
				    Transform[] AllData = tZombie.GetComponentsInChildren<Transform>();
				
				    foreach (Transform Obj in AllData)
				    {
					    if(Obj.renderer)
					    {
						    // Reading renderer.material gives this instance its own material copy.
						    // That copy is cached and shared by every later zombie of the same
						    // key.
						    m_arrRefMaterial.Add(strKeyName, Obj.renderer.material);
						    break;
					    }
				    }
			    }
			
			    Transform[] tAllData = tZombie.GetComponentsInChildren<Transform>();

                foreach (Transform Obj in tAllData)
			    {
				    if(Obj.renderer)
				    {
					    Obj.renderer.sharedMaterial = m_arrRefMaterial[strKeyName];
					    break;
				    }
			    }
			
			    // Zombies start hidden and are revealed by group through ViewOrganic.
			    tZombie.SendMessage("Hide");
			
			    arrUpdatTemp.Add(tZombie);

                if (bHellGate)
                {
                    // In hellgate mode each spawn waits its scripted time divided by 5000 times
                    // the wave number. For example, 4.365 in wave 2 waits about 0.00044 seconds.
                    yield return new WaitForSeconds((tempzombie.fTime / (5000.0f * m_iCntHellWave)));
                }
                else
                {
				    yield return new WaitForEndOfFrame();
                }
		    }

            m_arrZombieUpdate.Add(arrUpdatTemp);
	    }

		InitData();
		// Reveals the first queued group once all zombies exist.
		ViewOrganic();
    }

    protected void ViewOrganic()
    {
        if (0 < m_arrZombieUpdate.Count)
        {
            ArrayList arrTemp = (ArrayList)m_arrZombieUpdate[0];
            // The group counter for completion is the size of the group about to be revealed.
            m_iOraganicZombieCount = arrTemp.Count;

            for (int iArray = 0; iArray < m_arrZombieUpdate.Count; ++iArray)
            {
                ArrayList arrUpdatTemp = (ArrayList)m_arrZombieUpdate[iArray];

                for (int i = 0; i < arrUpdatTemp.Count; ++i)
                {
                    GameObject gZombieTemp = (GameObject)arrUpdatTemp[i];
                    // Every queued zombie, not only the front group, receives the current group
                    // index.
                    gZombieTemp.SendMessage("ViewOrganic", m_iCountOrganic);
                }
            }

            // The front group is removed after the broadcast, so the next ZombieList reveals the
            // following group.
            ChangeOrganic();
        }
    }

    public void SetHellgateBossPosition(Vector3 vPosition)
    {
        m_vBossPostion = vPosition;
    }

    /// <summary>
    /// Set number of the most recently chosen hellgate stage, written by GetStageName.
    /// </summary>
    public int HellGateSet = 0;
}
