/*
 * Shows the three berserk tiers and lets a tap buy the next level of a tier with GP. Each tier has
 * five levels priced from its own table, and tiers open in order: tier two only once tier one
 * reaches level 5, and tier three once tier two does. After a purchase, SetTitle redraws GP,
 * gauges and prices, and SetBerserkUpgrate redraws which tiers look active. Too little GP opens
 * the GP popup instead. Quit sends SetScript(true) to the control object and destroys this popup.
 */
using UnityEngine;

public class PopUpHellGateUpgradeScript : MonoBehaviour
{
    private GameObject m_objControl;
    public AudioClip m_sndSelect;
    TextMesh m_tMoney;
    Camera m_cCamera;
    public const int MAX_BERSERK_LEVEL = 6;
    /// <summary>
    /// Level cap per tier and the length of each price table; any level below it is a valid table
    /// index.
    /// </summary>
    private const int MAX_BERSERK_LEVELCOUNT = 5;
    GameObject m_objBerserkOne;
    GameObject m_objBerserkTwo;
    GameObject m_objBerserkThree;
    /// <summary>
    /// Price tables indexed by a tier's current level, so the amount shown and charged is for the
    /// next level; tier two at level 3 costs 8000. PopUpGunListScript holds the same values to
    /// decide its badge, so editing one copy alone makes that badge disagree with these prices.
    /// </summary>
    int[] UPGRADE_ONE_MONEY = { 500, 1000, 2000, 4000, 8000 };
    int[] UPGRADE_TWO_MONEY = { 1000, 2000, 4000, 8000, 16000 };
    int[] UPGRADE_THREE_MONEY = { 2000, 4000, 8000, 16000, 32000 };

    /// <summary>
    /// SetObject must run first because both later calls use the objects it caches.
    /// </summary>
    void Start()
    {
        SetObject();
        SetTitle();
        SetBerserkUpgrate();
    }

    /// <summary>
    /// Caches the camera, the GP text and the three tier roots found under Bar_Upper.
    /// </summary>
    void SetObject()
    {
        m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
        GameObject objBarUpper = transform.FindChild("Bar_Upper").gameObject;
        m_tMoney = objBarUpper.transform.FindChild("Text_NumGp").GetComponent<TextMesh>();

        m_objBerserkOne = objBarUpper.transform.FindChild("Berserk1").gameObject;
        m_objBerserkTwo = objBarUpper.transform.FindChild("Berserk2").gameObject;
        m_objBerserkThree = objBarUpper.transform.FindChild("Berserk3").gameObject;
    }

    /// <summary>
    /// Enables or disables this script together with the popup's visibility, then refreshes both
    /// displays so values changed while it was hidden are current.
    /// </summary>
    void SetScript(bool bOn)
    {
        PopUpHellGateUpgradeScript Script = GetComponent("PopUpHellGateUpgradeScript") as PopUpHellGateUpgradeScript;
        Script.enabled = bOn;
        GameManager.instance.SetView(gameObject , bOn);
        SetTitle();
        SetBerserkUpgrate();
    }

    /// <summary>
    /// Turns the popup back on through SetScript(true).
    /// </summary>
    void SetPopUp()
    {
        SetScript(true);
    }

