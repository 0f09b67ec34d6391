/*
 * Runs the weapon-colour popup. Awake finds the camera and the three colour slots. SetGun binds
 * the gun's SimGunScript and marks whichever slot's colour the gun already has. Update turns
 * Escape or a released touch, read through the popup camera, into a colour change or a close. The
 * slots, their names in m_arrSlot and the colours in m_arrColor share an index, so slot 1 is RED,
 * slot 2 WHITE and slot 3 YELLOW. Quit hands control back by messaging the gun and the control
 * object, then destroys the popup.
 */
using UnityEngine;

public class DecalControlScript : MonoBehaviour
{
    Camera m_cCamera;

    GameObject m_objControl;
    SimGunScript m_sSelectGun;
    GameObject m_oGun;

    string[] m_arrSlot;
    /// <summary>
    /// The order matches the slot names in Awake, so reordering either array changes which colour a
    /// slot applies.
    /// </summary>
    GunColor[] m_arrColor = { GunColor.RED, GunColor.WHITE, GunColor.YELLOW };
    GameObject[] m_oColorSlot = new GameObject[3];

    #region 상수
    const float SCROLL_INTERVAL = 660.0f;
    const int SLOT_COUNT = 3;
    #endregion

    void Awake()
    {
        m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();

        string[] arrSlot = {
                              "ColorSlot_1", 
                              "ColorSlot_2", 
                              "ColorSlot_3", 
                          };

        m_arrSlot = arrSlot;

        GameObject oParent = transform.FindChild("ColorSlot").gameObject;

        for (int i = 0; i < SLOT_COUNT; i++)
        {
            m_oColorSlot[i] = oParent.transform.FindChild(arrSlot[i]).gameObject;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 각 색상 슬롯의 정보를 나타내는 텍스트를 비워준다.
    /// </summary>
    void InitColorEquip()
    {
        for (int i = 0; i < SLOT_COUNT; i++)
        {
            m_oColorSlot[i].transform.FindChild("Text_Equipped").GetComponent<ExText>().SetText(string.Empty);
        }
    }

    /// <summary>
    /// 현재 Gun에서 어떤 색상이 설정되어 있는지 확인하고,
    /// 해당 슬롯에 "Equipped 장착됨"이라고 표시해준다.
    /// </summary>
    void SetDecalColor()
    {
        // Labels are cleared first and the loop stops at the first match, so at most one slot
        // reads as equipped.
        InitColorEquip();

        for (int i = 0; i < m_arrColor.Length; i++)
        {
            if (m_sSelectGun.CompareColor(m_arrColor[i]))
            {
                m_oColorSlot[i].transform.FindChild("Text_Equipped").GetComponent<ExText>().SetText(Language.Get("color_equipped"));
                break;
            }
        }
    }

    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    void SetGun(GameObject objGun)
    {
        m_oGun = objGun;
        // The SimGunScript sits on a child named exactly like the gun object, and every later
        // colour query and change goes through it, so SetGun has to run before the popup takes
        // input.
        m_sSelectGun = objGun.transform.FindChild(objGun.name).gameObject.GetComponent<SimGunScript>();
        SetDecalColor();
    }

    void CloseDecalControl()
    {
        PlayerData pd = GameManager.instance.myData;
        // Reapplies the gun's equipped colour; InitColor takes no parameter, so the purchased
        // decal list is ignored.
        m_sSelectGun.SendMessage("InitColor", pd.ArrDecalPurchase);
    }

    void Quit()
    {
        // The gun is told to leave decal view and the controller resumes before the popup destroys
        // itself.
        m_oGun.SendMessage("UnSelectGunDecal");
        m_objControl.SendMessage("Resume");
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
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
                    if ("UI_popup_Decal_quit" == hit.collider.gameObject.name)
                    {
                        Quit();
                        return;
                    }

                    for (int i = 0; i < SLOT_COUNT; i++)
                    {
                        if (m_arrSlot[i] == hit.collider.gameObject.name)
                        {
                            InitColorEquip();
                            m_oColorSlot[i].transform.FindChild("Text_Equipped").GetComponent<ExText>().SetText(Language.Get("color_equipped"));
                            // The tapped slot is marked first. If SetGunColor returns true, the
                            // colour is reset to NONE and every label is cleared again, so the tap
                            // ends with no slot marked.
                            if (m_sSelectGun.SetGunColor(m_arrColor[i]))
                            {
                                m_sSelectGun.SetGunColor(GunColor.NONE);
                                InitColorEquip();
                            }
                        }
                    }
                }
            }
        }
    }
}
