/*
 * Runs the player's first-person view during a stage. Awake loads the chosen gun, the crosshair,
 * the stage background and the item counts, queues the intro popups and picks an input handler for
 * the platform. Each frame, Update runs UpdateGame, which animates crosshair recoil and turns
 * input into aim by rotating this transform within fixed angle limits. It also times bullet time
 * and decays camera shakes. Grenades and bullet-time charges are counted here, spent in
 * GameManager too and shown through UiScript, and hell-gate mode adds a separate per-run
 * allowance. Pause and Resume switch this component and the zombie manager off and on, and Resume
 * reloads the counts and shows the next queued popup.
 */
using UnityEngine;
using System.Collections;

public class FpsManagerScript : MonoBehaviour
{
    /// <summary>
    /// Signature of the per-frame input handler. SetInput stores UpdateIphone or UpdateKeyBoard in
    /// UpdateInput, and UpdateGame calls it outside the tutorial.
    /// </summary>
    private delegate void ProcessInput();

	/// <summary>
	/// Length of one bullet-time activation, compared against m_fBulletTime in UpdateBlitTime. That
	/// timer grows by GameSet.GetInputTime each frame, so the unit is whatever that call returns.
	/// </summary>
	const float BULLET_TIME = 8.0f;
	const float BOMB_TIME = 0.5f;
	const float FLARE_TIME = 4.0f;
	
	/// <summary>
	/// Aiming limits in Unity's 0–360 Euler range. Pitch may rise to 353.2 (6.8 degrees above
	/// level) or drop to 6.8, and yaw may turn left to 347.9 or right to 12.1. SpeedReturn scales
	/// the ease back to centre when there is no aim input.
	/// </summary>
	public const float UpRotateX = 353.2f;
	public const float DownRotateX = 6.8f;
	public const float LeftRotateY = 347.9f;
	public const float RightRotateY = 12.1f;
	public const float SpeedReturn = 5.0f;
	
	Color BOMB_COLOR = new Color(1.0f, 0.2f, 0.2f, 0f);
	
	public Camera UiCamera;
	UiScript m_oUiScript;
	
	public GameObject CrossHair;
	public GameObject CrossHair_ShotGun;
	
	/// <summary>
	/// Crosshair pieces found by child name in Awake. CrossHairFire pushes them outward and
	/// UpdateCrossFire eases them back at m_fCrossSpeed local units per second.
	/// </summary>
	GameObject m_gCrossHair;
	GameObject m_gCrossHair_Lt;
	GameObject m_gCrossHair_Rt;
	GameObject m_gCrossHair_Up;
	GameObject m_gCrossHair_Dn;
	bool	m_bCrossFire = false;
	float	m_fCrossSpeed = 0.0f;
	bool	m_bShotGunCheck = false;
	
	GameObject myGun;
	public GunScript m_sGunScript;
	
	public GameObject m_objEnd;
    public GameObject m_objReload;
	
	/// <summary>
	/// Copied from the option data by SetOption. It scales the key steps in KeyMove and the touch
	/// deltas in the touch handlers.
	/// </summary>
	float sensitivity;

	float m_fPreTilt = 0.0f;
	
	float m_fTime;
	
	float m_fShakeTime;
	
	public AudioClip sndDamage1;
	public AudioClip sndDamage2;
	public AudioClip[] sndMissionStart;
	public AudioClip sndMissionFailed;
	public AudioClip sndBlitTime;
	public AudioClip sndReload;
	public AudioClip sndButton_Ok;
	
	public AudioClip[] m_arrHellGateStart;

	public AudioClip m_sndBomb;
	
	public AudioClip[] m_sndHellGate;
	
	public AudioClip m_sndHellGateFail;
	
	/// <summary>
	/// Flipped by each Damage call, so hits alternate between the two damage clips.
	/// </summary>
	bool m_bDamage;
	
	/// <summary>
	/// Shake state shared by UpdateShake and the shake starters. Each starter sets the offset, the
	/// duration (m_fShakeTime) and the decay speed (m_fShakeDecrease), and zeroes m_fShakeElapsed.
	/// </summary>
	bool m_bShake;
	bool m_bShakeColor;
	float m_fShakeElapsed;
	Color m_cShakeColor = new Color();
	
	float m_fShakeDecrease;
	
	/// <summary>
	/// Queue of popups shown one at a time. AddPopUp appends without duplicates, SetPopUp shows and
	/// removes the head, and Resume calls SetPopUp again for the next one. The ArrayList holds the
	/// enum boxed.
	/// </summary>
	ArrayList m_arrPopUp = new ArrayList();
	
	/// <summary>
	/// Vertical lifts above m_vOffSetBase, in local units, for damage, bomb and boss shakes.
	/// BOMB_MOVE_DECREASE is how fast that lift shrinks per second.
	/// </summary>
	float DAMAGE_MOVE = 0.05f;
	float BOMB_MOVE = 0.2f;
	float BOSSSHAKE_MOVE = 0.06f;
	
	float BOMB_MOVE_DECREASE = 2.5f;
	
	public float BlitTimeIntensity = 0.5f;
	public int BlitTimeIterations = 1;
	public float BlitTimeSpread = 0.3f;
	public Color BLIT_COLOR = new Color(1.0f, 1.0f, 1.0f, 0f);
	bool m_bBlitTime = false;
	
	float m_fBulletTime;
	
	ZombieManagerScript m_sZombieManager;
	
	public GameObject	m_objTxtUpgrade;
	
	/// <summary>
	/// Grenades and bullet-time charges the player holds. Awake and Resume load them from
	/// GameManager, or from the tutorial count, and each use lowers them here and, outside the
	/// tutorial, in GameManager.
	/// </summary>
	int m_iBlitTime = 1;
	int m_iBomb = 1;
	
	protected bool m_bVibration = true;
	protected bool m_bVibrationReload = true;
	
	ProcessInput UpdateInput;
	
	/// <summary>
	/// Set when the app is sent to the background while not paused, so the next return to the
	/// foreground opens the pause popup.
	/// </summary>
	bool m_bOnApplicationPause;
	
	/// <summary>
	/// Set by EndGame and MissionFail. It stops UpdateGame's per-frame work and makes Damage ignore
	/// hits.
	/// </summary>
	bool m_bEnd = false;
	
	/// <summary>
	/// Rest local position captured in Awake. Every shake offsets from it and UpdateShake returns
	/// to it.
	/// </summary>
	protected Vector3 m_vOffSetBase;
	
	/// <summary>
	/// Finger ids of the current fire touch and aim touch. Both start at 0, so until touches are
	/// recorded, finger 0 matches both, and UpdateIphone tests the fire id first.
	/// </summary>
	int m_iTouchId_FIre = 0;
	int m_iTouchId_Move = 0;
	
	TextMesh m_tBerserkScore;

    /// <summary>
    /// True when the handler option is off. The gun is then mirrored and the screen halves swap,
    /// with aiming on the right and firing on the left.
    /// </summary>
    bool m_bLeftHandler = false;
	
	/// <summary>
	/// Current berserk level, set by SetBerserk. While it is not BerserkNon, kills show a bonus
	/// score, and in hell gate each shot replays the UI camera animation.
	/// </summary>
	BERSERK_MODE m_eBerserk = BERSERK_MODE.BerserkNon;

    /// <summary>
    /// Set by Pause and cleared by Resume. It blocks the item buttons and Quit, and makes
    /// OnApplicationPause only clear its flag.
    /// </summary>
    bool m_bPause = false;

    GameObject m_objBackGroud;

    /// <summary>
    /// TestStage uses these to override the set and stage, but only while GameManager.Test() also
    /// returns true.
    /// </summary>
    public bool m_bTest = false;
    public int m_iTestSet = 0;
    public int m_iTestStage = 0;

    float m_fAutoTime = 0;

    Vector2 m_vPrePos = new Vector2();

    /// <summary>
    /// Per-run allowances for hell-gate mode, loaded from GameSet in Awake. They cap the counts
    /// shown, and for grenades they stop Bomb once spent.
    /// </summary>
    int m_iHellGateBomb;
    int m_iHellGateBlitTime;

