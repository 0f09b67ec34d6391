/*
 * Runs an in-game tutorial as a state machine over TUTORIAL values, driven once per frame from
 * Update: input goes first through the platform-chosen UpdateInput delegate, then UpdateState
 * polls the current state, then the crossfire is updated. SetState does the real work in two
 * phases: an exit action for the old state (hide its indicator, stop fire, freeze time) and an
 * entry action for the new one (show an indicator, start a voice clip and localized text through
 * StepMessage, send SetScript to the control and zombie-manager objects). Most states advance only
 * after the AudioSource stops playing. Player actions move the tutorial on: passing a view-angle
 * limit in CheckMove ends MOVELEFT, and firing ends SHOT. The public NextState steps through the
 * remaining states. SetControl and SetZombieManager supply the objects that Update, SetState and
 * both input handlers use.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour
{
    /// <summary>
    /// Localization keys for the opening lines; m_iStep indexes both this array and
    /// m_sndTutorialStart, so the text and voice for one step share an index.
    /// </summary>
    readonly string[] m_strStartMessage = { "ingame_tutorial01", "ingame_tutorial02", "ingame_tutorial03" };
    readonly string[] m_strMoveLeftMessage = { "ingame_tutorial05", "ingame_tutorial06" };
    readonly string[] m_strShotMessage = { "ingame_tutorial07", "ingame_tutorial08" };
    /// <summary>
    /// Seconds MOVELEFT waits for the view to reach a limit before switching to REACTION_NO;
    /// compared against m_fTime, which SetState zeroes on entry.
    /// </summary>
    const float MOVE_TIMEOUT = 10.0f;

    /// <summary>
    /// Camera used for all raycasts against indicator and Quit colliders; kept disabled until
    /// SetControl runs.
    /// </summary>
    private Camera UiCamera;

    private GameObject m_objControl;
    private GameObject m_objMgrZombie;
    

    /// <summary>
    /// Accumulates scaled frame time since the last reset in SetState; only the MOVELEFT timeout
    /// reads it.
    /// </summary>
    float m_fTime;

    /// <summary>
    /// Effect prefab spawned one unit in front of the boss position (z 13 against 14) whenever the
    /// boss appears or leaves.
    /// </summary>
    public GameObject m_oBossIntro;
    
    public AudioClip[] m_sndTutorialStart;
    public AudioClip[] m_sndTutorialMove;
    public AudioClip[] m_sndTutorialShot;
    public AudioClip m_sndTutorialReload;
    public AudioClip m_sndTutorialBlitTime;
    public AudioClip m_sndTutorialGranade;
    public AudioClip m_sndTutorialEnd;

    /// <summary>
    /// Only element 1 is played, on entry to REACTION_NO.
    /// </summary>
    public AudioClip[] m_sndTutorialReaction;

    /// <summary>
    /// State that was current before the last SetState; REACTION_NO returns to it.
    /// </summary>
    public TUTORIAL m_ePreState;
    public TUTORIAL m_eState;
    /// <summary>
    /// Target that REACTION_OK switches to once its audio ends; set only by CheckMove, to SHOT.
    /// </summary>
    public TUTORIAL m_eNextState;

    private GameObject m_objBulletTime;
    private GameObject m_objMove;
    private GameObject m_objReload;
    private GameObject m_objGrenade;
    private GameObject m_objShot;

    private GameObject m_objIndicateLeft;
    private GameObject m_objIndicateRight;
    /// <summary>
    /// Index into the current state's message and clip arrays; reset to 0 on each state entry that
    /// plays a sequence.
    /// </summary>
    private int       m_iStep;

    /// <summary>
    /// Scale applied to touch deltas and key steps when rotating the view.
    /// </summary>
    private float     sensitivity;

    private bool      m_bZombie;

    public ExText     m_txtTurorial;

    private int       m_iTouchId_FIre;
    private int       m_iTouchId_Move;

    /// <summary>
    /// Keeps the END actions in UpdateState from repeating every frame after the final line
    /// finishes.
    /// </summary>
    private bool      m_bEnd;
    private bool      m_bNext;

    private FpsManagerScript m_sFpsManager;

    private GameObject m_oBoss;

    /// <summary>
    /// Ensures the Quit button sends EndGame only once.
    /// </summary>
    private bool m_bQuit;

    /// <summary>
    /// Per-frame input handler chosen by SetTouch, either TutorialTouch or TutorialKey.
    /// </summary>
    private ProcessInput UpdateInput;

    /// <summary>
    /// Euler limits in degrees for CheckMove; Unity reports angles in 0..360, so 355 and 5 bound a
    /// range of about five degrees either side of zero on each axis.
    /// </summary>
    private float UpRotateX = 355.0f;
    private float DownRotateX = 5.0f;
    private float LeftRotateY = 355.0f;
    private float RightRotateY = 5.0f;
    
    void Awake()
    {
        // Child lookups by name; a missing child makes the .gameObject or GetComponent access
        // throw.
        UiCamera = transform.FindChild("Camera").GetComponent<Camera>();

        m_objBulletTime = transform.FindChild("Indicator_BulletTime").gameObject;
        m_objMove = transform.FindChild("Indicator_Move").gameObject;
        m_objReload = transform.FindChild("Indicator_Reload").gameObject;
        m_objGrenade = transform.FindChild("Indicator_Grenade").gameObject;
        m_objShot = transform.FindChild("Indicator_Shoot").gameObject;

        m_objIndicateLeft = transform.FindChild("Indicator_Cross").gameObject;
        // Both finger indicators start hidden; SetState shows them on entry to MOVELEFT and SHOT
        // and hides them on entry to RELOAD.
        GameManager.instance.SetView(m_objIndicateLeft, false);
        m_objIndicateRight = transform.FindChild("Indicator_FingerRight").gameObject;
        GameManager.instance.SetView(m_objIndicateRight, false);

        // The UI camera stays off until SetControl supplies the player control object.
        UiCamera.enabled = false;

        m_bQuit = false;
        // Init hides the indicators found above, so it must run after those lookups.
        Init();

        // The boss exists from load; entering MOVELEFT plays its disappear animation and destroys
        // it.
        CreateBoss();
        SetTouch();
    }

    /// <summary>
    /// Loads the boss prefab from Resources, places it at z 14 with a 0.005 scale, and spawns the
    /// intro effect in front of it. END entry calls this again, replacing m_oBoss with a fresh
    /// instance.
    /// </summary>
    private void CreateBoss()
    {
        m_oBoss = (GameObject)Instantiate(Resources.Load("Game/ZombieTest/Group9/Zombie5"));
        m_oBoss.transform.position = new Vector3(0.0f, -0.25f, 14.0f);
        m_oBoss.transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);

        GameObject oBossIntro = (GameObject)Instantiate(m_oBossIntro);
        oBossIntro.transform.position = new Vector3(0.0f, -0.25f, 13.0f);
    }

    /// <summary>
    /// Returns the tutorial to its idle look: all five action indicators and the text are hidden,
    /// the step and timer are cleared, and sensitivity is reloaded.
    /// </summary>
    void Init()
    {
        m_objBulletTime.renderer.enabled = false;
        m_objMove.renderer.enabled = false;
        m_objReload.renderer.enabled = false;
        m_objGrenade.renderer.enabled = false;
        m_objShot.renderer.enabled = false;

        m_txtTurorial.renderer.enabled = false;

        m_iStep = 0;

        m_fTime = 0.0f;

        SetOption();
    }

    /// <summary>
    /// Stores the player control object and caches its FpsManagerScript; Update's Quit check and
    /// every fire, reload, bullet-time and bomb call go through that cached component.
    /// </summary>
    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
        UiCamera.enabled = true;

        m_sFpsManager = m_objControl.GetComponent<FpsManagerScript>();
    }

    void SetZombieManager(GameObject oZombieManger)
    {
        m_objMgrZombie = oZombieManger;
    }

    /// <summary>
    /// Copies the sensitivity from GameManager's option data; Init calls this, so the value
    /// reflects the options as they were at that time.
    /// </summary>
    protected void SetOption()
    {
        OptionData gameOption = GameManager.instance.optionData;
        sensitivity = gameOption.GameSensitivity;
    }

	void Start ()
    {
    }

    /// <summary>
    /// The polling half of the state machine. Entry actions live in SetState; here most states wait
    /// for audio.isPlaying to turn false, then either start the next message of their sequence or
    /// change state.
    /// </summary>
    void UpdateState()
    {
        switch (m_eState)
        {
            // Continues to the state stored in m_eNextState. Because REACTION_OK starts no clip of
            // its own, this happens as soon as whatever clip is already playing ends.
            case TUTORIAL.TUTORIAL_REACTION_OK:
                {
                    if (audio.isPlaying == false)
                    {
                        SetState(m_eNextState);
                    }
                }
                break;
            // Re-entering the state that was current before REACTION_NO repeats its entry actions
            // from message 0; after a MOVELEFT timeout that restarts the move prompt.
            case TUTORIAL.TUTORIAL_REACTION_NO:
                {
                    if (audio.isPlaying == false)
                    {
                        SetState(m_ePreState);
                    }
                }
                break;
            // Steps through the opening lines. With three entries, SetState plays index 0, then
            // this plays 1 and 2, and when m_iStep reaches 3 the tutorial moves to MOVELEFT. The
            // bound comes from the clip array while the text comes from m_strStartMessage, so the
            // clip array must not be longer than the key array.
            case TUTORIAL.TUTORIAL_START:
                {
                    if (audio.isPlaying == false)
                    {
                        ++m_iStep;
                        if (m_sndTutorialStart.Length <= m_iStep)
                        {
                            SetState(TUTORIAL.TUTORIAL_MOVELEFT);
                        }
                        else
                        {
                            StepMessage(m_sndTutorialStart[m_iStep], Language.Get(m_strStartMessage[m_iStep]));
                        }
                    }
                }
                break;
            // After the last prompt, m_iStep keeps growing each time audio is idle but plays
            // nothing more. m_sndTutorialMove needs at least as many clips as there are move keys.
            case TUTORIAL.TUTORIAL_MOVELEFT:
                {
                    if (audio.isPlaying == false)
                    {
                        ++m_iStep;
                        if (m_strMoveLeftMessage.Length > m_iStep)
                        {
                            StepMessage(m_sndTutorialMove[m_iStep], Language.Get(m_strMoveLeftMessage[m_iStep]));
                        }
                    }

                    // Checked every frame regardless of audio. Ten seconds after entry without
                    // reaching a view limit, the tutorial switches to REACTION_NO.
                    if (MOVE_TIMEOUT < m_fTime)
                    {
                        SetState(TUTORIAL.TUTORIAL_REACTION_NO);
                    }
                }
                break;
            // Plays the remaining shot prompts; leaving SHOT happens in the input handlers when
            // the player fires.
            case TUTORIAL.TUTORIAL_SHOT:
                {
                    if (audio.isPlaying == false)
                    {
                        ++m_iStep;
                        if (m_strShotMessage.Length > m_iStep)
                        {
                            StepMessage(m_sndTutorialShot[m_iStep], Language.Get(m_strShotMessage[m_iStep]));
                        }
                    }
                }
                break;
            // These states do nothing here; they end through the public NextState.
            case TUTORIAL.TUTORIAL_RELOAD:
            case TUTORIAL.TUTORIAL_BLITTIME:
            case TUTORIAL.TUTORIAL_GRANADE:
                break;
            case TUTORIAL.TUTORIAL_END:
                {
                    // Once the ending line finishes, this hides the boss that END entry created,
                    // spawns the intro effect and tells the FpsManager to end the game. m_bEnd is
                    // never cleared here.
                    if (audio.isPlaying == false && !m_bEnd)
                    {
                        GameObject oBossIntro = (GameObject)Instantiate(m_oBossIntro);
                        oBossIntro.transform.position = new Vector3(0.0f, -0.25f, 13.0f);

                        GameManager.instance.SetView(m_oBoss, false);
                        m_sFpsManager.SendMessage("EndGame");

                        m_bEnd = true;
                    }
                }
                break;
        }
    }

	// Update is called once per frame
	void Update ()
    {
        // Uses scaled time, so m_fTime stops advancing while Time.timeScale is 0. That is the case
        // after leaving MOVELEFT until SHOT or MOVELEFT entry sets it back to 1.
        m_fTime += Time.deltaTime;

        // Quit handling runs only once SetControl has cached the manager. It reads iPhoneToMouse
        // touches on every platform and raycasts through the UI camera.
        if (m_sFpsManager)
        {
            for (int i = 0; i < iPhoneToMouse.touchCount; ++i)
            {
                iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(i);

                if (TouchPhase.Began == touch.phase)
                {
                    RaycastHit hit;

                    Ray ray = UiCamera.ScreenPointToRay(touch.position);

                    if (Physics.Raycast(ray, out hit))
                    {
                        if ("Quit" == hit.collider.gameObject.name)
                        {
                            if (false == m_bQuit)
                            {
                                m_bQuit = true;
                                m_sFpsManager.SendMessage("EndGame");
                            }
                        }
                    }
                }
            }
        }

        // Input runs before UpdateState, so a state change made by CheckMove or by firing is
        // polled in the same frame.
        UpdateInput();
        UpdateState();

        // This call and the input handlers use m_sFpsManager and m_objControl without the check
        // above, so SetControl must have run before the first Update.
        m_sFpsManager.UpdateCrossFire(Time.deltaTime);
    }

    /// <summary>
    /// Replaces the AudioSource clip and restarts playback. UpdateState treats the end of playback
    /// as the cue to continue, so each message lasts as long as its clip.
    /// </summary>
    void StepMessage(AudioClip sMessage, string strMessage)
    {
        m_txtTurorial.SetText(strMessage);

        audio.clip = sMessage;
        audio.Play();
    }

    /// <summary>
    /// Two phases: the first switch runs exit actions keyed on the old state, the second runs entry
    /// actions for the new one. Passing the current state runs both its exit and its entry actions.
    /// </summary>
    public void SetState(TUTORIAL eTutorial)
    {
        m_ePreState = m_eState;
        m_eState = eTutorial;

        switch (m_ePreState)
        {
            case TUTORIAL.TUTORIAL_MOVELEFT:
                {
                    // Leaving MOVELEFT freezes game time. SHOT entry, or MOVELEFT re-entry after
                    // REACTION_NO, restores a scale of 1.
                    Time.timeScale = 0.0f;
                    m_objMove.renderer.enabled = false;
                }
                break;
            case TUTORIAL.TUTORIAL_SHOT:
                {
                    m_objShot.renderer.enabled = false;
                }
                break;
            case TUTORIAL.TUTORIAL_RELOAD:
                {
                    m_objReload.renderer.enabled = false;
                    // Leaving reload, bullet time or grenade stops the gun, so auto-fire started
                    // by a right-half touch does not carry into the next state.
                    m_sFpsManager.m_sGunScript.SendMessage("EndFire");
                }
                break;
            case TUTORIAL.TUTORIAL_BLITTIME:
                {
                    m_objBulletTime.renderer.enabled = false;
                    m_sFpsManager.m_sGunScript.SendMessage("EndFire");
                }
                break;
            case TUTORIAL.TUTORIAL_GRANADE:
                {
                    m_objGrenade.renderer.enabled = false;
                    m_sFpsManager.m_sGunScript.SendMessage("EndFire");
                }
                break;
        }

        switch (m_eState)
        {
            case TUTORIAL.TUTORIAL_REACTION_OK:
                break;
            case TUTORIAL.TUTORIAL_REACTION_NO:
                // Plays the retry line; UpdateState returns to m_ePreState once the clip finishes.
                StepMessage(m_sndTutorialReaction[1], Language.Get("ingame_tutorial12"));
                break;
            // Entry to START sends SetScript false to both the control object and the zombie
            // manager and shows the text. Both objects must already be set.
            case TUTORIAL.TUTORIAL_START:
                {
                    m_objControl.SendMessage("SetScript", false);
                    m_objMgrZombie.SendMessage("SetScript", false);

                    m_txtTurorial.renderer.enabled = true;
                    m_iStep = 0;
                    StepMessage(m_sndTutorialStart[m_iStep], Language.Get(m_strStartMessage[m_iStep]));
                }
                break;
            case TUTORIAL.TUTORIAL_MOVELEFT:
                {
                    // Unity's overloaded null comparison treats a destroyed object as null, so
                    // after the delayed Destroy completes, a later re-entry skips the disappear
                    // animation and the effect.
                    if (null != m_oBoss)
                    {
                        m_oBoss.animation.Play("Zombie_Boss5_disappear");
                        Destroy(m_oBoss, 1.0f);

                        GameObject oBossIntro = (GameObject)Instantiate(m_oBossIntro);
                        oBossIntro.transform.position = new Vector3(0.0f, -0.25f, 13.0f);
                    }

                    m_objControl.SendMessage("SetScript", false);
                    m_objMgrZombie.SendMessage("SetScript", true);

                    // Resets time scale, timeout timer and message index, so a re-entry after
                    // REACTION_NO starts the full ten-second window again.
                    Time.timeScale = 1.0f;
                    m_fTime = 0.0f;
                    m_iStep = 0;
                    m_objMove.renderer.enabled = true;
                    StepMessage(m_sndTutorialMove[m_iStep], Language.Get(m_strMoveLeftMessage[m_iStep]));
                    GameManager.instance.SetView(m_objIndicateLeft, true);
                    m_objIndicateLeft.animation.Play("Indicator_FingerL");
                }
                break;
            // Entry to SHOT shows the shot indicator and the right finger, switches the left
            // indicator to a second animation, and sends SetScript true to the zombie manager so
            // shooting has targets.
            case TUTORIAL.TUTORIAL_SHOT:
                {
                    Time.timeScale = 1.0f;
                    m_fTime = 0.0f;
                    m_iStep = 0;
                    m_objShot.renderer.enabled = true;
                    StepMessage(m_sndTutorialShot[m_iStep], Language.Get(m_strShotMessage[m_iStep]));
                    GameManager.instance.SetView(m_objIndicateRight, true);
                    m_objControl.SendMessage("SetScript", false);
                    m_objMgrZombie.SendMessage("SetScript", true);

                    m_objIndicateRight.animation.Play("Indicator_FingerR");
                    m_objIndicateLeft.animation.Play("Indicator_FingerL2");

                    m_bZombie = false;
                }
                break;
            // RELOAD sends SetScript false to the zombie manager; tapping the reload indicator
            // during this state sends SetScript true again. Both finger indicators are hidden from
            // here on.
            case TUTORIAL.TUTORIAL_RELOAD:
                {
                    m_fTime = 0.0f;
                    m_objMgrZombie.SendMessage("SetScript", false);
                    m_objReload.renderer.enabled = true;
                    StepMessage(m_sndTutorialReload, Language.Get("ingame_tutorial09"));
                    GameManager.instance.SetView(m_objIndicateLeft, false);
                    GameManager.instance.SetView(m_objIndicateRight, false);
                }
                break;
            // Follows the same pattern as RELOAD: SetScript false here, SetScript true when the
            // bullet-time indicator is tapped in this state.
            case TUTORIAL.TUTORIAL_BLITTIME:
                {
                    m_fTime = 0.0f;
                    m_objMgrZombie.SendMessage("SetScript", false);
                    m_objBulletTime.renderer.enabled = true;
                    StepMessage(m_sndTutorialBlitTime, Language.Get("ingame_tutorial10"));
                }
                break;
            // Unlike the two previous states, entry sends no SetScript message to the zombie
            // manager.
            case TUTORIAL.TUTORIAL_GRANADE:
                {
                    m_fTime = 0.0f;
                    m_iStep = 0;
                    m_objGrenade.renderer.enabled = true;
                    StepMessage(m_sndTutorialGranade, Language.Get("ingame_tutorial11"));
                }
                break;
            // Spawns a new boss with its intro effect and plays the closing line; UpdateState
            // hides that boss after the line ends.
            case TUTORIAL.TUTORIAL_END:
                {
                    m_fTime = 0.0f;
                    m_iStep = 0;
                    m_objGrenade.renderer.enabled = false;

                    CreateBoss();

                    StepMessage(m_sndTutorialEnd, Language.Get("ingame_tutorial04"));
                }
                break;
        }
    }

    /// <summary>
    /// Advances the linear order SHOT, RELOAD, BLITTIME, GRANADE, END; any other current state is
    /// left unchanged. The zombie manager receives SetScript false before END.
    /// </summary>
    public void NextState()
    {
        if(TUTORIAL.TUTORIAL_SHOT == m_eState)
        {
            SetState( TUTORIAL.TUTORIAL_RELOAD );
        }
        else if(TUTORIAL.TUTORIAL_RELOAD == m_eState)
        {
            SetState( TUTORIAL.TUTORIAL_BLITTIME );
        }
        else if(TUTORIAL.TUTORIAL_BLITTIME == m_eState)
        {
            SetState( TUTORIAL.TUTORIAL_GRANADE );
        }
        else if(TUTORIAL.TUTORIAL_GRANADE == m_eState)
        {
            m_objMgrZombie.SendMessage("SetScript", false);
            SetState(TUTORIAL.TUTORIAL_END);
        }
    }

    delegate void ProcessInput();

    /// <summary>
    /// iPhone and Android use TutorialTouch, which reads Unity touches; every other platform uses
    /// TutorialKey, which reads iPhoneToMouse touches and the WASD keys.
    /// </summary>
    void SetTouch()
    {
        if (GameSetting.instance.APPLICATION_PLATFORM == PLATFORM.IPHONE)
        {
            UpdateInput = TutorialTouch;
        }
        else if (GameSetting.instance.APPLICATION_PLATFORM == PLATFORM.ANDROID)
        {
            UpdateInput = TutorialTouch;
        }
        else
        {
            UpdateInput = TutorialKey;
        }
    }

    /// <summary>
    /// Clamps each Euler axis to the limits and reports whether any clamp happened. Angles under
    /// 180 are treated as positive tilt and angles over 180 as negative. Example: x of 12 is above
    /// 5, so it becomes 5; x of 340 is below 355, so it becomes 355.
    /// </summary>
    Vector3 CheckMove(Vector3 vRot)
    {
        bool bMove = false;
        if (180.0f > vRot.x && DownRotateX < vRot.x)
        {
            vRot.x = DownRotateX;
            bMove = true;
        }

        if (180.0f < vRot.x && UpRotateX > vRot.x)
        {
            vRot.x = UpRotateX;
            bMove = true;
        }

        if (180.0f > vRot.y && RightRotateY < vRot.y)
        {
            vRot.y = RightRotateY;
            bMove = true;
        }

        if (180.0f < vRot.y && LeftRotateY > vRot.y)
        {
            vRot.y = LeftRotateY;
            bMove = true;
        }

        // Reaching any of the four limits completes MOVELEFT, not only a leftward turn. It records
        // SHOT as the next state and switches to REACTION_OK, whose exit-free entry lets the
        // current clip finish first.
        if ((TUTORIAL.TUTORIAL_MOVELEFT == m_eState) && bMove)
        {
            m_eNextState = TUTORIAL.TUTORIAL_SHOT;
            SetState(TUTORIAL.TUTORIAL_REACTION_OK);
        }

        return vRot;
    }

    /// <summary>
    /// Touch path. Taps on indicator colliders trigger actions, taps elsewhere on the right half
    /// fire, and drags on the left half turn the control object. With no left-half drag, the view
    /// eases back to centre.
    /// </summary>
    void TutorialTouch()
    {
        bool bMove = false;

        float fDelta = Time.deltaTime;

        if(0 < Input.touchCount)
        {
            for(int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);

                // Only a touch's first frame can hit an indicator or start firing.
                if(TouchPhase.Began == touch.phase)
                {
                    RaycastHit hit;

                    Ray ray = UiCamera.ScreenPointToRay(touch.position);

                    if(Physics.Raycast(ray, out hit))
                    {
                        if("Indicator_Reload" == hit.collider.gameObject.name)
                        {
                            // The comparison uses the underlying enum order, so reload stays
                            // available in every state declared after RELOAD. Only in RELOAD
                            // itself does a tap clear the text and send SetScript true to the
                            // zombie manager.
                            if(TUTORIAL.TUTORIAL_RELOAD <= m_eState)
                            {
                                m_sFpsManager.m_sGunScript.SendMessage("Reload");

                                if(TUTORIAL.TUTORIAL_RELOAD == m_eState)
                                {
                                    m_txtTurorial.SetText(string.Empty);
                                    m_objMgrZombie.SendMessage("SetScript", true);
                                }
                            }
                        }

                        if("Indicator_BulletTime" == hit.collider.gameObject.name)
                        {
                            if(TUTORIAL.TUTORIAL_BLITTIME <= m_eState)
                            {
                                m_sFpsManager.BlitTime();

                                if( TUTORIAL.TUTORIAL_BLITTIME == m_eState )
                                {
                                    m_txtTurorial.SetText( string.Empty );
                                    m_objMgrZombie.SendMessage("SetScript", true);
                                }
                            }
                        }

                        if("Indicator_Grenade" == hit.collider.gameObject.name)
                        {
                            if(TUTORIAL.TUTORIAL_GRANADE <= m_eState)
                            {
                                m_sFpsManager.Bomb();

                                if (TUTORIAL.TUTORIAL_GRANADE == m_eState)
                                {
                                    m_txtTurorial.SetText(string.Empty);
                                }
                            }
                        }

                    }
                    else
                    {
                        // A right-half tap that hits no collider starts auto-fire in states from
                        // SHOT up to, but not including, GRANADE. The first such tap in SHOT
                        // advances to RELOAD.
                        if ((Screen.width / 2) < touch.position.x)
                        {
                            if (TUTORIAL.TUTORIAL_SHOT <= m_eState)
                            {
                                if (TUTORIAL.TUTORIAL_GRANADE > m_eState)
                                {
                                    m_sFpsManager.m_sGunScript.SendMessage("StartFire", FireRateMode.AUTO_SHOT);

                                    m_txtTurorial.SetText(string.Empty);

                                    if (TUTORIAL.TUTORIAL_SHOT == m_eState)
                                    {
                                        SetState(TUTORIAL.TUTORIAL_RELOAD);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (TouchPhase.Ended == touch.phase)
                            {
                                m_sFpsManager.m_sGunScript.SendMessage("EndFire");
                            }
                        }
                    }
                }
                else if (TouchPhase.Ended == touch.phase)
                {
                    m_sFpsManager.m_sGunScript.SendMessage("EndFire");
                }

                
                // A stationary left-half finger counts as movement, which keeps the view from
                // easing back while it is held.
                if((TouchPhase.Moved == touch.phase) || (TouchPhase.Stationary == touch.phase))
                {
                    if((Screen.width / 2) > touch.position.x)
                    {
                        bMove = true;

                        Vector2 deltaPos = touch.deltaPosition;

                        // The finger delta is scaled and negated: horizontal movement becomes yaw
                        // and vertical movement becomes pitch. Example: a delta of (10, 0) with
                        // sensitivity 2 gives dx of -20, so the target yaw is 20 degrees higher.
                        // Lerping with a 0.016 frame time moves it about 0.32 degrees this frame.
                        float dx = deltaPos.x * sensitivity;
                        dx = dx * -1.0f;

                        float dy = deltaPos.y * sensitivity;
                        dy = dy * -1.0f;

                        Vector3 dv = m_objControl.transform.localEulerAngles + new Vector3(dy, -dx, 0.0f);
                        m_objControl.transform.localEulerAngles = Vector3.Lerp(m_objControl.transform.localEulerAngles, dv, fDelta);
                        Vector3 vec = m_objControl.transform.localEulerAngles;
                        // Clamping after the lerp keeps the view inside the limits and lets
                        // CheckMove end MOVELEFT.
                        vec = CheckMove(vec);

                        m_objControl.transform.localEulerAngles = vec;
                    }
                }
            }
        }

        // For each axis, the return target is 0 or 360, whichever lies on the same side of 180 as
        // the current angle. This keeps the lerp from swinging the long way round. Example: y at
        // 350 eases toward 360 at five times the frame time.
        if (false == bMove)
        {
            Vector3 vLocal = Vector3.zero;

            if (180.0f < m_objControl.transform.localEulerAngles.y)
            {
                vLocal.y = 360.0f;
            }

            if(180.0f < m_objControl.transform.localEulerAngles.x)
            {
                vLocal.x = 360.0f;
            }

            m_objControl.transform.localEulerAngles = Vector3.Lerp(m_objControl.transform.localEulerAngles, vLocal, 5.0f * fDelta);
        }
    }

    /// <summary>
    /// Desktop path. It mirrors the touch button logic using iPhoneToMouse, then turns the view
    /// with WASD.
    /// </summary>
    void TutorialKey()
    {
        // No input at all is processed during the opening lines.
        if(TUTORIAL.TUTORIAL_START == m_eState)
        {
            return;
        }

        if (0 < iPhoneToMouse.touchCount)
        {
            for (int i = 0; i < iPhoneToMouse.touchCount; ++i)
            {
                iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(i);

                if (TouchPhase.Began == touch.phase)
                {
                    RaycastHit hit;

                    Ray ray = UiCamera.ScreenPointToRay(touch.position);

                    if (Physics.Raycast(ray, out hit))
                    {
                        if ("Indicator_Reload" == hit.collider.gameObject.name)
                        {
                            if (TUTORIAL.TUTORIAL_RELOAD <= m_eState)
                            {
                                m_sFpsManager.m_sGunScript.SendMessage("Reload");

                                if (TUTORIAL.TUTORIAL_RELOAD == m_eState)
                                {
                                    m_txtTurorial.SetText(string.Empty);
                                    m_objMgrZombie.SendMessage("SetScript", true);
                                }
                            }
                        }

                        if ("Indicator_BulletTime" == hit.collider.gameObject.name)
                        {
                            if (TUTORIAL.TUTORIAL_BLITTIME <= m_eState)
                            {
                                m_sFpsManager.BlitTime();

                                if (TUTORIAL.TUTORIAL_BLITTIME == m_eState)
                                {
                                    m_txtTurorial.SetText(string.Empty);
                                    m_objMgrZombie.SendMessage("SetScript", true);
                                }
                            }
                        }

                        if ("Indicator_Grenade" == hit.collider.gameObject.name)
                        {
                            if (TUTORIAL.TUTORIAL_GRANADE <= m_eState)
                            {
                                m_sFpsManager.Bomb();

                                if (TUTORIAL.TUTORIAL_GRANADE == m_eState)
                                {
                                    m_txtTurorial.SetText(string.Empty);
                                }
                            }
                        }
                    }
                    else
                    {
                        if ((Screen.width / 2) < touch.position.x)
                        {
                            if (TUTORIAL.TUTORIAL_SHOT <= m_eState)
                            {
                                if(TUTORIAL.TUTORIAL_GRANADE > m_eState)
                                {
                                    m_sFpsManager.m_sGunScript.SendMessage("StartFire", FireRateMode.AUTO_SHOT);

                                    m_txtTurorial.SetText(string.Empty);

                                    if (TUTORIAL.TUTORIAL_SHOT == m_eState)
                                    {
                                        SetState(TUTORIAL.TUTORIAL_RELOAD);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (TouchPhase.Ended == touch.phase)
                            {
                                m_sFpsManager.m_sGunScript.SendMessage("EndFire");
                            }
                        }
                    }
                }
                else if (TouchPhase.Ended == touch.phase)
                {
                    m_sFpsManager.m_sGunScript.SendMessage("EndFire");
                }
            }
        }

        // Keys only set a step of one sensitivity per axis; S overrides W and D overrides A when
        // both are held. Example: sensitivity 3 with a 0.02 frame time moves about 0.06 degrees
        // per frame.
        bool bMove = false;
        Vector3 vMove = Vector3.zero;
        float fSense = sensitivity;

        if (Input.GetKey(KeyCode.W))
        {
            vMove.x = -fSense;
            bMove = true;
        }

        if (Input.GetKey(KeyCode.S))
        {
            vMove.x = fSense;
            bMove = true;
        }

        if (Input.GetKey(KeyCode.A))
        {
            vMove.y = -fSense;
            bMove = true;
        }

        if (Input.GetKey(KeyCode.D))
        {
            vMove.y = fSense;
            bMove = true;
        }

        Vector3 vRot = m_objControl.transform.localEulerAngles;

        float fDelta = Time.deltaTime;

        Vector3 dv = m_objControl.transform.localEulerAngles + vMove;
        vRot = Vector3.Lerp(m_objControl.transform.localEulerAngles, dv, fDelta);

        // Clamping runs only while a key is held, so only key movement can end MOVELEFT on this
        // path.
        if (bMove)
        {
            vRot = CheckMove(vRot);

            m_objControl.transform.localEulerAngles = vRot;
        }
        else
        {
            // Without a key held, the view eases back to centre using the same 0-or-360 targets as
            // the touch path.
            Vector3 vLocal = Vector3.zero;

            if (180.0f < m_objControl.transform.localEulerAngles.y)
            {
                vLocal.y = 360.0f;
            }

            if (180.0f < m_objControl.transform.localEulerAngles.x)
            {
                vLocal.x = 360.0f;
            }

            m_objControl.transform.localEulerAngles = Vector3.Lerp(m_objControl.transform.localEulerAngles, vLocal, 5.0f * fDelta);
        }
    }
}
