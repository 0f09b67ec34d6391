/*
 * Drives the objective select screen, a horizontal strip of six pages that the player moves
 * through by dragging, flicking or tapping arrows. Update runs either the scroll animation or
 * touch input in a given frame, so input is ignored until a page change finishes. m_vBasic is the
 * rest position the strip scrolls to, and m_iObjective is the 1-based page shown there; MoveScorll
 * and ArrowMove change both together. OnDisable writes the page back to GameManager. A short tap
 * raycasts instead and dispatches to guns, store, stat, stamina, quit or the arrows.
 */
using UnityEngine;

public class SelectManagerScript : MonoBehaviour
{
    /// <summary>
    /// Minimum drag distance, in world units, for a quick flick to change page.
    /// </summary>
    const float m_fTouchMove = 80f;

    /// <summary>
    /// Page n rests at x = SCREEN_WIDTH * (n - 1) + 1.5 * SCREEN_WIDTH, so this is page 1 and
    /// MAX_RIGHT_X (6.5 widths) is page 6; with a width of 960 these are 1440 and 6240.
    /// </summary>
    private Vector3 FIRST_POSITION = new Vector3(GameSetting.SCREEN_WIDTH + GameSetting.SCREEN_WIDTH / 2f, -160f, -100f);
    private static float MAX_LEFT_X = GameSetting.SCREEN_WIDTH + GameSetting.SCREEN_WIDTH / 2f;
    private float MAX_RIGHT_X = 7f * GameSetting.SCREEN_WIDTH - GameSetting.SCREEN_WIDTH / 2f;

    SelectState m_eSelectState;
    GameObject m_objControlBar;
    GameObject m_objControlBarScroll;
    GameObject m_objObjective;

    float m_fDeltaX;
    Vector3 m_vBasic;

    Vector2 m_vTouch;

    bool m_bScroll;
    float m_fScrollSpeed;

    float m_fTouchTime;
    /// <summary>
    /// Sign of the current scroll: +1 raises x and the page, -1 lowers both. UpdateScroll reads it,
    /// so it must be set before Scroll is started.
    /// </summary>
    int m_iDir;

    public AudioClip m_sndSelect;
    public AudioClip[] m_arrsndSelect;

    float m_fTime;
    int m_iObjective;

    TextMesh m_txtObjective;
    bool m_bTouch;

    public GameObject[] m_arrSound;
    GameObject m_objArrow;

    private void SetState(SelectState sState)
    {
        switch (m_eSelectState)
        {
            case SelectState.SelectMenu:
                {

                }
                break;

            case SelectState.SelectGun:
                {
                    
                }
                break;
        }


        // Entering SelectMenu shows the page scroll bar again, refreshes the bar's medals and
        // indicators, and resyncs its number to the stored objective. SelectGun hides the scroll
        // bar while the weapon popup is open.
        switch (sState)
        {
            case SelectState.SelectMenu:
                {
                    GameManager.instance.SetView(m_objControlBarScroll, true);
                    m_objControlBar.SendMessage("SetMedal");
                    m_objControlBar.SendMessage("SetIndicate");
                    m_objControlBarScroll.SendMessage("SetNum", GameManager.instance.m_iObjective - 1);
                    SetArrowView();
                }
                break;

            case SelectState.SelectGun:
                {
                    GameManager.instance.SetView(m_objControlBarScroll, false);
                }
                break;
        }
        m_eSelectState = sState;
    }

    private void Init()
    {
        // m_vBasic starts at page 1; InitPosition moves it to the current page only on later
        // entries.
        m_vBasic = FIRST_POSITION;
        m_iObjective = GameManager.instance.m_iObjective;
        InitPosition();
        m_bScroll = false;
        m_bTouch = false;
    }

    private void SetPosition()
    {
        Vector3 vpos = FIRST_POSITION;
        vpos.x = (m_iObjective * GameSetting.SCREEN_WIDTH) + (GameSetting.SCREEN_WIDTH / 2f);
        transform.position = vpos;
    }

    private void InitPosition()
    {
        // The strip itself is always placed at the current page, with no animation.
        SetPosition();

        // On the first entry of a session the scroll bar gets -1 and m_vBasic stays at page 1. On
        // later entries the bar and m_vBasic both follow the stored objective.
        if (false == GameManager.instance.StartSelect)
        {
            GameManager.instance.StartSelect = true;
            m_objControlBarScroll.SendMessage("SetNum", -1);
        }
        else
        {
            m_objControlBarScroll.SendMessage("SetNum", GameManager.instance.m_iObjective-1);
            m_vBasic.x = FIRST_POSITION.x + GameSetting.SCREEN_WIDTH * (m_iObjective - 1);
        }
        SetArrowView();
    }

