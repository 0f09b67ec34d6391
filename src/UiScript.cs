/*
 * Drives the in-game HUD: Start applies shared text materials, hides or shows the boss gauge, fire
 * hint and reload widgets by stage, set and equipped items, then lays out a row of small item
 * icons. SetObject caches the bomb and time-stop widgets of the current game mode, and must run
 * before SetBomb, SetBlitTime, SetViewBomb, SetViewBlit and their hell-gate variants, which only
 * write to those cached references. In mission mode the hell-gate count texts are never cached, so
 * their setters check the mode first. The reload widgets are reset in Start before ViewCatridge
 * and ViewIronBullet switch on the parts that apply.
 */
using UnityEngine;

public class UiScript : MonoBehaviour
{
    private const float DEFAULT_Z = 100f;
    private const int VIEW_FIRETEXT_SET = 1;
    private const int VIEW_FIRETEXT_STAGE = 3;
    public GameObject m_objSmallItem;
    public Material m_matTextShared = null;
    private Material m_matExTShared = null;
    private Material m_matExTSharedTwo = null;
    public GameObject[] m_arrBossGauge;
    public GameObject m_objKillInfo;
    public GameObject m_objFire;
    public GameObject[] m_gObjNonReload;
    /// <summary>
    /// Base position of the first small item icon; ChangeSmallItem moves each later icon left by
    /// SMALLITEM_INTERVAL and replaces z with DEFAULT_Z.
    /// </summary>
    public Vector3 VSmallITem = new Vector3(462, -278, -10);			// Small Item Position
    public float SMALLITEM_INTERVAL = 30;								// interval

    #region 游戏数据
    //地狱门模式炸弹预制件
    private GameObject m_oHellModeBomb;
    //故事模式炸弹预制件
    private GameObject m_oMissionModeBomb;
    //故事模式炸弹数量文本
    private TextMesh m_tBomb;
    //地狱门模式炸弹数量文本
    private TextMesh m_tBombHellCount;
    //炸弹购买文本
    private ExText m_tBombBuy;
    
    //地狱门模式时停预制件
    private GameObject m_oHellModeBlitTime;
    //故事模式时停预制件
    private GameObject m_oMissionModeBlitTime;
    //故事模式时停次数文本
    private TextMesh m_tBlitTime;
    //地狱门模式时停次数文本
    private TextMesh m_tBlitTimeCount;
    //时停购买文本
    private ExText m_tBlitTimeBuy;
    #endregion

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Gives every child TextMesh the shared material, except the boss health text and anything
        // tagged Pause, which keep their own.
        TextMesh[] textMeshAr = GetComponentsInChildren<TextMesh>();
        for (int i = 0; i < textMeshAr.Length; ++i)
        {
            if ("txtBoss" == textMeshAr[i].gameObject.name) // 보스 체력 텍스트는 게임이 진행중일 때 직접 설정합니다.
                continue;

            if (textMeshAr[i].gameObject.CompareTag("Pause"))
                continue;

            if(textMeshAr[i].gameObject.renderer)
                textMeshAr[i].gameObject.renderer.sharedMaterial = m_matTextShared;
        }

        // Runs after the TextMesh pass; it touches only ExText components, so the two passes
        // assign different font materials.
        SetLanguage();
        bool bTutorial = (GameSetting.TUTORIAL_GAMESTAGE == GameManager.instance.Stage);
        GameManager.instance.SetView(m_objKillInfo, !bTutorial);
        GameManager.instance.SetView(transform.FindChild("pause").gameObject, !bTutorial);

        for (int i = 0; i < m_arrBossGauge.Length; ++i)
        {
            // The gauge shows only on stages divisible by 10: stage 20 shows it, stage 15 hides
            // it; the tutorial stage is then forced off.
            m_arrBossGauge[i].renderer.enabled = ((GameManager.instance.Stage % 10) == 0);
            if (GameManager.instance.Stage == GameSetting.TUTORIAL_GAMESTAGE)
                m_arrBossGauge[i].renderer.enabled = false;
        }

        Transform[] arrTrans = m_objFire.GetComponentsInChildren<Transform>();
        // All fire-hint parts are hidden first, so outside the set and stage limit below they stay
        // hidden; Set 1 Stage 4 leaves them off.
        foreach (Transform t in arrTrans)
            t.renderer.enabled = false;
        if (VIEW_FIRETEXT_SET == GameManager.instance.Set && VIEW_FIRETEXT_STAGE >= GameManager.instance.Stage) // 1 Set 3 스테이지까지만 노출
        {
            arrTrans = m_objFire.GetComponentsInChildren<Transform>();
            foreach (Transform t in arrTrans)
                t.renderer.enabled = true;
        }

