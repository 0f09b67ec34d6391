/*
 * Drives the weapon detail popup for one gun. OnStart links the popup to the chosen gun object,
 * fills the stat, level and price texts, and shows either the Buy or the Play control. Update
 * reads a released touch through the popup camera and routes it to closing, playing, the decal
 * popup, the info popup or buying. A purchase completes in place with Gp or through a store item,
 * and the store result arrives via PurchasedViewEvent to refresh the same controls. Pause and
 * Resume toggle the script and its camera, and Quit restores the control object and the gun before
 * destroying the popup.
 */
using UnityEngine;

public class SelectGunInformationScript : MonoBehaviour
{
    GameObject m_objSelectGun;
    GameObject m_objControl;
    Camera m_cCamera;

    GameObject m_objControlBarInfo;
    GameObject m_objControlDefault;
    GameObject m_objControlBuy;
    GameObject m_objControlPlay;

    Vector3 m_vSelectGun;
    Vector3 m_vMainCamera;

    Transform m_tParent;

    bool m_bTargetOn;
    /// <summary>
    /// This flag is static, so it outlives the popup; it is set to true only when Play opens the
    /// first-time gun information.
    /// </summary>
    public static bool SelectGun = false;
    public AudioClip m_sndSelect;

    void Awake()
    {
        // Quit and OnDestroy remove this handler, so the static event keeps no reference to this
        // object however it is destroyed.
        GoogleIABManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;//인앱 메세지
        m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
        m_objControlBarInfo = transform.FindChild("WeaponBar_Info").gameObject;
        m_objControlDefault = transform.FindChild("WeaponBar_Menu").transform.FindChild("Default").gameObject;
        m_objControlBuy = transform.FindChild("WeaponBar_Menu").transform.FindChild("Buy").gameObject;
        m_objControlPlay = transform.FindChild("WeaponBar_Menu").transform.FindChild("Play").gameObject;

        // Runs here so the name, level and gauge show before OnStart, which fills them again.
        ChangeInfoMation();
    }

    void Resume()
    {
        this.enabled = true;
        m_cCamera.enabled = true;
    }

    void Pause()
    {
        // Disabling the script stops UpdateInput and fires OnDisable, so purchase view
        // notifications are not received while paused.
        this.enabled = false;
        m_cCamera.enabled = false;
    }

    void OnEnable()
    {
        // Pairs with OnDisable, so this handler is attached only while the script is enabled.
        EventListenerScript.PurchasedViewEvent += this.ItemPurchaseSuccessView;
    }

    void OnDisable()
    {
        EventListenerScript.PurchasedViewEvent -= this.ItemPurchaseSuccessView;
    }

    void OnDestroy()
    {
        GoogleIABManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;
    }

    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    void ChangeUserMp()
    {
        TextMesh tmText = GameObject.Find("Text_NumUserMp").GetComponent<TextMesh>();
        tmText.text = GameManager.instance.ViewGp.ToString();
    }

    public void OnStart(GameObject objSelectGun)
    {
        m_objSelectGun = objSelectGun;
        // The gun object receives this popup through SelectGun, which starts its zoom toward the
        // camera.
        m_objSelectGun.SendMessage("SelectGun", this.gameObject);

        GunData gd = GunManager.instance.GetGunData(string.Empty);

        gd.LoadKill();

        int iMaxLevel = gd.iMaxLevel;

        // The stats shown are those at maximum level: each upgrade step times iMaxLevel is added,
        // while Speed is lowered instead. For example, fDamage 10, fUpgradeDamage 2 and iMaxLevel
        // 5 make the text read 20.
        gd.fDamage = gd.fDamage + (gd.fUpgradeDamage * iMaxLevel);
        gd.iBullet = gd.iBullet + (gd.iUpgradeBullet * iMaxLevel);
        gd.Speed = gd.Speed - (iMaxLevel * gd.fUpgradeShootingSpeed);
        gd.fDuration = gd.fDuration + (iMaxLevel * gd.fUpgradeDuration);
        gd.iTotalBullet = gd.iTotalBullet + (iMaxLevel * gd.iUpgradeTotalBullet);

        ChangeInfoMation();

        bool bPurchase = gd.Purchase;

        // Buy and Play are always shown as opposites of the purchase flag.
        GameManager.instance.SetView(m_objControlBuy, !bPurchase);
        GameManager.instance.SetView(m_objControlPlay, bPurchase);

        TextMesh tmDamage = m_objControlDefault.transform.FindChild("Text_NumDamage").GetComponent<TextMesh>();

        tmDamage.text = gd.fDamage.ToString();

        TextMesh tmShootingSpeed = m_objControlDefault.transform.FindChild("Text_NumRate").GetComponent<TextMesh>();

        tmShootingSpeed.text = gd.ShootingSpeed().ToString();

        TextMesh tmBullet = m_objControlDefault.transform.FindChild("Text_NumCartridge").GetComponent<TextMesh>();

        tmBullet.text = gd.iBullet.ToString();

        TextMesh tmNumDuration = m_objControlDefault.transform.FindChild("Text_NumDuration").GetComponent<TextMesh>();

        tmNumDuration.text = gd.fDuration.ToString();

        TextMesh tmMpPrice = m_objControlBuy.transform.FindChild("Text_NumMp").GetComponent<TextMesh>();
        TextMesh tmCashPrice = m_objControlBuy.transform.FindChild("Text_Numdollar").GetComponent<TextMesh>();

        // When iMp is 0, the Gp icon and Gp text are hidden and the cash price is shown; otherwise
        // only the cash text is hidden.
        if (0 == gd.iMp)
        {
            m_objControlBuy.transform.FindChild("UI_popup_mp").gameObject.renderer.enabled = false;
            GameManager.instance.SetView(m_objControlBuy.transform.FindChild("Text_NumMp").gameObject, false);

            tmCashPrice.text = gd.fCashPrice.ToString();
        }
        else
        {
            GameManager.instance.SetView(m_objControlBuy.transform.FindChild("Text_Numdollar").gameObject, false);

            tmMpPrice.text = gd.iMp.ToString();
        }

        SetHellMode();
    }