	// Use this for initialization
    void Awake()
    {
        // Resets the time scale on entering the screen, so a slowed or stopped time scale from a
        // previous scene does not carry over.
        Time.timeScale = 1;

        SetObject();

        GameSetting.instance.DestoryAd();

        if ("Title" == GameSetting.instance.S_PRESCENE)
        {
            // Set is treated as 1-based, so Set 1 plays the first clip in m_arrsndSelect. A clip
            // plays only when arriving from the Title scene.
            int iIndex = GameManager.instance.Set - 1;
            audio.clip = m_arrsndSelect[iIndex];
            audio.Play();
        }
    }

    private void SetObject()
    {
        m_objControlBar = transform.FindChild("bar").gameObject;
        m_objControlBarScroll = transform.FindChild("Bar_scroll").gameObject;
        m_objObjective = transform.FindChild("Objective").gameObject;

        m_objArrow = transform.FindChild("ArrowPosition").gameObject;        
    }

    void Start()
    {
        GameSetting.instance.FadeIn(gameObject);

        GunManager.instance.AllGunpChaseCheck();

        // Start runs after Awake, so SetObject has already found the children that Init and
        // InitPosition use.
        m_eSelectState = SelectState.SelectMenu;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            LogManager.instance.IsJainbreake();
        }

        EtceteraAndroid.hideProgressDialog();