    /// <summary>
    /// Writes the comma-formatted GP, then redraws each tier's five gauges by hiding all and
    /// showing those up to its level. It then shows each tier's next price or its fully upgraded
    /// state.
    /// </summary>
    void SetTitle()
    {
        m_tMoney.text = GameSetting.instance.CommaCount(GameManager.instance.Gp);

        for (int i = 0; i < MAX_BERSERK_LEVELCOUNT; i++)
        {
            int iRangeNum = i + 1;
            GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("Guage" + iRangeNum).gameObject, false);
            GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("Guage" + iRangeNum).gameObject, false);
            GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("Guage" + iRangeNum).gameObject, false);

            if (GameManager.instance.Berserk_Lv1 >= iRangeNum)
                GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("Guage" + iRangeNum).gameObject , true);
            if(GameManager.instance.Berserk_Lv2 >= iRangeNum)
                GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("Guage" + iRangeNum).gameObject, true);
            if(GameManager.instance.Berserk_Lv3 >= iRangeNum)
                GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("Guage" + iRangeNum).gameObject , true);
        }

        TextMesh Berserk1Price = m_objBerserkOne.transform.FindChild("Text_GpPrice").GetComponent<TextMesh>();
        TextMesh Berserk2Price = m_objBerserkTwo.transform.FindChild("Text_GpPrice").GetComponent<TextMesh>();
        TextMesh Berserk3Price = m_objBerserkThree.transform.FindChild("Text_GpPrice").GetComponent<TextMesh>();

        if (MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv1)
        {
            // The index is the current level, valid here because the branch requires it to be
            // below 5.
            Berserk1Price.text = GameSetting.instance.CommaCount(UPGRADE_ONE_MONEY[GameManager.instance.Berserk_Lv1]);
            GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("Text_FullyUpgraded").gameObject, false);
        }
        else
        {
            // At the cap, the GP icon, price and upgrade button are hidden and the fully upgraded
            // label is shown.
            GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("Gp").gameObject, false);
            GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("Text_GpPrice").gameObject, false);
            GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("Text_FullyUpgraded").gameObject, true);
            GameManager.instance.SetView(m_objBerserkOne.transform.FindChild("UpgradeButton").gameObject, false);
        }
        if (MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv2)
        {
            Berserk2Price.text = GameSetting.instance.CommaCount(UPGRADE_TWO_MONEY[GameManager.instance.Berserk_Lv2]);
            GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("Text_FullyUpgraded").gameObject, false);
        }
        else
        {
            GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("Gp").gameObject, false);
            GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("Text_GpPrice").gameObject, false);
            GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("Text_FullyUpgraded").gameObject, true);
            GameManager.instance.SetView(m_objBerserkTwo.transform.FindChild("UpgradeButton").gameObject, false);
        }
        if (MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv3)
        {
            Berserk3Price.text = GameSetting.instance.CommaCount(UPGRADE_THREE_MONEY[GameManager.instance.Berserk_Lv3]);
            GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("Text_FullyUpgraded").gameObject, false);
        }
        else
        {
            GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("Gp").gameObject, false);
            GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("Text_GpPrice").gameObject, false);
            GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("Text_FullyUpgraded").gameObject, true);
            GameManager.instance.SetView(m_objBerserkThree.transform.FindChild("UpgradeButton").gameObject, false);
        }

    }

    /// <summary>
    /// Picks which tiers look active from the tier order. While tier one is below 5, tiers two and
    /// three are dimmed. Once tier one is maxed and tier two is not, tier two is bright and tier
    /// three dim. Once both are maxed, tier three is bright. Tier one is never recoloured here. For
    /// example, levels 5 and 2 give a bright tier two and a dim tier three.
    /// </summary>
    void SetBerserkUpgrate()
    {
        if (MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv1)
        {
            SetBerserkButtonColor(m_objBerserkTwo);
            SetBerserkButtonColor(m_objBerserkThree);
        }
        else if (MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv2 )
        {
            SetBerserkButtonColor(m_objBerserkTwo, 1.1590909f);
            SetBerserkButtonColor(m_objBerserkThree);
        }
        else
        {
            SetBerserkButtonColor(m_objBerserkThree, 1.1590909f);
        }
    }
    /// <summary>
    /// Applies one grey value to the charge text, description and title (refreshing each mesh) and
    /// to both button sprites. The default 0.4 darkens them, while 1.1590909 lifts the channels
    /// above 1.
    /// </summary>
    void SetBerserkButtonColor(GameObject objBerserk , float fColor = 0.4f)
    {
        GameObject objChild = objBerserk;
        GameObject objButton = objChild.transform.FindChild("UpgradeButton").gameObject;
        GameObject objGP = objButton.transform.FindChild("Text_Charge").gameObject;
        GameObject objBack = objChild.transform.FindChild("Back").gameObject;
        GameObject objDescription = objBack.transform.FindChild("Text_BerserkDescription").gameObject;
        GameObject objTitle = objBack.transform.FindChild("Text_BerserkName").gameObject;

        Sprite BerserkButton = objChild.transform.FindChild("UpgradeButton").GetComponent<Sprite>();
        Sprite BerserkButtonLeft = objButton.transform.FindChild("LeftUpgradeButton").GetComponent<Sprite>();

        objGP.GetComponent<ExText>()._defaultColor = new Color(fColor, fColor, fColor, 1.0f);
        objGP.GetComponent<ExText>().RefreshMesh();
        objDescription.GetComponent<ExText>()._defaultColor = new Color(fColor, fColor, fColor, 1.0f);
        objDescription.GetComponent<ExText>().RefreshMesh();
        objTitle.GetComponent<ExText>()._defaultColor = new Color(fColor, fColor, fColor, 1.0f);
        objTitle.GetComponent<ExText>().RefreshMesh();
        Color clSetColor = new Color(fColor, fColor, fColor, 1.0f);
        BerserkButton.SetColor(clSetColor);
        BerserkButton.SetLeftPixel();
        BerserkButtonLeft.SetColor(clSetColor);
        BerserkButtonLeft.SetLeftPixel();
    }

    /// <summary>
    /// Stores the object that Quit sends SetScript to.
    /// </summary>
    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    /// <summary>
    /// m_objControl must be set through SetControl first; its SetScript(true) is sent before this
    /// popup is destroyed.
    /// </summary>
    private void Quit()
    {
        m_objControl.SendMessage("SetScript", true);
        Object.Destroy(gameObject);
    }

    /// <summary>
    /// Plays the select sound and opens the GP popup with this object passed to it.
    /// </summary>
    private void MoneyCharge()
    {
        audio.clip = m_sndSelect;
        audio.Play();
        PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.GP, gameObject);
    }

    /// <summary>
    /// Resume and Pause toggle enabled, so Update stops while another popup is active.
    /// </summary>
    private void Resume()
    {
        enabled = true;
    }
    private void Pause()
    {
        enabled = false;
    }

    /// <summary>
    /// Acts only when the first touch ends over a collider. Every hit plays the select sound, and
    /// the object's name chooses the action. The checks are separate ifs, but each tests a
    /// different name, so at most one applies.
    /// </summary>
    void Update()
    {
        // 터치 체크
        if (iPhoneToMouse.touchCount > 0)
        {
            iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);

            if (touch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                Ray ray = m_cCamera.ScreenPointToRay(touch.position);

                if (Physics.Raycast(ray, out hit))
                {
                    audio.clip = m_sndSelect;
                    audio.Play();

                    if ("Quit" == hit.collider.gameObject.name)
                    {
                        Quit();
                    }
                    // 버서커상승
                    if ("Berserk1" == hit.collider.gameObject.name && MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv1)
                    {
                       
                        // The price is read at the current level before the increment. At level 1
                        // with 1500 GP, this charges 1000, leaves 500 and sets level 2.
                        if (GameManager.instance.Gp >= UPGRADE_ONE_MONEY[GameManager.instance.Berserk_Lv1])
                        {
                            GameManager.instance.Gp -= UPGRADE_ONE_MONEY[GameManager.instance.Berserk_Lv1];
                            GameManager.instance.Berserk_Lv1++;
                            SetTitle();
                            SetBerserkUpgrate();
                        }
                        else
                        {
                            MoneyCharge();
                        }
                    }
                    if ("Berserk2" == hit.collider.gameObject.name)
                    {
                        // Tier two cannot be bought until tier one is at level 5; the tap is
                        // ignored.
                        if (MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv1)
                        {
                            return;
                        }
                        if (MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv2)
                        {
                            // Same pattern with the tier two table: at level 3 with 9000 GP, 8000
                            // is charged and the level becomes 4.
                            if (GameManager.instance.Gp >= UPGRADE_TWO_MONEY[GameManager.instance.Berserk_Lv2])
                            {
                                GameManager.instance.Gp -= UPGRADE_TWO_MONEY[GameManager.instance.Berserk_Lv2];
                                GameManager.instance.Berserk_Lv2++;
                                SetTitle();
                                SetBerserkUpgrate();
                            }
                            else
                            {
                                MoneyCharge();
                            }
                        }
                      
                    }
                    if ("Berserk3" == hit.collider.gameObject.name)
                    {
                        // Tier three needs tier two at level 5 first.
                        if (MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv2)
                        {
                            return;
                        }
                        if (MAX_BERSERK_LEVELCOUNT > GameManager.instance.Berserk_Lv3)
                        {
                            // Tier three at level 4 costs 32000, the highest price in any table.
                            if (GameManager.instance.Gp >= UPGRADE_THREE_MONEY[GameManager.instance.Berserk_Lv3])
                            {
                                GameManager.instance.Gp -= UPGRADE_THREE_MONEY[GameManager.instance.Berserk_Lv3];
                                GameManager.instance.Berserk_Lv3++;
                                SetTitle();
                                SetBerserkUpgrate();
                            }
                            else
                            {
                                MoneyCharge();
                            }
                        }
                    }
                    // A direct tap on the charge button opens the GP popup regardless of levels.
                    if ("Charge" == hit.collider.gameObject.name)
                    {
                        MoneyCharge();
                    }
                }
            }
        }
    }
}