    bool SetHellMode()
    {
        GunData gd = GunManager.instance.GetGunData(string.Empty);

        bool bHell = true;
        bool bGold = true;
        for (int i = 0; i < GameSetting.MAX_GAMESTAGE; i++)
        {
            int iStageGrade = GameManager.instance.GetStgageGrade(GameManager.instance.Set, i + 1);
            if ((int)GRADE.GRADE_S != iStageGrade)
            {
                bGold = false;
            }
            if ((int)GRADE.GRADE_NON == iStageGrade)
            {
                bGold = false;
                bHell = false;
                break;
            }
        }
        if (bGold)
        {
            bHell = false;
        }

        return true;
    }


    void ChangeInfoMation()
    {
        ChangeUserMp();

        GunData gd = GunManager.instance.GetGunData(string.Empty);

        gd.LoadKill();

        TextMesh tmName = m_objControlBarInfo.transform.FindChild("Text_WeaponName").GetComponent<TextMesh>();
        tmName.text = gd.strName;

        TextMesh tmLevel = m_objControlBarInfo.transform.FindChild("Text_NumWeaponLv").GetComponent<TextMesh>();

        // Owned guns show their current level, while unowned guns show iDifficulty over the same
        // maximum, for example Lv. 3/10.
        if (gd.Purchase)
        {
            tmLevel.text = "Lv. " + gd.Level.ToString() + "/" + gd.iMaxLevel.ToString();
        }
        else
        {
            tmLevel.text = "Lv. " + gd.iDifficulty.ToString() + "/" + gd.iMaxLevel.ToString();
        }

        GameObject objUpgrade = GameObject.Find("WeaponLv_guage").gameObject;

        Vector3 vUpgrade = objUpgrade.transform.localScale;

        // The gauge's x scale is set directly to ExpRate, so 1 means the gauge's unscaled width.
        vUpgrade.x = gd.ExpRate;

        objUpgrade.transform.localScale = vUpgrade;
    }