        GameObject goUi = transform.FindChild("reload").gameObject;
        // Deactivates every Transform under reload, the root included, then reactivates only the
        // listed objects, giving ViewCatridge and ViewIronBullet a known starting state to switch
        // parts on from.
        Transform[] arrReload = goUi.GetComponentsInChildren<Transform>();
        foreach (Transform t in arrReload)
            t.active = false;
        for (int i = 0; i < m_gObjNonReload.Length; ++i)
            m_gObjNonReload[i].active = true;

        // These three must follow the reload reset above, or the reset would undo the icons they
        // enable.
        ViewCatridge();
        ViewIronBullet();
        ChangeSmallItem();
    }
    #region Object 설정
    /// <summary>
    /// Looks up the Bomb and BlitTime widgets, hides the variant for the other game mode and caches
    /// the text components for the current one. The buy texts are cached in both modes.
    /// </summary>
    public void SetObject()
    {
        GameObject goBomb = transform.FindChild("Bomb").gameObject;
        m_oHellModeBomb = goBomb.transform.FindChild("HellGate").gameObject;
        m_oMissionModeBomb = goBomb.transform.FindChild("MissionMode").gameObject;
        
        GameObject goBlitTime = transform.FindChild("BlitTime").gameObject;
        m_oHellModeBlitTime = goBlitTime.transform.FindChild("HellGate").gameObject;
        m_oMissionModeBlitTime = goBlitTime.transform.FindChild("MissionMode").gameObject;


        //根据游戏模式设置文本
        if (GameSet.GameMode == GAMEMODE.GAME_MISSION)
        {
            //故事模式炸弹设置
            GameManager.instance.SetView(m_oHellModeBomb, false);//地狱门模式炸弹预制件
            m_tBomb = m_oMissionModeBomb.transform.FindChild("txtBomb").GetComponent<TextMesh>();//炸弹文本
            //故事模式时停设置
            GameManager.instance.SetView(m_oHellModeBlitTime, false);//地狱门模式时停预制件
            m_tBlitTime = m_oMissionModeBlitTime.transform.FindChild("txtBlitTime").GetComponent<TextMesh>();//时停文本
        }
        else
        {
            //地狱门模式炸弹设置
            GameManager.instance.SetView(m_oMissionModeBomb, false);//故事模式炸弹预制件
            m_tBomb = m_oHellModeBomb.transform.FindChild("txtBomb").GetComponent<TextMesh>();//炸弹文本
            m_tBombHellCount = m_oHellModeBomb.transform.FindChild("txtBomb_Count").GetComponent<TextMesh>();//炸弹数量文本
            //地狱门模式时停设置
            GameManager.instance.SetView(m_oMissionModeBlitTime, false);//故事模式时停预制件
            m_tBlitTime = m_oHellModeBlitTime.transform.FindChild("txtBlitTime").GetComponent<TextMesh>();//时停文本
            m_tBlitTimeCount = m_oHellModeBlitTime.transform.FindChild("txtBlitTime_Count").GetComponent<TextMesh>();//时停次数文本
        }
        m_tBombBuy = goBomb.transform.FindChild("text_Buy").GetComponent<ExText>();
        m_tBlitTimeBuy = goBlitTime.transform.FindChild("text_Buy").GetComponent<ExText>();

    }
    #endregion

    void SetLanguage()
    {
        m_matExTShared = LocalizeManager.instance.GetMaterial(ExText.FontCount.FontOne);
        m_matExTSharedTwo = LocalizeManager.instance.GetMaterial(ExText.FontCount.FontTwo);

        ExText[] textAr = GetComponentsInChildren<ExText>();
        for (int i = 0; i < textAr.Length; ++i)
        {
            if (textAr[i].gameObject.renderer)
            {
                ExText.FontCount fontCntState = textAr[i].GetFontNum();
                if (fontCntState == ExText.FontCount.FontOne)
                {
                    textAr[i].gameObject.renderer.sharedMaterial = m_matExTShared;
                }
                else if (fontCntState == ExText.FontCount.FontTwo)
                {
                    textAr[i].gameObject.renderer.sharedMaterial = m_matExTSharedTwo;
                }
            }
        }
    }
    /// <summary>
    /// Mirrors the fire button across x according to the handedness option, keeping its distance
    /// from the centre: a local x of -120 becomes 120 when GameHandler is set and stays -120
    /// otherwise.
    /// </summary>
    void SetOption()
    {
        OptionData optionData = GameManager.instance.optionData;
        Vector3 v3 = m_objFire.transform.localPosition;
        float fXpos = v3.x;
        fXpos = Mathf.Abs(fXpos);
        if (optionData.GameHandler) // 우혹
        {
            v3.x = fXpos;
        }
        else // 좌혹
        {
            v3.x = -fXpos;
        }
        m_objFire.transform.localPosition = v3;
    }
    /// <summary>
    /// Builds a row of small icons, one per owned item that has one, skipping the tutorial stage.
    /// The row index grows only when an icon is actually created, so skipped items leave no gaps.
    /// </summary>
    void ChangeSmallItem()
    {
        if (GameSetting.TUTORIAL_GAMESTAGE == GameManager.instance.Stage)
            return;

        SItem[] itemAc = GameManager.instance.ItemData;
        int iRowIndex = 0;
        int[] arrNonSmallIcon = { (int)ITEM.ITEM_GUNDAMAGEUP, (int)ITEM.ITEM_HEALTHUP, (int)ITEM.ITEM_RATEOFFIRE };
        for (int i = 0; i < itemAc.Length; ++i)
        {
            SItem item = itemAc[i];

            bool bSkip = false;
            foreach (int iType in arrNonSmallIcon)
            {
                if (item.iType == iType)
                    bSkip = true;
            }
            // Items whose type is 4, 5 or 3 get no small icon.
            if (bSkip)
                continue;

            // The item is swapped for its level-up form before the icon check, so the icon,
            // texture and count all come from that form.
            item = GameManager.instance.GetLevelUpItem(item);

            if (true == GameSetting.instance.HasSmallIcon(item))
            {
                GameObject goSmallItem = (GameObject)Instantiate(m_objSmallItem);
                // The icon and its count text both go on layer 9.
                goSmallItem.layer = 9;
                GameObject goSmallItemNum = goSmallItem.transform.FindChild("Text_ItemText").gameObject;
                goSmallItemNum.layer = 9;
                Vector3 vPos = VSmallITem;
                // Each icon sits one interval left of the previous: with the defaults, the third
                // icon (index 2) lands at x = 462 - 2 * 30 = 402.
                vPos.x -= iRowIndex * SMALLITEM_INTERVAL;
                vPos.z = DEFAULT_Z;
                // The position is set while the icon is still unparented, and assigning
                // transform.parent keeps the world position, so vPos is in effect a world
                // position.
                goSmallItem.transform.localPosition = vPos;
                goSmallItem.transform.parent = this.transform;
                // Accessing renderer.material gives this icon its own material instance, so
                // setting the texture does not change other icons sharing the prefab material.
                goSmallItem.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, item.iType);
                GameSetting.instance.SetIconCount(item, goSmallItem);
                iRowIndex++;
            }
        }
    }
    /// <summary>
    /// Plays the bomb attention animation, or stops it and restores the bomb to its resting scale.
    /// </summary>
    void IndicateBomb(bool bOn)
    {
        if (true == bOn)
            transform.FindChild("Bomb").animation.Play("UI_fps_bomb");
        else
        {
            transform.FindChild("Bomb").animation.Stop();
            // Stopping an animation does not rewind it, so the scale is set back to 0.5
            // explicitly.
            transform.FindChild("Bomb").transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
        }

    }
    /// <summary>
    /// Chooses the reload display from two equipped items: both, only the first, or only the
    /// second. With neither equipped nothing is changed, leaving the state from Start's reset.
    /// </summary>
    void ViewCatridge()
    {
        if (GameSetting.TUTORIAL_GAMESTAGE == GameManager.instance.Stage)
            return;

        GameObject goReload = transform.FindChild("reload").gameObject;

        SItem itemInfinity = GameManager.instance.ItemData[(int)ITEM.ITEM_RELOADFREE]; // 3 : 무한 장전
        SItem itemReload = GameManager.instance.ItemData[(int)ITEM.ITEM_INFINITYCARTRIDGE]; // 2 : 장전수

        // 무한장전 & 장전수
        if (true == itemInfinity.Equip && true == itemReload.Equip)
        {
            goReload.transform.FindChild("InfinityBulletIcon1").active = false;
            goReload.transform.FindChild("InfinityBulletIcon2").active = true;
            goReload.transform.FindChild("ReloadIcon").active = false;
            goReload.transform.FindChild("txtAutomatic").active = true;
            goReload.transform.FindChild("txtReload").active = false;

            goReload.transform.FindChild("txtShell").active = false;
            goReload.transform.FindChild("txtShellSlash").active = false;
            goReload.transform.FindChild("txtTotalShell").active = false;
        }
        // 무한장전
        else if (true == itemInfinity.Equip)
        {
            goReload.transform.FindChild("InfinityBulletIcon1").active = false;
            goReload.transform.FindChild("InfinityBulletIcon2").active = false;
            goReload.transform.FindChild("ReloadIcon").active = false;
            goReload.transform.FindChild("txtAutomatic").active = true;
            goReload.transform.FindChild("txtReload").active = false;

            GameObject goTxtShell = goReload.transform.FindChild("txtShell").gameObject;
            Vector3 vShellPos = goTxtShell.transform.localPosition;
            // Shifts the shell count 74 units right into the space left by the hidden slash and
            // total. The shift adds to the current position, so each call moves it again.
            vShellPos.x += 74;
            goTxtShell.transform.localPosition = vShellPos;
            goTxtShell.active = true;
            goReload.transform.FindChild("txtShellSlash").active = false;
            goReload.transform.FindChild("txtTotalShell").active = false;
        }
        // 장전수
        else if (true == itemReload.Equip)
        {
            goReload.transform.FindChild("InfinityBulletIcon1").active = true;
            goReload.transform.FindChild("InfinityBulletIcon2").active = false;
            goReload.transform.FindChild("ReloadIcon").active = true;
            goReload.transform.FindChild("txtAutomatic").active = false;
            goReload.transform.FindChild("txtReload").active = true;

            goReload.transform.FindChild("txtShell").active = true;
            goReload.transform.FindChild("txtShellSlash").active = true;
            goReload.transform.FindChild("txtTotalShell").active = false;
        }
    }
    /// <summary>
    /// Shows the armour-piercing bullet icon when the iron bullet item is equipped, and the normal
    /// bullet icon otherwise.
    /// </summary>
    void ViewIronBullet()
    {
        if (GameSetting.TUTORIAL_GAMESTAGE == GameManager.instance.Stage)
            return;

        GameObject goReload = transform.FindChild("reload").gameObject;

        SItem itemIronBullet = GameManager.instance.ItemData[(int)ITEM.ITEM_IRON_BULLET]; // 0 : 스틸탄
        if (itemIronBullet.Equip)
        {
            goReload.transform.FindChild("BulletIcon").active = false;
            goReload.transform.FindChild("BulletAPBIcon").active = true;
        }
        else
        {
            goReload.transform.FindChild("BulletAPBIcon").active = false;
            goReload.transform.FindChild("BulletIcon").active = true;
        }
    }
    #region 炸弹和时停
    //设置炸弹数量
    public void SetBomb(int iCount)
    {
        // Writes into the text cached by SetObject for the current mode.
        m_tBomb.text = iCount.ToString();
    }
    //设置地狱门模式炸弹数量
    public void SetHellGateBomb(int iCount)
    {
        if (GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
            m_tBombHellCount.text = iCount.ToString();
    }
    //设置炸弹状态
    public void SetViewBomb(bool bView)
    {
        // The buy text is shown exactly when the bomb widget is hidden, and the reverse.
        if (GameSet.GameMode == GAMEMODE.GAME_MISSION)
        {
            GameManager.instance.SetView(m_oMissionModeBomb, bView);
            
        }
        else
        {
            GameManager.instance.SetView(m_oHellModeBomb, bView);
        }

        GameManager.instance.SetView(m_tBombBuy.gameObject, !bView);
    }

    //设置时停次数
    public void SetBlitTime(int iCount)
    {
        m_tBlitTime.text = iCount.ToString();
    }
    //设置地狱门模式时停次数
    public void SetHellGateBlitTime(int iCount)
    {
        if (GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
            m_tBlitTimeCount.text = iCount.ToString();
    }
    //设置时停状态
    public void SetViewBlit(bool bView)
    {
        // Same pairing as the bomb: the buy text is visible only while the time-stop widget is
        // hidden.
        if (GameSet.GameMode == GAMEMODE.GAME_MISSION)
        {
            GameManager.instance.SetView(m_oMissionModeBlitTime, bView);

        }
        else
        {
            GameManager.instance.SetView(m_oHellModeBlitTime, bView);
        }

        GameManager.instance.SetView(m_tBlitTimeBuy.gameObject, !bView);
    }
    #endregion
}
