/*
 * Fills the select screen's top bar once in Awake from GameManager data: set title, level name and
 * icon, experience bar, a badge count from GP, a stamina widget and objective medals. After that,
 * other objects can drive it by name through SendMessage, which also reaches private methods such
 * as SetMedal, SetIndicate and SetScript. SetScript additionally forwards its flag to
 * m_objManager.
 */
using UnityEngine;
using System.Collections;

public class SelectMenuScript : MonoBehaviour
{
    const float cWidth = 42f;

    Vector3 vMedalPos = new Vector3(36f, -90f, 1f);

    TextMesh m_txtMp;

    public GameObject m_objManager;

    GameObject m_objMedal;

    public AudioClip m_sndSelect;

    void Awake()
    {
        int iUserExp = GameManager.instance.UserExp;
        Level lev = GameManager.instance.GetLevel(iUserExp);

        m_objMedal = transform.FindChild("Medal").gameObject;
        m_txtMp = transform.FindChild("Text_NumMp").GetComponent<TextMesh>();
        ExText txtLvName = transform.FindChild("Text_Lv").GetComponent<ExText>();
        ExText txtLvName2 = transform.FindChild("Text_Lv2").GetComponent<ExText>();

        TextMesh txtSet = transform.FindChild("Text_Set").GetComponent<TextMesh>();

        GameObject objStamina = (GameObject)Instantiate((GameObject)Resources.Load("Common/Stamina"));
        objStamina.transform.parent = transform;
        objStamina.transform.localPosition = new Vector3(300f, -70f, -5f);

        txtSet.text = "ACT " + GameManager.instance.Set;

        // Entering the mission scene with objective 0 starts at objective 1. In the Title scene
        // the set label reads SURVIVAL instead of ACT n.
        if ("mission" == Application.loadedLevelName && 0 == GameManager.instance.m_iObjective)
        {
            GameManager.instance.m_iObjective = 1;
        }
        if ("Title" == Application.loadedLevelName)
        {
            txtSet.text = "SURVIVAL";
        }

        txtLvName.strAddress = lev.strLevel;
        txtLvName2.strAddress = lev.strLevel;

        txtLvName.SetLanguageText();
        txtLvName2.SetLanguageText();

        GameObject objIcon = transform.FindChild("UI_icon").gameObject;
        // The level icon is loaded by level id; for example, id 3 loads Textures/Level/Level_3.
        string LevelImagePath = "Textures/Level/Level_" + lev.iId;
        Texture2D t2LevelImage = (Texture2D)Resources.Load(LevelImagePath);
        objIcon.renderer.material.mainTexture = t2LevelImage;

        // Exp bar
        GameObject objExp = transform.FindChild("UI_bar_exp").gameObject;
        Vector3 vScale = objExp.transform.localScale;
        // The bar's starting width is read before it is overwritten, so the bar ends up that width
        // times LevelRate: a width of 4 at a rate of 0.25 becomes 1.
        float fFullScaleX = objExp.transform.localScale.x;        
        vScale.x = fFullScaleX * GameManager.instance.LevelRate(GameManager.instance.UserExp);
        objExp.transform.localScale = vScale;

        int iGP = GameManager.instance.Gp;        
        // One badge per full 1000 GP, clamped to 0..MAXVIEW_BADGE: 3500 GP shows 3, and 900 GP
        // shows no badge at all.
        int iBadge = iGP / 1000;

        if (0 >= iBadge) iBadge = 0;
        else if (GameSetting.MAXVIEW_BADGE < iBadge) iBadge = GameSetting.MAXVIEW_BADGE;

        GameObject objBarStore = transform.FindChild("UI_bar_store").gameObject;
        GameObject objPos = objBarStore.transform.FindChild("BadgePosition").gameObject;
        if (0 != iBadge)
        {
            GameObject objBadge = (GameObject)Instantiate((GameObject)Resources.Load("Common/Badge000"));
            objBadge.transform.parent = objPos.transform;
            objBadge.transform.localPosition = new Vector3(-5f, 0f, 0f);
            objBadge.transform.localScale = new Vector3(0.75f, 0.75f, 1f);

            TextMesh txtBadge = objBadge.transform.FindChild("Text_NumBadge").GetComponent<TextMesh>();
            txtBadge.text = iBadge.ToString();
        }

        GameManager.instance.SetActivie(gameObject.transform.FindChild("StoreNew").gameObject, false); 

        SetIndicate();
        Change();
        SetMedal();
    }

    void Start()
    {
    }

    private void SetMedal()
    {
        ArrayList arrObj = AchievementManager.instance.GetArrayObjective();
        // Medal
        foreach (ObjectiveData objective in arrObj)
        {
            // Medal children are named Medal<set>_<group>. Objectives without a matching child are
            // skipped, and each found medal is shown only if its objective succeeded.
            string strMedal = "Medal" + objective.iSet + "_" + objective.iGroup;
            Transform t = m_objMedal.transform.FindChild(strMedal);
            if (t)
            {
                t.gameObject.renderer.enabled = objective.Success;
            }
        }
    }

    private void InitMedal()
    {
        ArrayList arrObj = AchievementManager.instance.GetArrayObjective();
        // Medal
        foreach (ObjectiveData objective in arrObj)
        {
            string strMedal = "Medal" + objective.iSet + "_" + objective.iGroup;
            Transform t = m_objMedal.transform.FindChild(strMedal);
            if (t)
            {
                // Hides every matching medal, whatever its success.
                t.gameObject.renderer.enabled = false;
            }
        }
    }

    private void Change()
    {
        m_txtMp.text = GameManager.instance.ViewGp.ToString();
    }

    private void SetScript(bool bOn)
    {
        // Enabling or disabling this component also turns its Update on or off, and the same flag
        // goes to m_objManager. Turning it on also refreshes the indicators.
        SelectMenuScript script = GetComponent("SelectMenuScript") as SelectMenuScript;
        script.enabled = bOn;
        m_objManager.SendMessage("SetScript", bOn);

        if (bOn)
        {
            SetIndicate();
        }
    }

    private void SetIndicate()
    {
        // Refreshes the GP text first, then hides each hint whose indicator CanIndicate rejects;
        // hints are only hidden here, never shown.
        Change();

        if (false == GameSetting.instance.CanIndicate("INDICATE_STAT"))
        {
            GameManager.instance.SetView(gameObject.transform.FindChild("Touch1").gameObject, false);
        }

        if (false == GameSetting.instance.CanIndicate("INDICATE_OBJECTIVE"))
        {
            GameManager.instance.SetView(gameObject.transform.FindChild("Touch2").gameObject, false);
        }

        if (false == GameSetting.instance.CanIndicate("INDICATE_STORE"))
        {
            GameManager.instance.SetView(gameObject.transform.FindChild("Touch3").gameObject, false);
        }
    }

    void Update()
    {
    }
}