        Init();
    }

    void Resume()
    {
        enabled = true;
        m_objControlBar.SendMessage("SetIndicate");
    }

    void Pause()
    {
        // Disabling the component stops Update, which freezes both scrolling and input while
        // paused.
        enabled = false;
        GameSetting.instance.DestoryAd();
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        // Saving the page here lets the next visit restore it through Init, and S_PRESCENE tells
        // the next scene where it came from.
        GameManager.instance.m_iObjective = m_iObjective;
        GameSetting.instance.S_PRESCENE = "Select";
    }

    // 받은 버튼 아이디를 확인하고 그에 따른 로직 처리
    void iPhonealertButtonClicked(string positiveButton)
    {
        if (Language.Get("popup_datatrans_yes") == positiveButton)
        {

        }
    }

    void Scroll(float fTime)
    {
        // A scroll already in progress keeps its speed and target.
        if (m_bScroll) return;

        float fDifvalue = m_vBasic.x - transform.position.x;
        float fValue = Mathf.Abs(fDifvalue);
        m_bScroll = true;
        // Speed is distance divided by time, so every scroll lasts about fTime seconds whatever
        // the distance: 960 units in 0.15 s gives 6400 units per second.
        m_fScrollSpeed = fValue / fTime;
    }

    void UpdateScroll()
    {
        if (m_bScroll)
        {
            Vector3 vpos = transform.position;
            vpos.x += m_fScrollSpeed * Time.deltaTime * m_iDir;
            // Arrival is detected when x passes the target in the current direction; x is then
            // snapped to m_vBasic so no overshoot remains.
            bool bArrived = m_iDir > 0 ? vpos.x >= m_vBasic.x : vpos.x <= m_vBasic.x;

            if (bArrived)
            {
                m_bScroll = false;
                vpos.x = m_vBasic.x;
            }
            transform.position = vpos;
        }
    }

    void SetArrowView()
    {
        GameObject left_arrow = m_objArrow.transform.FindChild("Arrow_Left").gameObject;
        GameObject right_arrow = m_objArrow.transform.FindChild("Arrow_Right").gameObject;
        // Page 1 shows only Arrow_Left and page 6 only Arrow_Right; other pages just make the
        // arrow parent visible.
        if (m_iObjective == 1)
        {
            GameManager.instance.SetView(right_arrow, false);
            GameManager.instance.SetView(left_arrow, true);
        }
        else if (m_iObjective == 6)
        {
            GameManager.instance.SetView(right_arrow, true);
            GameManager.instance.SetView(left_arrow, false);
        }
        else
        {
            GameManager.instance.SetView(m_objArrow, true);
        }
    }

    void StartMenu()
    {
        Init();
    }

    void StarNextLevel(string strNextScene)
    {
        StartCoroutine(GameSetting.instance.NextLevel(gameObject, strNextScene, null));
    }

    void OnStart()
    {
        m_objControlBar.SendMessage("SetScript", true);
    }

    void SetGunInformation(GameObject objGun)
    {
        SetState(SelectState.SelectGun);

        GameObject obj = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.WEAPONSELECT, gameObject, string.Empty);
        obj.SendMessage("OnStart", objGun);
    }

    void PressedGun(GameObject objHit)
    {
        string strGunName = objHit.name;
        // The hit object's name is the gun key, stored in GunManager before the unlock check.
        GunManager.instance.GunName = strGunName;

        GunData gunData = GunManager.instance.GetGunData(strGunName);
        // A locked gun opens a message popup. An unlock stage of 10 or 20 gets its own objective
        // message with ACT tier + 1 (tier 0 gives ACT 1); any other stage gets popup_text09 with
        // the tier unchanged.
        if (false == gunData.UnlockStage())
        {
            string strMessage = string.Empty;
            string strDesGunTear = "ACT " + (gunData.iTier + 1).ToString();

            if (10 == gunData.iStageUnlock)
            {
                strMessage = "gun_unlock_objective01";

            }
            else if (20 == gunData.iStageUnlock)
            {
                strMessage = "gun_unlock_objective02";
            }
            else
            {
                strMessage = "popup_text09";
                strDesGunTear = "ACT " + gunData.iTier.ToString();
            }

            GameObject obj = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.MESSAGE, gameObject, string.Empty);
            obj.GetComponent<PopUpScript>().SetMessage(PopUpScript.eMessagePopUp.GunBuy, strMessage, strDesGunTear, string.Empty, string.Empty, string.Empty, string.Empty);
        }
        else
        {
            // An unlocked gun hides the arrows and switches to SelectGun before the weapon popup
            // opens for that gun.
            GameManager.instance.SetView(m_objArrow, false);
            SetGunInformation(objHit);
        }
    }

    void UpdateInput()
    {
        // Only the first touch is read; with no touches the strip does not move.
        if (0 < iPhoneToMouse.touchCount)
        {
            //First touch		
            iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);

            // Move start
            if (TouchPhase.Began == touch.phase)
            {
                // A new touch records its start point and the time on m_fTime's clock, which the
                // flick test uses on release.
                m_fDeltaX = 0;
                m_vTouch = touch.position;
                m_fTouchTime = m_fTime;
                m_bTouch = true;
            }

            // Move
            if (m_bTouch)
            {
                // The pixel drag becomes a world distance by projecting 0 and m_fDeltaX through
                // the main camera. Subtracting makes the strip follow the finger, and the result
                // is clamped to the page 1 to page 6 range.
                m_fDeltaX = touch.position.x - m_vTouch.x;
                Vector3 vStart, vEnd;
                Vector3 vpos = m_vBasic;

                vStart = Camera.main.ScreenToWorldPoint(new Vector3(0f, 0f));
                vEnd = Camera.main.ScreenToWorldPoint(new Vector3(m_fDeltaX, 0f, 0f));
                vpos.x += vStart.x - vEnd.x;

                if (MAX_LEFT_X > vpos.x)
                {
                    vpos.x = MAX_LEFT_X;
                }
                if (MAX_RIGHT_X < vpos.x)
                {
                    vpos.x = MAX_RIGHT_X;
                }

                transform.position = vpos;
            }
            else
            {
                // A touch whose Began phase was missed, for example because a scroll was running,
                // starts a drag from its current point.
                m_fDeltaX = 0;
                m_vTouch = touch.position;
                m_fTouchTime = m_fTime;
                m_bTouch = true;
            }

            // Move end
            if (TouchPhase.Ended == touch.phase)
            {
                if (m_bTouch)
                {
                    m_bTouch = false;
                }
                else
                {
                    return;
                }

                // fMoveX is how far the strip was dragged from its rest position; under 6 units on
                // both axes counts as a tap.
                float fMoveX = transform.position.x - m_vBasic.x;
                float fDif = Mathf.Abs(fMoveX);

                float fY = Mathf.Abs(transform.position.y - m_vBasic.y);

                if (fDif < 6f && fY < 6f)
                {
                    // Input button
                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(touch.position);

                    // Any hit plays the select sound, and every hit returns before the snap logic,
                    // so a tap never moves the strip to another page. A miss falls through to the
                    // snap logic below.
                    if (Physics.Raycast(ray, out hit))
                    {
                        string strName = hit.collider.gameObject.name;
                        audio.clip = m_sndSelect;
                        audio.Play();

                        if (hit.collider.CompareTag("Ui_Gun"))
                        {
                            PressedGun(hit.collider.gameObject);
                        }

                        if ("UI_bar_store" == strName)
                        {
                            GameSetting.instance.SetIndicate("INDICATE_STORE", true);
                            StarNextLevel("store");
                        }

                        if ("UI_bar_set" == strName)
                        {
                            PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.STAMINA, gameObject, string.Empty);
                        }

                        if ("UI_bar_stat" == strName)
                        {
                            GameSetting.instance.SetIndicate("INDICATE_STAT", true);
                            PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.MYINFO, gameObject, string.Empty);
                        }

                        if ("Quit" == strName)
                        {
                            StarNextLevel("Title");
                        }

                        if ("Arrow_Left" == strName)
                        {
                            // Arrow_Left raises the page and Arrow_Right lowers it, which matches
                            // which arrow SetArrowView leaves visible on pages 1 and 6.
                            ArrowMove(1);
                            return;
                        }

                        if ("Arrow_Right" == strName)
                        {
                            ArrowMove(-1);
                            return;
                        }
                        return;
                    }
                }

                m_vBasic.y = transform.position.y;

                float fDifValue = Mathf.Abs(fMoveX);
                // A drag past half a screen always changes page. A shorter drag changes page only
                // if it exceeds 80 units within 0.8 s of touch-down: 100 units in 0.5 s flicks to
                // the next page, while 100 units in 1 s springs back.
                if (fDifValue > GameSetting.SCREEN_WIDTH / 2f)
                {
                    MoveScorll(fMoveX);
                }
                else
                {
                    if (fDifValue > m_fTouchMove && m_fTime < m_fTouchTime + 0.8f)
                    {
                        MoveScorll(fMoveX);
                    }
                    else
                    {
                        // Spring back: the direction points from the strip toward the unchanged
                        // m_vBasic.
                        m_iDir = (m_vBasic.x > transform.position.x) ? 1 : -1;
                    }
                }
                // Every release that is not a tap animates to m_vBasic over 0.15 s.
                Scroll(0.15f);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape, which is the Android back key, shows a quit confirmation.
            EtceteraAndroid.showAlert(Language.Get("popup_quit"), Language.Get("popup_quittext"), Language.Get("popup_quityes"), Language.Get("popup_quitno"));
        }
    }

	// Update is called once per frame
	void Update () 
	{
        // m_fTime keeps counting even while scrolling and serves as the clock for the flick test.
        m_fTime += Time.deltaTime;

        if (m_bScroll)
        {
            UpdateScroll();
        }
        else
        {
            UpdateInput();
        }
	}

    void MoveScorll(float fDifValue)
    {
        // A drag toward larger x (fMoveX > 0) raises the page by one. m_vBasic moves one screen
        // width the same way and is clamped to the page range.
        m_iDir = (0f < fDifValue) ? 1 : -1;
        m_iObjective += m_iDir;

        m_objControlBarScroll.SendMessage("SetNum", m_iObjective - 1);

        Vector3 vpos = m_vBasic + new Vector3(GameSetting.SCREEN_WIDTH * m_iDir, 0f);
        if (MAX_LEFT_X > vpos.x)
        {
            vpos.x = MAX_LEFT_X;
        }
        if (MAX_RIGHT_X < vpos.x)
        {
            vpos.x = MAX_RIGHT_X;
        }

        m_vBasic = vpos;

        SetArrowView();
    }

    void ArrowMove(int iDir)
    {
        // The arrows stop at page 1 going down and at page 6 going up. Otherwise m_vBasic is
        // recomputed from the page with the same formula as FIRST_POSITION.
        if (m_iObjective == 1 && iDir == -1)
        {
            return;
        }
        if (m_iObjective == 6 && iDir == 1)
        {
            return;
        }

        m_iDir = iDir;
        m_iObjective += iDir;

        Vector3 vpos = m_vBasic;
        vpos.x = FIRST_POSITION.x + GameSetting.SCREEN_WIDTH * (m_iObjective - 1);
        m_vBasic = vpos;

        m_objControlBarScroll.SendMessage("SetNum", m_iObjective - 1);

        Scroll(0.15f);

        SetArrowView();
    }

}