    void StartColor()
    {
        // The colour popup is created with this object as its owner, the gun moves into decal
        // view, and then the popup receives the gun through SetGun, which it needs before it can
        // mark the equipped colour.
        GameObject objUI = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.WEAPONCOLOR, this.gameObject, string.Empty);
        m_objSelectGun.SendMessage("SelectGunDecal");
        objUI.SendMessage("SetGun", m_objSelectGun);
    }

    bool CanInformation()
    {
        GunData gd = GunManager.instance.GetGunData(string.Empty);

        // Returns true only when iCreateOpen is 1 and the gun's indicator key allows showing; in
        // that case SetIndicate is called on the same key before returning.
        if (1 == gd.iCreateOpen && GameSetting.instance.CanIndicate("INDICATE_GUN_" + gd.strName))
        {
            GameSetting.instance.SetIndicate("INDICATE_GUN_" + gd.strName, true);
            return true;
        }

        return false;
    }

    void Quit()
    {
        GoogleIABManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;//인앱 메세지
        // The control object goes back to SelectMenu and resumes, and the gun is unselected so it
        // scrolls back to its rest position.
        m_objControl.SendMessage("SetState", SelectState.SelectMenu);
        m_objSelectGun.SendMessage("UnSelectGun", this.gameObject);
        m_objControl.SendMessage("Resume");
        Destroy(this.gameObject);
    }

    void UpdateInput()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            audio.clip = m_sndSelect;
            audio.Play();
            Quit();
            return;
        }

        if (0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos PTouch = iPhoneToMouse.GetTouch(0);

            if (PTouch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                Ray ray = m_cCamera.ScreenPointToRay(PTouch.position);
                if (Physics.Raycast(ray, out hit))
                {
                    // Any collider hit plays the select sound, even one whose name matches none of
                    // the names below.
                    audio.clip = m_sndSelect;
                    audio.Play();

                    if ("UI_popup_Weapon_quit" == hit.collider.gameObject.name)
                    {
                        Quit();
                    }
                    if ("UI_popup_play" == hit.collider.gameObject.name)
                    {
                        // When CanInformation allows it, Play opens the gun information popup;
                        // otherwise it starts GameSetting.NextLevel toward mission using the popup
                        // camera.
                        if (CanInformation())
                        {
                            SelectGun = true;
                            PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.GUNINFO, this.gameObject, string.Empty);
                        }
                        else
                        {
                            StartCoroutine(GameSetting.instance.NextLevel(m_cCamera.gameObject, "mission", null));
                        }
                    }
                    if ("UI_popup_decal" == hit.collider.gameObject.name)
                    {
                        StartColor();
                    }
                    if ("UI_popup_Weapon_info" == hit.collider.gameObject.name)
                    {
                        PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.GUNINFO, this.gameObject, string.Empty);
                    }
                    if ("UI_popup_unlock" == hit.collider.gameObject.name)
                    {
                        GunBuy();
                    }
                }
            }
        }
    }

    void SetSaleInfo(int iCategory)
    {
        // Tier 1 gives iCategory 2 and the page named page_gun02. GetComponentsInChildren includes
        // that page itself, and every transform tagged Ui_Gun refreshes its info bar.
        Transform[] arrSale = GameObject.Find("page_gun0" + (iCategory).ToString()).GetComponentsInChildren<Transform>();
        foreach (Transform t in arrSale)
        {
            if (t.CompareTag("Ui_Gun"))
            {
                t.SendMessage("SetGunInfoBar");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateInput();
    }

    /// <summary>
    /// 구글 플레이스토어 구입시 잔액 증액 체크
    /// </summary>
    void AndroidPurchaseSucceededEvent(GooglePurchase response)//인앱 메세지
    {
        ChangeUserMp();
    }


    void ItemPurchaseSuccessView(string transaction)
    {
        // Reacts only when the transaction maps to a gun item. The gun is then marked purchased,
        // Buy swaps to Play, the gun object and the balance update, and the page for tier iTier +
        // 1 refreshes.
        if ((int)ITEM.ITEM_GUN == GameManager.instance.GetIdItem(transaction).iType)
        {
            GunData gd = GunManager.instance.GetGunData(string.Empty);
            PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.GUNINFO, this.gameObject, string.Empty);
            gd.Purchase = true;
            GameManager.instance.SetView(m_objControlBuy, !gd.Purchase);
            GameManager.instance.SetView(m_objControlPlay, gd.Purchase);
            m_objSelectGun.SendMessage("Change");
            ChangeUserMp();
            SetSaleInfo(gd.iTier + 1);

            SetHellMode();
        }
    }

    void GunBuy()
    {
        GunData gd = GunManager.instance.GetGunData(string.Empty);

        // Nothing happens for a gun that is already owned.
        if (false == gd.Purchase)
        {
            // A nonzero iItemNumber sends the purchase through a store item. An item already
            // marked Purchased is skipped; otherwise PurchaseItem is called with its product ID,
            // and the gun is not marked owned here.
            if (0 != gd.iItemNumber)
            {
                SItem item = GameManager.instance.GetItem((int)ITEM.ITEM_GUN, gd.iItemNumber);

                if (item.Purchased)
                {
                    return;
                }
                else
                {
                    GameSetting.instance.PurchaseItem(item.strProductID, gd.strName);
                }
            }
            else
            {
                // For example, with 500 Gp and iMp 300 the balance drops to 200, the gun is marked
                // owned, its tier's purchase count goes up by one and the all-guns achievement is
                // checked.
                if (GameManager.instance.Gp >= gd.iMp)
                {
                    PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.GUNINFO, this.gameObject, string.Empty);
                    GameManager.instance.Gp -= gd.iMp;
                    gd.Purchase = true;
                    GameManager.instance.SetView(m_objControlBuy, !gd.Purchase);
                    GameManager.instance.SetView(m_objControlPlay, gd.Purchase);
                    m_objSelectGun.SendMessage("Change");
                    ChangeUserMp();
                    int iGunPurchase = GunManager.instance.GetGunPurchaseCount(gd.iTier);
                    iGunPurchase++;
                    GunManager.instance.SetGunPurchaseCount(gd.iTier, iGunPurchase);
                    SetSaleInfo(gd.iTier + 1);

                    SetHellMode();

                    AchievementManager.instance.AllGunPurchaseCheak();
                }
                else if (GameManager.instance.Gp < gd.iMp)
                {
                    PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.GP, this.gameObject, string.Empty);
                }
            }
        }
    }
}