	/// <summary>
	/// Order matters here. The gun must exist before SetOption mirrors it, and TestStage must run
	/// before the tutorial and stage checks read Stage and Set. GameMode and STAGE_TUTORIAL must be
	/// set before SetStage reads them, and the hell-gate allowances must be loaded before
	/// SetBlitTime and SetBomb compare against them.
	/// </summary>
	void Awake()
    {
		GameSetting.instance.DestoryAd();
		// The prefab path comes from the selected gun name. The instance is parented here so it
		// follows the view rotation.
		GameObject resourceGun = (GameObject)Resources.Load("Game/Guns/"+GunManager.instance.GunName);		
		myGun = (GameObject)Instantiate(resourceGun);
		m_sGunScript = myGun.GetComponent<GunScript>();
		myGun.transform.parent = this.transform;

        // Three shotgun names get the four-corner crosshair and every other gun gets the
        // cross-shaped one. m_bShotGunCheck then selects the matching offsets in CrossHairFire and
        // UpdateCrossFire.
        if (GunManager.instance.GunName == "M870" || GunManager.instance.GunName == "SPAS-12" || GunManager.instance.GunName == "M1014")
        {
            m_bShotGunCheck = true;
            m_gCrossHair = (GameObject)Instantiate(CrossHair_ShotGun);
            m_gCrossHair.transform.parent = this.transform;
            m_gCrossHair_Lt = m_gCrossHair.transform.FindChild("CrossHair_leftdown").gameObject;
            m_gCrossHair_Rt = m_gCrossHair.transform.FindChild("CrossHair_leftup").gameObject;
            m_gCrossHair_Up = m_gCrossHair.transform.FindChild("CrossHair_rightup").gameObject;
            m_gCrossHair_Dn = m_gCrossHair.transform.FindChild("CrossHair_rightdown").gameObject;
        }
        else
        {
            m_gCrossHair = (GameObject)Instantiate(CrossHair);
            m_gCrossHair.transform.parent = this.transform;
            m_gCrossHair_Lt = m_gCrossHair.transform.FindChild("CrossHair_left").gameObject;
            m_gCrossHair_Rt = m_gCrossHair.transform.FindChild("CrossHair_right").gameObject;
            m_gCrossHair_Up = m_gCrossHair.transform.FindChild("CrossHair_up").gameObject;
            m_gCrossHair_Dn = m_gCrossHair.transform.FindChild("CrossHair_down").gameObject;

            m_bShotGunCheck = false;
        }
			
		// Time scale starts at 1 so that BlitTime, which refuses to start while the scale is below
		// 1, can be used.
		Time.timeScale = 1.0f;
		m_oUiScript = UiCamera.GetComponent<UiScript>();
        SetOption();
        m_bDamage = false;
		m_bBlitTime = false;
		m_bShake = false;
        m_bShakeColor = false;
        m_bPause = false;
		
		GameSet.instance.SetBlitTime(false);
		
		// Captured before any shake moves the object.
		m_vOffSetBase = this.transform.localPosition;
		
		m_sZombieManager = GameObject.Find("ZombieManager").GetComponent<ZombieManagerScript>();
		
		m_tBerserkScore = this.transform.FindChild("txtBonusScore").GetComponent<TextMesh>();
		GameManager.instance.SetView(m_tBerserkScore.gameObject, false);

        TestStage();

        GameSet.STAGE_TUTORIAL = false;
        bool bPopup = false;

        // The tutorial is recognised by its stage number. The sensitivity popup is queued only for
        // set 1, stage 1, outside the tutorial.
        if (GameSetting.TUTORIAL_GAMESTAGE == GameManager.instance.Stage)
		{
			GameSet.STAGE_TUTORIAL = true;
		}
        else if(1 == GameManager.instance.Stage && 1 == GameManager.instance.Set)
        {
        	bPopup = true;
        }
		
		// Hell gate always loads StageInfo for set 1, stage 1. Missions pass 0 and 0, which
		// SetStage ignores in favour of GameManager's set and stage.
		if(GameSetting.HELLGATE_GAMESTAGE == GameManager.instance.Stage)
		{
			GameSet.GameMode	= GAMEMODE.GAME_HELLGATE;
			SetStage(1, 1);
		}
		else
		{
			GameSet.GameMode	= GAMEMODE.GAME_MISSION;
			SetStage(0, 0);
		}
		
		m_iHellGateBomb		= GameSet.HELLGATE_BOMBCOUNT;
		m_iHellGateBlitTime	= GameSet.HELLGATE_BLITTIMECOUNT;
		
		m_oUiScript.SetObject();
		SetInput();
		
		// The tutorial ignores the player's saved counts and hands out the fixed tutorial count of
		// each item.
		if(false == GameSet.STAGE_TUTORIAL)
		{
			m_iBomb = GameManager.instance.Grenade;
			m_iBlitTime = GameManager.instance.BlitTime;
		}
		else
		{
			m_iBomb = GameSet.TUTORIAL_ITEMCOUNT;
			m_iBlitTime = GameSet.TUTORIAL_ITEMCOUNT;
		}
		
		SetBlitTime(m_iBlitTime);
		SetBomb(m_iBomb);
		
		GameSet.instance.Init();
		
		// Queue order is the zombie guide for this stage, then the mission view, then the optional
		// sensitivity and tutorial popups. Only the first is shown now.
		IndicatePopUp();
		AddPopUp(POPUP_CATEGORY.INGAME_VIEWMISSION);
        if (bPopup)
        {
            AddPopUp(POPUP_CATEGORY.INGAME_SENSITIVITY);
        }
		if(true == GameSet.STAGE_TUTORIAL)
		{
			AddPopUp(POPUP_CATEGORY.INGAME_TUTORIAL);
		}
		
		SetPopUp();
    }

    /// <summary>
    /// Starts the background music through UiScript, then the stage-start clip.
    /// </summary>
    void Start()
    {
        m_oUiScript.SendMessage("StartBackSound");

		PlayStartSound();
    }
	
	/// <summary>
	/// Hell gate picks any clip from m_arrHellGateStart. In missions the last sndMissionStart clip
	/// is kept for the event state, because the int overload of Random.RandomRange excludes its
	/// upper bound. With four clips the normal draw yields index 0 to 2, and index 3 plays only
	/// when ZooZooBubbleEventState is set outside the tutorial.
	/// </summary>
	void PlayStartSound()
	{
        if(GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            int iRandom = Random.RandomRange(0, m_arrHellGateStart.Length);

            Camera.main.audio.clip = m_arrHellGateStart[iRandom];
            Camera.main.audio.Play();
        }
        else
        {
            if(false == GameSet.STAGE_TUTORIAL &&
            	GameManager.instance.ZooZooBubbleEventState)
            {
            	Camera.main.audio.clip = sndMissionStart[sndMissionStart.Length-1];
            }
            else
            {
	            int iRandom = Random.RandomRange(0, sndMissionStart.Length-1);
	
	            Camera.main.audio.clip = sndMissionStart[iRandom];
            }
            Camera.main.audio.Play();
        }		
	}
	
	/// <summary>
	/// Overrides GameManager's stage and set with the inspector values, but only when GameManager's
	/// test mode is on and m_bTest is ticked.
	/// </summary>
	void TestStage()
	{
		if (GameManager.instance.Test() && m_bTest)
		{
			GameManager.instance.Stage = m_iTestStage;
			GameManager.instance.Set = m_iTestSet;			
		}
	}
	
	/// <summary>
	/// Appends unless that category is already waiting, so a category queued twice is shown once.
	/// </summary>
	void AddPopUp(POPUP_CATEGORY ePopUp)
	{
		if(false == m_arrPopUp.Contains(ePopUp))
		{
			m_arrPopUp.Add(ePopUp);
		
		}				
	}
	
	/// <summary>
	/// Shows only the head of the queue and does nothing on an empty queue. The mission view is
	/// placed at the UI camera's origin and re-enables this component. The tutorial popup is linked
	/// to the zombie manager and this object, set to its start state and advanced once, so it
	/// drives play while UpdateGame skips normal input.
	/// </summary>
	void SetPopUp()
	{
		if(0 < m_arrPopUp.Count)
		{
			// The boxed enum is unboxed through int before being cast back.
			POPUP_CATEGORY ePopUp = (POPUP_CATEGORY)((int)m_arrPopUp[0]);
			m_arrPopUp.RemoveAt(0);
			
			GameObject objPopUp = PopUpManager.instance.CreatePopUp(ePopUp, this.gameObject, string.Empty);
			
			if(POPUP_CATEGORY.INGAME_VIEWMISSION == ePopUp)
			{
				objPopUp.transform.parent = UiCamera.transform;
				objPopUp.transform.localPosition = Vector3.zero;
				
				this.enabled = true;
			}
			
			if(POPUP_CATEGORY.INGAME_TUTORIAL == ePopUp)
			{
				objPopUp.SendMessage("SetZombieManager", m_sZombieManager.gameObject);
				objPopUp.SendMessage("SetState", TUTORIAL.TUTORIAL_START);
				m_sZombieManager.SendMessage("SetTutorial", objPopUp);
				objPopUp.SendMessage("NextState");
				objPopUp.SendMessage("SetControl", this.gameObject);		
			}
		}
	}
	
    /// <summary>
    /// Reads Resources/Scripts/StageInfo and builds the background for the current stage. The
    /// lookup id is stage + (set − 1) × GameSetting.MAX_GAMESTAGE, so set 1, stage 4 gives id 4,
    /// and set 2, stage 4 gives MAX_GAMESTAGE + 4. The tutorial forces stage 1, hell gate uses the
    /// passed set and stage, and with no matching entry texture number 1 is used.
    /// </summary>
    void SetStage(int iHellSet = 0,int iHellStage = 0)
	{
		TextAsset asSetInfo = (TextAsset)Resources.Load("Scripts/StageInfo");
        TinyXmlReader tWork = new TinyXmlReader(asSetInfo.text);
        int iSet = GameManager.instance.Set;
        int iStage = GameManager.instance.Stage;

		if(true == GameSet.STAGE_TUTORIAL)
		{
			iStage = 1;
		}
        
        if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            iSet = iHellSet;
            iStage = iHellStage;
        }

        iStage = iStage + ((iSet - 1) * GameSetting.MAX_GAMESTAGE);

        int iTextureNumber = 1;
        bool bSetOn = false;

        int iR = 0;
        int iG = 0;
        int iB = 0;

        float fZombieRate = 1.0f;

        while (tWork.Read())
        {
            // bSetOn resets at each StageInfo block and turns on once its id matches. Only tags
            // after the id inside the matching block are read, so a Texture tag placed before the
            // id is skipped.
            if (tWork.tagName == "StageInfo" && tWork.isOpeningTag)
            {
                bSetOn = false;
                while (tWork.Read("StageInfo"))
                {
                    if (tWork.tagName == "id" && tWork.isOpeningTag)
                    {
                        // Convert.ToInt32 throws on a non-numeric id, which ends stage setup.
                        int iGet = System.Convert.ToInt32(tWork.content);
                        if (iStage == iGet)
                        {
                            bSetOn = true;
                        }
                    }

                    if (bSetOn)
                    {
                        if (tWork.tagName == "Texture" && tWork.isOpeningTag)
                        {
                            iTextureNumber = System.Convert.ToInt32(tWork.content);
                        }

                        if (tWork.tagName == "r" && tWork.isOpeningTag)
                        {
                            iR = System.Convert.ToInt32(tWork.content);
                        }
                        if (tWork.tagName == "g" && tWork.isOpeningTag)
                        {
                            iG = System.Convert.ToInt32(tWork.content);
                        }
                        if (tWork.tagName == "b" && tWork.isOpeningTag)
                        {
                            iB = System.Convert.ToInt32(tWork.content);
                        }
                        if (tWork.tagName == "ZombieRate" && tWork.isOpeningTag)
                        {
                            fZombieRate = (float)System.Convert.ToDouble(tWork.content);
                        }
                    }
                }
            }
        }

        // Removes any earlier background so a second SetStage call does not leave two.
        if (m_objBackGroud)
        {
            Destroy(m_objBackGroud);
        }

        string sBackground = string.Empty;
        string sBackgroundTexture = string.Empty;

        if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            // Hell gate uses its own prefab and applies the fixed BackGround03 texture to the L, C
            // and R panels under BackGroundPosition/BackGroundH11.
            sBackground = "Game/HellGate";
            sBackgroundTexture = "Textures/BackGround/BackGround03";

            m_objBackGroud = (GameObject)Instantiate(Resources.Load(sBackground));
            m_objBackGroud.name = "HellGateBack";
			
			GameObject objBackGroud = m_objBackGroud.transform.FindChild("BackGroundPosition").transform.FindChild("BackGroundH11").gameObject;

			objBackGroud.transform.FindChild("L").renderer.material.mainTexture = (Texture2D)Resources.Load(sBackgroundTexture);
			objBackGroud.transform.FindChild("C").renderer.material.mainTexture = (Texture2D)Resources.Load(sBackgroundTexture);
			objBackGroud.transform.FindChild("R").renderer.material.mainTexture = (Texture2D)Resources.Load(sBackgroundTexture);
        }
        else
        {
        	if(true == GameSet.STAGE_TUTORIAL)
        	{
            	sBackground = "Game/BackGround/BackGround02";
            	sBackgroundTexture = "Textures/BackGround/BackGround02";
        	}
        	else
        	{
	            // Texture numbers are padded to two digits, so 3 loads BackGround03 and 12 loads
	            // BackGround12. The prefab and the texture share that number.
	            string strBackNumber = string.Format("{0:00}", iTextureNumber);
	
	            sBackground = "Game/BackGround/BackGround" + strBackNumber;
	            sBackgroundTexture = "Textures/BackGround/BackGround" + strBackNumber;
        	}

            m_objBackGroud = (GameObject)Instantiate(Resources.Load(sBackground));
			
			m_objBackGroud.transform.FindChild("L").renderer.material.mainTexture = (Texture2D)Resources.Load(sBackgroundTexture);
			m_objBackGroud.transform.FindChild("C").renderer.material.mainTexture = (Texture2D)Resources.Load(sBackgroundTexture);
			m_objBackGroud.transform.FindChild("R").renderer.material.mainTexture = (Texture2D)Resources.Load(sBackgroundTexture);
        }
    }

    /// <summary>
    /// iPhone and Android both use the touch handler UpdateIphone. Any other platform uses keyboard
    /// input.
    /// </summary>
    void SetInput()
    {
        UpdateInput = (ProcessInput)UpdateKeyBoard;

        if (PLATFORM.IPHONE == GameSetting.instance.APPLICATION_PLATFORM)
        {
            UpdateInput = (ProcessInput)UpdateIphone;
        }
        else if (PLATFORM.ANDROID == GameSetting.instance.APPLICATION_PLATFORM)
        {
            UpdateInput = (ProcessInput)UpdateIphone;
        }
        else
        {
            UpdateInput = (ProcessInput)UpdateKeyBoard;
        }
    }
	
	/// <summary>
	/// Queues a one-time enemy guide for the stages of set 1 and set 2 listed below, with the boss
	/// guide for stages 10, 20 and 30 of set 1. Any other stage or set queues nothing, because
	/// POPUP_NULL is filtered out.
	/// </summary>
	void IndicatePopUp()
	{
		if(1 == GameManager.instance.Set)
		{
			POPUP_CATEGORY ePopUp = POPUP_CATEGORY.POPUP_NULL;
			
			switch(GameManager.instance.Stage)
			{
			case 3://점핑좀비
				ePopUp = POPUP_CATEGORY.POPUP_JUMPZOMBIEGUIDE;
				break;
			case 4://개좀비
				ePopUp = POPUP_CATEGORY.POPUP_DOGZOMBIEGUIDE;
				break;
			case 5://방패좀비
				ePopUp = POPUP_CATEGORY.POPUP_SHIELDZOMBIEGUIDE;
				break;
			case 8:
				ePopUp = POPUP_CATEGORY.POPUP_SPEEDCHANGEZOMBIEGUIDE;
				break;
				
			case 10:
			case 20:
			case 30://보스몹 
				ePopUp = POPUP_CATEGORY.POPUP_BOSSGUIDE;
				break;
				
			case 11://박쥐좀비
				ePopUp = POPUP_CATEGORY.POPUP_BATZOMBIEGUIDE;
				break;
			case 13://사이드무브  좀비
				ePopUp = POPUP_CATEGORY.POPUP_SIDEMOVEZOMBIEGUIDE;
				break;
				
			case 15://투척좀비
				ePopUp = POPUP_CATEGORY.POPUP_THROWZOMBIEGUIDE;
				break;
			
			case 23://연속점핑좀비
				ePopUp = POPUP_CATEGORY.POPUP_ONEJUMPZOMBIEGUIDE;
				break;
			}
			
			if(POPUP_CATEGORY.POPUP_NULL != ePopUp)
			{
				AddPopUp(ePopUp);
			}
		}
		else if(2 == GameManager.instance.Set)
		{
			POPUP_CATEGORY ePopUp = POPUP_CATEGORY.POPUP_NULL;
			
			switch(GameManager.instance.Stage)
			{
			case 1:
				ePopUp = POPUP_CATEGORY.POPUP_BUMBZOMBIEGUIDE;
				break;
			}
			
			if(POPUP_CATEGORY.POPUP_NULL != ePopUp)
			{
				AddPopUp(ePopUp);
			}
		}
	}
	
	/// <summary>
	/// Undoes Pause and reloads whatever a popup may have changed: item counts from GameManager
	/// (purchases included), the UI language and the options. GameSet's bullet-time flag is
	/// reapplied from m_bBlitTime, then the next queued popup, if any, is shown.
	/// </summary>
	void Resume()
	{		
        m_bPause = false;
		GameSetting.instance.DestoryAd();
		this.enabled = true;
		m_sZombieManager.enabled = true;
		UiCamera.SendMessage("SetLanguage");
		
		m_iBomb = GameManager.instance.Grenade;
		m_iBlitTime = GameManager.instance.BlitTime;

		SetBomb(m_iBomb);
		SetBlitTime(m_iBlitTime);
		
		GameSet.instance.SetBlitTime(m_bBlitTime);
		SetOption();
		
		SetPopUp();
	}
	
	/// <summary>
	/// Stops this component's Update and the zombie manager, and ends firing so the gun does not
	/// keep shooting while paused.
	/// </summary>
	void Pause()
	{
        m_bPause = true;
		this.enabled = false;
		m_sZombieManager.enabled = false;
		
		m_sGunScript.EndFire();
	}
	
	/// <summary>
	/// Recoil kick. The shotgun pieces jump to the corners at (±4, ±4) and the cross pieces to ±3
	/// on their axis, and UpdateCrossFire pulls them in at 5 units per second. In hell gate with
	/// berserk active, each shot restarts the UI camera animation.
	/// </summary>
	public void CrossHairFire()
	{
		if(m_bShotGunCheck)
		{
			Vector3 vLeftPos = m_gCrossHair_Lt.transform.localPosition;
			vLeftPos.x = -4.0f;
			vLeftPos.y = -4.0f;
			m_gCrossHair_Lt.transform.localPosition = vLeftPos;
			
			Vector3 vRightPos = m_gCrossHair_Rt.transform.localPosition;
			vRightPos.x = 4.0f;
			vRightPos.y = 4.0f;
			m_gCrossHair_Rt.transform.localPosition = vRightPos;
			
			Vector3 vUpPos = m_gCrossHair_Up.transform.localPosition;
			vUpPos.x = -4.0f;
			vUpPos.y = 4.0f;
			m_gCrossHair_Up.transform.localPosition = vUpPos;
			
			Vector3 vDnPos = m_gCrossHair_Dn.transform.localPosition;
			vDnPos.x = 4.0f;
			vDnPos.y = -4.0f;
			m_gCrossHair_Dn.transform.localPosition = vDnPos;		
		}
		else
		{
			Vector3 vLeftPos = m_gCrossHair_Lt.transform.localPosition;
			vLeftPos.x = -3.0f;
			m_gCrossHair_Lt.transform.localPosition = vLeftPos;

			Vector3 vRightPos = m_gCrossHair_Rt.transform.localPosition;
			vRightPos.x = 3.0f;
			m_gCrossHair_Rt.transform.localPosition = vRightPos;

			Vector3 vUpPos = m_gCrossHair_Up.transform.localPosition;
			vUpPos.y = 3.0f;
			m_gCrossHair_Up.transform.localPosition = vUpPos;

			Vector3 vDnPos = m_gCrossHair_Dn.transform.localPosition;
			vDnPos.y = -3.0f;
			m_gCrossHair_Dn.transform.localPosition = vDnPos;		
		}
		
		m_fCrossSpeed = 5.0f;
		m_bCrossFire = true;
		
		if(GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
		{		
			if(BERSERK_MODE.BerserkNon != m_eBerserk)
			{
				UiCamera.animation.Stop();
				UiCamera.animation.Play();
			}
		}
	}
	
	/// <summary>
	/// All pieces move by the same fMove, but only the left piece's x decides when to stop. Once it
	/// passes its rest value, every piece snaps to rest and the animation ends. For the cross,
	/// going from −3 to −1.5 takes 1.5 / 5 = 0.3 s, about 0.083 per frame at 60 fps. For the
	/// shotgun, going from −4 to −3 takes 0.2 s and the pieces rest at the ±3 corners.
	/// </summary>
	public void UpdateCrossFire(float fTime)
	{
		if(m_bCrossFire)
		{
			bool bEnd = false;
			
			float fMove = m_fCrossSpeed * fTime;

			Vector3 vLeftPos = m_gCrossHair_Lt.transform.localPosition;
			vLeftPos.x += fMove;
			
			if(m_bShotGunCheck)
			{
				vLeftPos.y += fMove;
				if(-3.0f < vLeftPos.x)
				{
					bEnd = true;
				}

				Vector3 vRightPos = m_gCrossHair_Rt.transform.localPosition;
				vRightPos.x -= fMove;
				vRightPos.y -= fMove;
				
				Vector3 vUpPos = m_gCrossHair_Up.transform.localPosition;
				vUpPos.x += fMove;
				vUpPos.y -= fMove;
				
				Vector3 vDnPos = m_gCrossHair_Dn.transform.localPosition;
				vDnPos.x -= fMove;
				vDnPos.y += fMove;

				if(true == bEnd)
				{
					vLeftPos.x = -3.0f;
					vLeftPos.y = -3.0f;
					
					vRightPos.x = 3.0f;
					vRightPos.y = 3.0f;
					
					vUpPos.x = -3.0f;
					vUpPos.y = 3.0f;
					
					vDnPos.x = 3.0f;
					vDnPos.y = -3.0f;					
					
					m_bCrossFire = false;
				}
				
				m_gCrossHair_Lt.transform.localPosition = vLeftPos;
				
				
				m_gCrossHair_Rt.transform.localPosition = vRightPos;
				
				
				m_gCrossHair_Up.transform.localPosition = vUpPos;
				
				
				m_gCrossHair_Dn.transform.localPosition = vDnPos;
				
			}
			else
			{
				if(-1.5f < vLeftPos.x)
				{
					bEnd = true;
				}

				Vector3 vRightPos = m_gCrossHair_Rt.transform.localPosition;
				vRightPos.x -= fMove;
				
				Vector3 vUpPos = m_gCrossHair_Up.transform.localPosition;
				vUpPos.y -= fMove;
				
				Vector3 vDnPos = m_gCrossHair_Dn.transform.localPosition;
				vDnPos.y += fMove;

				if(true == bEnd)
				{
					vLeftPos.x = -1.5f;
					vRightPos.x = 1.5f;
					vUpPos.y = 1.5f;
					vDnPos.y = -1.5f;

					m_bCrossFire = false;
				}
				
				m_gCrossHair_Lt.transform.localPosition = vLeftPos;
				
				
				m_gCrossHair_Rt.transform.localPosition = vRightPos;
				
				
				m_gCrossHair_Up.transform.localPosition = vUpPos;
				
				
				m_gCrossHair_Dn.transform.localPosition = vDnPos;
			}
		}
	}
	
	/// <summary>
	/// Updates the bullet-time display. The shown count is capped at GameSetting.MAXVIEW_BLITTIME.
	/// The shown hell-gate count is the smaller of that capped count and the remaining allowance,
	/// so holding 7 with an allowance of 3 shows 3, and holding 2 shows 2. The button hides at zero
	/// or below, and the tutorial always shows the fixed count and leaves the hell-gate display as
	/// it was.
	/// </summary>
	public void SetBlitTime(int iBlitTime)
	{
		if(true == GameSet.STAGE_TUTORIAL)
		{
			m_oUiScript.SetViewBlit(true);
			
			m_oUiScript.SetBlitTime(GameSet.TUTORIAL_ITEMCOUNT);
			
			return;
		}
		
		int iCount = iBlitTime;
		
		if(GameSetting.MAXVIEW_BLITTIME < iCount)
		{
			iCount = GameSetting.MAXVIEW_BLITTIME;
		}
		
		m_oUiScript.SetBlitTime(iCount);
		
		int iHellGateCount = m_iHellGateBlitTime;
		
		if(iCount <= iHellGateCount)
		{
			iHellGateCount = iCount;
		}
		
		m_oUiScript.SetHellGateBlitTime(iHellGateCount);
		
		if(0 >= iCount)
		{
			m_oUiScript.SetViewBlit(false);
		}
		else
		{
			m_oUiScript.SetViewBlit(true);
		}
	}
	
	/// <summary>
	/// Works like SetBlitTime for grenades, capped at GameSetting.MAXVIEW_BOMB and compared against
	/// m_iHellGateBomb.
	/// </summary>
	public void SetBomb(int iBomb)
	{
		if(true == GameSet.STAGE_TUTORIAL)
		{
			m_oUiScript.SetViewBomb(true);			
			
			m_oUiScript.SetBomb(GameSet.TUTORIAL_ITEMCOUNT);
			
			return;
		}
		
		int iCount = iBomb;
		
		if(GameSetting.MAXVIEW_BOMB < iCount)
		{
			iCount = GameSetting.MAXVIEW_BOMB;
		}
		
		m_oUiScript.SetBomb(iCount);
		
		int iHellGateCount = m_iHellGateBomb;
		
		if(iCount <= iHellGateCount)
		{
			iHellGateCount = iCount;
		}
		
		m_oUiScript.SetHellGateBomb(iHellGateCount);
		
		if(0 >= iCount)
		{
			m_oUiScript.SetViewBomb(false);
		}
		else
		{
			m_oUiScript.SetViewBomb(true);
		}
	}
		
	/// <summary>
	/// Applies the saved options. The gun's x scale is positive for the default handler and
	/// negative otherwise, which mirrors the model. Taking the absolute value first keeps repeated
	/// calls, such as the one in Resume, from flipping it back. The UI camera then applies its own
	/// options.
	/// </summary>
	protected void SetOption()
	{
		OptionData data = GameManager.instance.optionData;
		
		sensitivity = data.GameSensitivity;

		m_bVibration = data.GameVibration;
		
		m_bVibrationReload = data.GameVibrationReload;
		
		Vector3 vScale = myGun.transform.localScale;
		float fX = vScale.x;
		fX = Mathf.Abs(fX);
		
		if(data.GameHandler)
		{
			vScale.x = fX;
            m_bLeftHandler = false;
		}
		else
		{
			vScale.x = -fX;
            m_bLeftHandler = true;
		}

		myGun.transform.localScale = vScale;
		
		UiCamera.SendMessage("SetOption"); 
	}
	
	/// <summary>
	/// Berserk levels index m_sndHellGate, BERSERK_DAMAGE and BERSERK_RATE by their enum value, so
	/// each array needs an entry for every level used. Going back to BerserkNon plays the fail
	/// sound and passes zero damage and rate to the gun.
	/// </summary>
	void SetBerserk(BERSERK_MODE eBerserk)
	{
		m_eBerserk = eBerserk;
		
		switch(eBerserk)
		{
		case BERSERK_MODE.BerserkNon:
			audio.PlayOneShot(m_sndHellGateFail);
			
			m_sGunScript.SetBerserk(eBerserk, 0.0f, 0.0f);
			
			break;
		default: 
			audio.PlayOneShot(m_sndHellGate[(int)eBerserk]);
			
			m_sGunScript.SetBerserk(eBerserk, GameSetting.instance.BERSERK_DAMAGE[(int)eBerserk], GameSetting.instance.BERSERK_RATE[(int)eBerserk]);
			break;
		}
	}
	
	/// <summary>
	/// Restores time, stops this component's Update, tells the gun the game ended, moves the end
	/// object to z = 89 in front of the view and queues the end popup.
	/// </summary>
	void EndGame()
	{
		Time.timeScale = 1.0f;

		SetScript(false);
		
		myGun.SendMessage("EndGame");
		
		m_objEnd.transform.localPosition = new Vector3(0.0f, 0.0f, 89.0f);
		
		m_bEnd = true;
		
		PopUpManager.instance.AddPopUp(POPUP_CATEGORY.INGAME_END, this.gameObject);
	}
	
	/// <summary>
	/// Plays the failure clip and marks the game ended. Only mission mode queues the fail popup.
	/// This component stays enabled, but UpdateGame returns early from now on.
	/// </summary>
	void MissionFail()
	{
        audio.clip = sndMissionFailed;
		audio.Play();

        if (GAMEMODE.GAME_MISSION == GameSet.GameMode)
        {
            PopUpManager.instance.AddPopUp(POPUP_CATEGORY.INGAME_FAIL, this.gameObject);
        }
		
		m_bEnd = true;
	}
	
	/// <summary>
	/// Spawns the upgrade text and destroys it after 0.7 seconds.
	/// </summary>
	void Upgrade()
	{
		GameObject objUpgrade = (GameObject)Instantiate(m_objTxtUpgrade);
		
		Destroy(objUpgrade, 0.7f);
	}
	
	public void SetEffectDamage(bool bEffect)
	{
		m_sGunScript.SetEffectDamage(bEffect);
	}
	
	/// <summary>
	/// Ignored once the game has ended. Otherwise it plays the alternating hit sound, vibrates if
	/// enabled, passes the hit to the gun and starts a 0.5 s shake. The view jumps 0.05 above rest
	/// and decays at 2.5 per second, so the motion fades within about 0.02 s while the shake state
	/// runs the full 0.5 s.
	/// </summary>
	public void Damage(float fDamage, Vector3 vPos, ZOMBIEGROUP eZombie)
	{
		if(m_bEnd) return;

		if(m_bDamage)
		{
			audio.clip = sndDamage1;
		}
		else
		{
			audio.clip = sndDamage2;
		}
		m_bDamage = !m_bDamage;

		audio.Play();
		
		if(m_bVibration)
		{
			iPhoneUtils.Vibrate();
		}
		
		m_sGunScript.Damage(fDamage, vPos, eZombie);
		
		m_bShake = true;
		m_fShakeTime = 0.5f;
		m_fShakeDecrease = BOMB_MOVE_DECREASE;
		
		Vector3 vShakeLocalPos = m_vOffSetBase;
		vShakeLocalPos.y += DAMAGE_MOVE;
		this.transform.localPosition = vShakeLocalPos;
		
		m_fShakeElapsed = 0.0f;
	}
	
	/// <summary>
	/// During berserk, shows the kill's score as "+N" and restarts its animation. In mission mode
	/// the gun is told about each kill.
	/// </summary>
	void IncreseZombieKill(int iScore)
	{
		if(m_eBerserk != BERSERK_MODE.BerserkNon)
		{
			GameManager.instance.SetView(m_tBerserkScore.gameObject, true);
			m_tBerserkScore.text = "+"+iScore.ToString();
			m_tBerserkScore.animation.Stop();
			m_tBerserkScore.animation.Play();
		}
		
		if(GAMEMODE.GAME_MISSION == GameSet.GameMode)
		{		
			myGun.SendMessage("IncreseKill");
		}
	}
	
	void SetScript(bool bOn)
	{
		this.enabled = bOn;
	}
	
	/// <summary>
	/// A request to show the bomb indicator goes through only if grenades remain and, in hell gate,
	/// the run allowance is above zero. A request to hide always goes through.
	/// </summary>
	public void IndicateBomb(bool bOn)
	{			
		if(bOn)
		{
			if(GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
			{
				if(0 >= m_iHellGateBomb)
				{
					return;
				}
			}
			
			if(0 < m_iBomb)
			{		
				UiCamera.SendMessage("IndicateBomb", bOn);
			}
		}
		else
		{
			UiCamera.SendMessage("IndicateBomb", bOn);
		}

	}
	
	/// <summary>
	/// Opens the pause popup with this object as owner. Hell gate also sends the current hell-gate
	/// score for display.
	/// </summary>
	void BtnPause()
	{
        GameObject objPause = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.GAMEPAUSE, this.gameObject, string.Empty);

        if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            objPause.SendMessage("SetCount", GameManager.instance.CurrentHellGateScore);
        }
	}
	
	/// <summary>
	/// m_fTime keeps counting after the game ends. Otherwise each frame runs crosshair recoil, then
	/// input (skipped in the tutorial, where the tutorial popup drives play), then the bullet-time
	/// timer, then shake decay.
	/// </summary>
	void UpdateGame()
	{
		m_fTime += Time.deltaTime;

		if(m_bEnd)
		{
			return;
		}
		
		float fDeltaTime = Time.deltaTime;
		
		UpdateCrossFire(fDeltaTime);

        if (false == GameSet.STAGE_TUTORIAL)
        {
            UpdateInput();
        }
		UpdateBlitTime();
		
		UpdateShake();
	}
	
	/// <summary>
	/// With GameSet.AUTOTEST set, once per second it triggers the zombie manager's bomb and hits
	/// every ItemShell, without spending grenades.
	/// </summary>
	void Update()
	{
		UpdateGame();

        if (GameSet.AUTOTEST)
        {
            m_fAutoTime += Time.deltaTime;
            if (1.0f < m_fAutoTime)
            {
                m_sZombieManager.Bomb();
                GameObject[] objItemShell = GameObject.FindGameObjectsWithTag("ItemShell");

                if (0 < objItemShell.Length)
                {
                    for (int i = 0; i < objItemShell.Length; i++)
                    {
                        m_sGunScript.HitItemShell(objItemShell[i]);
                    }
                }
                m_fAutoTime = 0.0f;
            }
        }
    }
	
	/// <summary>
	/// BlitTime resets m_fBulletTime to 0. Bullet time ends on the first frame the timer exceeds
	/// BULLET_TIME (8).
	/// </summary>
	void UpdateBlitTime()
	{
		if(m_bBlitTime == true)
		{
			m_fBulletTime += GameSet.instance.GetInputTime();
			
			if(BULLET_TIME < m_fBulletTime)
			{
				UnBlitTime();
			}
		}
	}
	
	/// <summary>
	/// Clears the bullet-time flag here, in GameSet and in the zombie manager, reversing what
	/// BlitTime sets.
	/// </summary>
	void UnBlitTime()
	{
		m_bBlitTime = false;
		GameSet.instance.SetBlitTime(false);

		m_sZombieManager.SetBlitItem(false);
	}
	
	/// <summary>
	/// Each frame the distance from rest shrinks by deltaTime × m_fShakeDecrease and switches
	/// sides, so the view swings around rest with falling amplitude. For a bomb at 50 fps it sits
	/// 0.2 above, then 0.15 below, 0.10 above, 0.05 below, then at rest. Once the elapsed time
	/// passes m_fShakeTime, the view snaps to rest.
	/// </summary>
	void UpdateShake()
	{
		if(m_bShake)
		{
			m_fShakeElapsed += Time.deltaTime;
			
			float fMove = Mathf.Abs(m_vOffSetBase.y - this.transform.localPosition.y);
			fMove -= Time.deltaTime*m_fShakeDecrease;
			if(0 > fMove)
			{
				fMove = 0;
			}
			
			if(m_vOffSetBase.y < this.transform.localPosition.y)
			{
				fMove *= -1.0f;
			}
			
			Vector3 vShakeLocalPos = m_vOffSetBase;
			vShakeLocalPos.y += fMove;
			this.transform.localPosition = vShakeLocalPos;
			
			
			// m_fShakeElapsed is compared with m_fShakeTime, so every shake starter must reset
			// m_fShakeElapsed to zero. Otherwise a leftover time can end the shake on its first frame.
			if(m_fShakeTime < m_fShakeElapsed)
			{
				this.transform.localPosition = m_vOffSetBase;
				m_bShake = false;
   				m_bShakeColor = false;
			}
		}
	}
	
	/// <summary>
	/// Plays the reload hint animation and the reload sound.
	/// </summary>
	void EmptyReload()
	{
		m_objReload.animation.Play();
	
		audio.clip = sndReload;
		audio.Play();
	}
	
	/// <summary>
	/// Refuses while time runs slower than normal, as when BuyItem's popup holds the scale at 0. In
	/// hell gate the run allowance drops by one and stays at zero or above, and activation goes
	/// ahead either way. Otherwise it starts a fresh BULLET_TIME period, spends one charge,
	/// refreshes the display and tells the zombie manager.
	/// </summary>
	public void BlitTime()
	{
		if(1.0f > Time.timeScale)
		{
			return;
		}
		
		if(GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
		{
			m_iHellGateBlitTime--;
			
			if(0 > m_iHellGateBlitTime)
			{
				m_iHellGateBlitTime = 0;
			}
		}

        audio.clip = sndBlitTime;
        audio.Play();
		
		if(false == GameSet.instance.m_baBossBlit)
		{
			GameSet.instance.m_baBossBlit = true;
		}
		
		m_bBlitTime = true;
		
		GameSet.instance.SetBlitTime(true);
		
		m_fBulletTime = 0.0f;
		m_iBlitTime--;
		// Spent from GameManager at once, so a reward granted there during the stage is kept.
		// Tutorial counts are fixed at 1 and are never saved.
		if(false == GameSet.STAGE_TUTORIAL) GameManager.instance.BlitTime--;
		
		SetBlitTime(m_iBlitTime);
		
		m_sZombieManager.SetBlitItem(true);
	}
	
	/// <summary>
	/// Both modes lift the view by 0.06 for 0.5 s. Mode 0 decays at 2.5 per second like a bomb. Any
	/// other value decays at 0.0001 per second, so the view keeps swinging about ±0.06 around rest
	/// for the whole 0.5 s.
	/// </summary>
	public void BossUltraBigShake(int iShake = 0)
	{
		m_bShake = true;
		m_fShakeTime = 0.5f;
		
		Vector3 vShakeLocalPos = m_vOffSetBase;
		if(0 == iShake)
		{
			vShakeLocalPos.y += BOSSSHAKE_MOVE;
			m_fShakeDecrease = BOMB_MOVE_DECREASE;
		}
		else
		{
			vShakeLocalPos.y += BOSSSHAKE_MOVE;
			m_fShakeDecrease = 0.0001f;
		}
		this.transform.localPosition = vShakeLocalPos;
		
		m_fShakeElapsed = 0.0f;
	}
	
	/// <summary>
	/// Like the other shake starters, this resets m_fShakeElapsed, so the quake lasts its full 1.0 s.
	/// </summary>
	public void QuakeShake()
	{
		m_bShake = true;
		m_fShakeTime = 1.0f;
		
		Vector3 vShakeLocalPos = m_vOffSetBase;
		vShakeLocalPos.y += 0.05f;
		// With a 0.05 lift and 0.07 decay per second, the swing reaches zero after about 0.7 s,
		// before the 1.0 s end.
		m_fShakeDecrease = 0.07f;
		this.transform.localPosition = vShakeLocalPos;
		
		m_fShakeElapsed = 0.0f;
	}
	
	/// <summary>
	/// Same shake as BombShake: a 0.2 lift, 2.5 decay per second, lasting 0.5 s.
	/// </summary>
	void ZombieBombShake()
	{
		m_bShake = true;

		Vector3 vBombLocalPos = m_vOffSetBase;
		vBombLocalPos.y += BOMB_MOVE;
		this.transform.localPosition = vBombLocalPos;
		
		m_fShakeTime = 0.5f;
		m_fShakeDecrease = BOMB_MOVE_DECREASE;
		
		m_fShakeElapsed = 0.0f;
	}
	
	public void BombShake()
	{
		m_bShake = true;

		Vector3 vBombLocalPos = m_vOffSetBase;
		vBombLocalPos.y += BOMB_MOVE;
		this.transform.localPosition = vBombLocalPos;
		
		m_fShakeTime = 0.5f;
		m_fShakeDecrease = BOMB_MOVE_DECREASE;
		
		m_fShakeElapsed = 0.0f;
	}
	
	/// <summary>
	/// In hell gate the run allowance is spent first. If it was already 0, it stays 0, the
	/// indicator hides and no grenade is used. Otherwise one grenade is spent and GameSet's attack
	/// and boss-grenade flags are set. The zombie manager detonates and every ItemShell is hit,
	/// followed by vibration, shake and sound.
	/// </summary>
	public void Bomb()
	{
		if(GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
		{
			m_iHellGateBomb--;
			
			if(0 > m_iHellGateBomb)
			{
				m_iHellGateBomb = 0;
				UiCamera.SendMessage("IndicateBomb", false);
				return;
			}
		}
		
		m_iBomb--;
		if(false == GameSet.STAGE_TUTORIAL) GameManager.instance.Grenade--;
		SetBomb(m_iBomb);
		
		if(false == GameSet.instance.m_baAttack)
		{
			GameSet.instance.m_baAttack = true;
		}
		
		if(false == GameSet.instance.m_baBossGrenade)
		{
			GameSet.instance.m_baBossGrenade = true;
		}
		
		m_sZombieManager.Bomb();
		GameObject[] objItemShell = GameObject.FindGameObjectsWithTag("ItemShell");
		
		if(0 < objItemShell.Length)
		{
			for(int i=0;i<objItemShell.Length;i++)
			{
				m_sGunScript.HitItemShell(objItemShell[i]);
			}
		}
		
		if(m_bVibration)
		{
			iPhoneUtils.Vibrate();
		}
		
		BombShake();
		SoundBomb();
		
		// This check runs in every mode against the hell-gate allowance, which only hell gate
		// lowers.
		if(0 >= m_iHellGateBomb)
		{
			UiCamera.SendMessage("IndicateBomb", false);
		}
    }
	
	public void SoundBomb()
	{
		audio.clip = m_sndBomb;
		audio.Play();
	}
	
	/// <summary>
	/// Keyboard aiming. W and S step pitch by ±sensitivity and A and D step yaw. When opposite keys
	/// are both held, S and D win because they are tested last. The step is lerped by the frame's
	/// input time, multiplied by HELLGATE_INPUTMOVE in hell gate.
	/// </summary>
	void KeyMove(float fTime)
	{
		bool bCheck = false;
		
		Vector3 vMove = Vector3.zero;

        float fSens = sensitivity;
		
		if (Input.GetKey(KeyCode.W))
		{
			vMove.x = -fSens;
			bCheck = true;
		}
		if (Input.GetKey(KeyCode.S))
		{
			vMove.x = fSens;
			bCheck = true;
		}
		if (Input.GetKey(KeyCode.A))
		{
			vMove.y = -fSens;
			bCheck = true;
		}
		if (Input.GetKey(KeyCode.D))
		{
			vMove.y = fSens;
			bCheck = true;
		}
		
		Vector3 vMyRotate = transform.localEulerAngles;
		Vector3 vTargetRotate = transform.localEulerAngles + vMove;
		
		float fLerp = fTime;
		
		if(GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
		{
			fLerp *= GameSet.instance.HELLGATE_INPUTMOVE;
		}
		
		vMyRotate = Vector3.Lerp(transform.localEulerAngles, vTargetRotate, fLerp);
		
		// The limits are tested on the angles from before this frame's step, so a step can end a
		// little past a limit and is pulled back on the next frame the key is held. Angles below
		// 180 mean down or right, and above 180 mean up or left.
		if(bCheck)
		{
			if(180.0f > transform.localEulerAngles.x)
			{
				if(DownRotateX < transform.localEulerAngles.x)
				{
					vMyRotate.x = DownRotateX;
				}
			}
			
			if(180.0f < transform.localEulerAngles.x)
			{
				if(UpRotateX > transform.localEulerAngles.x)
				{
					vMyRotate.x = UpRotateX;
				}
			}
			
			if(180.0f > transform.localEulerAngles.y)
			{
				if(RightRotateY < transform.localEulerAngles.y)
				{
					vMyRotate.y = RightRotateY;
				}
			}
			
			if(180.0f < transform.localEulerAngles.y)
			{
				if(LeftRotateY > transform.localEulerAngles.y)
				{
					vMyRotate.y = LeftRotateY;
				}
			}
		}
		
		transform.localEulerAngles = vMyRotate;
		
		// With no key held, the view eases back to centre. Angles above 180 aim for 360 rather
		// than 0 so the lerp does not sweep through 180, so yaw 350 moves toward 360 and yaw 10
		// toward 0.
		if(false == bCheck)
		{
			Vector3 vNormal = Vector3.zero;
			
			if(180.0f < transform.localEulerAngles.y)
			{
				vNormal.y = 360.0f;
			}
			if(180.0f < transform.localEulerAngles.x)
			{
				vNormal.x = 360.0f;
			}
			
			transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, vNormal, SpeedReturn*fLerp);
		}
	}
	
	/// <summary>
	/// GameManager holds the current counts, so the purchase adds to them. Time is frozen until
	/// Resume reloads them.
	/// </summary>
	void BuyItem(ITEM eITEM)
	{
		// Any item other than bullet time opens the grenade purchase popup.
		POPUP_CATEGORY ePopUp = (eITEM == ITEM.ITEM_BULLETTIME) ? POPUP_CATEGORY.BULLETTIME : POPUP_CATEGORY.GRENADE;
		PopUpManager.instance.CreatePopUp(ePopUp, gameObject, string.Empty);
		Time.timeScale = 0.0f;
    }

    /// <summary>
    /// Ignored while paused. Uses a grenade if one is held, and otherwise opens the purchase popup.
    /// </summary>
    void PressBomb()
    {
        if (m_bPause)
        {
            return;
        }

        if (0 < m_iBomb)
        {
            Bomb();
        }
        else
        {
            BuyItem(ITEM.ITEM_GRENADE);
        }
    }

    /// <summary>
    /// Does nothing while paused or while bullet time is already running, so a charge cannot be
    /// spent to extend it.
    /// </summary>
    void PressBlitTime()
    {
        if (m_bPause)
        {
            return;
        }
        if (!m_bBlitTime)
        {
            if (0 < m_iBlitTime)
            {
                BlitTime();
            }
            else
            {
                BuyItem(ITEM.ITEM_BULLETTIME);
            }
        }
    }

    /// <summary>
    /// Ignored once paused, so a second tap does not open another pause popup.
    /// </summary>
    void Quit()
    {
        if (m_bPause)
        {
            return;
        }

        audio.clip = sndButton_Ok;
        audio.Play();

        BtnPause();
        m_sGunScript.EndFire();
    }

    /// <summary>
    /// Tells whether a screen x lies on the aiming half: the left half for the default handler, the
    /// right half for the mirrored layout. Screen.width / 2 is integer division, so with width 1080
    /// the split is 540, and a touch exactly at 540 counts as the firing side.
    /// </summary>
    bool IsMove(float fXpos)
    {
        if (m_bLeftHandler)
        {
            if (Screen.width / 2 < fXpos)
            {
                return true;
            }
        }
        else
        {
            if (Screen.width / 2 > fXpos)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Touch handler like UpdateIphone but without tilt reload. The screen half, found through
    /// IsMove, decides aim or fire at the end of a touch as well as at its start, instead of finger
    /// ids.
    /// </summary>
    void UpdateAmazon()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
            return;
        }

        float fInput = GameSet.instance.GetInputTime();

        float fSpeed = fInput;

        if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            fSpeed *= GameSet.instance.HELLGATE_INPUTMOVE;
        }

        bool bMove = false;

        if (0 < Input.touchCount)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                    if (touch.phase == TouchPhase.Began)
                    {
                        RaycastHit hit;
                        Vector3 v3 = new Vector3(touch.position.x, touch.position.y, 0.0f);
                        Ray ray = UiCamera.ScreenPointToRay(v3);
                        if (Physics.Raycast(ray, out hit))
                        {
                            if ("pause" == hit.collider.gameObject.name)
                            {
                                Quit();
                                return;
                            }

                            if ("reload" == hit.collider.gameObject.name)
                            {
                                m_sGunScript.Reload();
                                return;
                            }

                            if ("BlitTime" == hit.collider.gameObject.name)
                            {
                                PressBlitTime();
                            }
                            if ("Bomb" == hit.collider.gameObject.name)
                            {
                                PressBomb();
                            }
                        }
                        else
                        {
                            if (IsMove(touch.position.x))
                            {
                                m_iTouchId_Move = touch.fingerId;
                                m_vPrePos = touch.position;
                            }
                            else
                            {
                                m_sGunScript.StartFire(FireRateMode.AUTO_SHOT);
                                m_iTouchId_FIre = touch.fingerId;
                            }
                        }
                    }
                    else if (touch.phase == TouchPhase.Ended)
                    {
                        if (IsMove(touch.position.x))
                        {
                            m_vPrePos = touch.position;
                        }
                        else
                        {
                            m_sGunScript.EndFire();
                        }                                                                                                             
                    }

                // Any finger on the aiming half turns the view, even one that began on the other
                // half.
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                {
                    if (IsMove(touch.position.x))
                    {
                        bMove = true;

                        // Get movement of the finger since last frame
                        Vector2 touchDeltaPosition = touch.deltaPosition;

                        float fRotateX = touchDeltaPosition.x * sensitivity;
                        fRotateX *= -1.0f;

                        float fRotateY = touchDeltaPosition.y * sensitivity;
                        fRotateY *= -1.0f;

                        Vector3 eulerRotate = transform.localEulerAngles + new Vector3(fRotateY, -fRotateX, 0);

                        transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, eulerRotate, fSpeed);

                        Vector3 v3CheckNormal = transform.localEulerAngles;

                        if (180.0f > transform.localEulerAngles.x)
                        {
                            if (DownRotateX < transform.localEulerAngles.x)
                            {
                                v3CheckNormal.x = DownRotateX;
                            }
                        }

                        if (180.0f < transform.localEulerAngles.x)
                        {
                            if (UpRotateX > transform.localEulerAngles.x)
                            {
                                v3CheckNormal.x = UpRotateX;
                            }
                        }

                        if (180.0f > transform.localEulerAngles.y)
                        {
                            if (RightRotateY < transform.localEulerAngles.y)
                            {
                                v3CheckNormal.y = RightRotateY;
                            }
                        }

                        if (180.0f < transform.localEulerAngles.y)
                        {
                            if (LeftRotateY > transform.localEulerAngles.y)
                            {
                                v3CheckNormal.y = LeftRotateY;
                            }
                        }

                        transform.localEulerAngles = v3CheckNormal;
                    }
                }
            }
        }

        if (false == bMove)
        {
            Vector3 vNormal = Vector3.zero;
            
            if (180.0f < transform.localEulerAngles.y)
            {
                vNormal.y = 360.0f;
            }
            if (180.0f < transform.localEulerAngles.x)
            {
                vNormal.x = 360.0f;
            }

            transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, vNormal, SpeedReturn * fSpeed);
        }
    }

    /// <summary>
    /// Touch handler. A tap on pause or reload returns at once, skipping the remaining touches and
    /// the recentering for this frame. Other new touches cast a ray from the UI camera to the
    /// BlitTime and Bomb buttons, and touches that hit nothing start firing or aiming according to
    /// screen half.
    /// </summary>
    private void UpdateIphone()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
            return;
        }

        // Tilt reload: acceleration beyond ±1.5 g on the y or z axis reloads, checked every frame
        // while the option is on.
        if (m_bVibrationReload)
        {
            if (-1.5f > Input.acceleration.z ||
                1.5f < Input.acceleration.z ||
                -1.5f > Input.acceleration.y ||
                1.5f < Input.acceleration.y)
            {
                m_sGunScript.Reload();
            }
        }

        float fInput = GameSet.instance.GetInputTime();

        float fSpeed = fInput;

        if (GAMEMODE.GAME_HELLGATE == GameSet.GameMode)
        {
            fSpeed *= GameSet.instance.HELLGATE_INPUTMOVE;
        }

        bool bMove = false;

        if (0 < Input.touchCount)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                if (touch.phase == TouchPhase.Began)
                {
                    RaycastHit hit;
                    Ray ray = UiCamera.ScreenPointToRay(touch.position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if ("pause" == hit.collider.gameObject.name)
                        {
                            Quit();
                            return;
                        }
                        
                        if ("reload" == hit.collider.gameObject.name)
                        {
                            m_sGunScript.Reload();
                            return;
                        }

                        if ("BlitTime" == hit.collider.gameObject.name)
                        {
                            PressBlitTime();
                        }
                        if ("Bomb" == hit.collider.gameObject.name)
                        {
                            PressBomb();
                        }
                    }
                    else
                    {
                        // Both comparisons are strict, so a touch exactly on the middle column
                        // neither fires nor aims. Starting to fire also sets GameSet's attack
                        // flag.
                        if (m_bLeftHandler)
                        {
                            if (Screen.width / 2 > touch.position.x)
                            {
                                if (false == GameSet.instance.m_baAttack)
                                {
                                    GameSet.instance.m_baAttack = true;
                                }

                                m_sGunScript.StartFire(FireRateMode.AUTO_SHOT);
                                m_iTouchId_FIre = touch.fingerId;
                            }

                            if (Screen.width / 2 < touch.position.x)
                            {
                                m_iTouchId_Move = touch.fingerId;
                                m_vPrePos = touch.position;
                            }
                        }
                        else
                        {
                            if (Screen.width / 2 < touch.position.x)
                            {
                                if (false == GameSet.instance.m_baAttack)
                                {
                                    GameSet.instance.m_baAttack = true;
                                }

                                m_sGunScript.StartFire(FireRateMode.AUTO_SHOT);
                                m_iTouchId_FIre = touch.fingerId;
                            }

                            if (Screen.width / 2 > touch.position.x)
                            {
                                m_iTouchId_Move = touch.fingerId;
                                m_vPrePos = touch.position;
                            }
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    // A lifted finger is matched by id, testing the fire id first.
                    if (m_iTouchId_FIre == touch.fingerId)
                    {
                        m_sGunScript.EndFire();
                    }
                    else if (m_iTouchId_Move == touch.fingerId)
                    {
                        m_vPrePos = touch.position;
                    }
                }

                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                {
                    if (m_iTouchId_Move == touch.fingerId)
                    {
                        bMove = true;

                        // Get movement of the finger since last frame
                        Vector2 touchDeltaPosition = touch.deltaPosition;

                        // Dragging right raises yaw by deltaX × sensitivity and dragging up lowers
                        // pitch by deltaY × sensitivity, both lerped by fSpeed. With sensitivity
                        // 0.1, a 10-pixel drag to the right aims 1 degree further right. Unlike
                        // KeyMove, the limits are applied to the angles after the step.
                        float fRotateX = touchDeltaPosition.x * sensitivity;
                        fRotateX *= -1.0f;

                        float fRotateY = touchDeltaPosition.y * sensitivity;
                        fRotateY *= -1.0f;

                        Vector3 eulerRotate = transform.localEulerAngles + new Vector3(fRotateY, -fRotateX, 0);

                        transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, eulerRotate, fSpeed);

                        Vector3 v3CheckNormal = transform.localEulerAngles;

                        if (180.0f > transform.localEulerAngles.x)
                        {
                            if (DownRotateX < transform.localEulerAngles.x)
                            {
                                v3CheckNormal.x = DownRotateX;
                            }
                        }

                        if (180.0f < transform.localEulerAngles.x)
                        {
                            if (UpRotateX > transform.localEulerAngles.x)
                            {
                                v3CheckNormal.x = UpRotateX;
                            }
                        }

                        if (180.0f > transform.localEulerAngles.y)
                        {
                            if (RightRotateY < transform.localEulerAngles.y)
                            {
                                v3CheckNormal.y = RightRotateY;
                            }
                        }

                        if (180.0f < transform.localEulerAngles.y)
                        {
                            if (LeftRotateY > transform.localEulerAngles.y)
                            {
                                v3CheckNormal.y = LeftRotateY;
                            }
                        }

                        transform.localEulerAngles = v3CheckNormal;
                    }
                }
            }
        }
        // When no aiming finger moved this frame, the view eases back toward centre using the same
        // 360-or-0 target rule as KeyMove.
        if (false == bMove)
        {
            Vector3 vNormal = Vector3.zero;

            if (180.0f < transform.localEulerAngles.y)
            {
                vNormal.y = 360.0f;
            }
            if (180.0f < transform.localEulerAngles.x)
            {
                vNormal.x = 360.0f;
            }

            transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, vNormal, SpeedReturn * fSpeed);
        }
    }
    
    void UpdateKeyBoard()
	{
		float fInput = GameSet.instance.GetInputTime();
		
		if (Input.GetKeyDown(KeyCode.K))
        {
            myGun.SendMessage("StartFire", FireRateMode.AUTO_SHOT);
        }
        else if (Input.GetKeyUp(KeyCode.K))
        {
            myGun.SendMessage("EndFire");
        }
		
		if (Input.GetKeyDown(KeyCode.P))
        {
			Quit();
			
			m_sGunScript.EndFire();
        }
        
		if (Input.GetKeyDown(KeyCode.R))
        {
            myGun.SendMessage("Reload");
        }
		
		if(Input.GetKeyDown(KeyCode.I))
		{
			myGun.SendMessage("UpHp");
		}
		
		if(Input.GetKeyDown(KeyCode.V))
		{
			PressBlitTime();
		}
		if(Input.GetKeyDown(KeyCode.B))
		{
			PressBomb();
		}
		
		KeyMove(fInput);
	}

    /// <summary>
    /// Ignored in the tutorial. If the game is already paused, it only clears its flag. Otherwise
    /// leaving the app sets the flag, and coming back clears it and opens the pause popup once.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
		if(GameSet.STAGE_TUTORIAL)
		{
			return;
		}
		
        if(m_bPause)
        {
            m_bOnApplicationPause = false;
            return;
        }

        if (pause)
        {
            m_bOnApplicationPause = true;
        }
        else
        {
            if (m_bOnApplicationPause)
            {
                BtnPause();
                m_bOnApplicationPause = false;
            }
        }
    }
}
