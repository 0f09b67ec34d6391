/*
 * Shows a slide-in notification for an achievement. A child panel moves down from its starting
 * height, pauses, slides back, and then the whole object is destroyed. Awake caches the panel, its
 * text, its icon and its starting position. Update calls whichever step the NotiUpdate delegate
 * holds, and each step hands the delegate to the next one, so the order is MoveDown, MoveWait,
 * MoveUp. NotificationAchievement sets new text and restarts the sequence from MoveDown.
 */
using UnityEngine;

public class AddObjectiveScript : MonoBehaviour {

    private const float MoveSpeed = 90f;
    private const float Up = 90f;
    private GameObject m_objControl;
    private GameObject m_objControlObjective;
    private Camera m_cCamera;
    /// <summary>
    /// Panel position captured in Awake; MoveDown stops at this y minus Up, and MoveUp returns the
    /// panel to it.
    /// </summary>
    private Vector3 m_vFirst;

    private ExText m_tMessage;
    private float m_fTime;
    private GameObject m_objAchievement;

    private delegate void UpdateNotification();
    private UpdateNotification NotiUpdate;

    // Use this for initialization
	void Start () {
        NotiUpdate = new UpdateNotification(MoveDown);
	}

    void Awake()
    {
        m_objControlObjective = transform.FindChild("Control").gameObject;
        m_vFirst = m_objControlObjective.transform.localPosition;
        m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
        m_tMessage = m_objControlObjective.transform.FindChild("txtObjective").GetComponent<ExText>();
        m_objAchievement = m_objControlObjective.transform.FindChild("IconGameCenter").gameObject;
    }

    public void NotificationAchievement(string strMessage)
    {
        SetMessage(strMessage);
    }

    void SetMessage(string strMessage)
    {
        m_tMessage.SetText(strMessage);
        m_fTime = 0f;
        // Restarts from the slide-down step, even when an earlier message is partway through its
        // animation.
        NotiUpdate = new UpdateNotification(MoveDown);
        m_objAchievement.renderer.enabled = true;
    }
	
	// Update is called once per frame
	void Update () {
        NotiUpdate();
	}

    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    void Quit()
    {
        Destroy(this.gameObject);
    }

    void MoveUp()
    {

        // Moves only while the panel is at or below its starting height.
        if (m_vFirst.y >= m_objControlObjective.transform.localPosition.y)
        {
            Vector3 vPos = m_objControlObjective.transform.localPosition;
            vPos.y += Time.deltaTime * MoveSpeed;

            // An overshoot is clamped to the starting height. Quit asks Unity to destroy the
            // object, and the clamped position is still written below before that takes effect.
            if (m_vFirst.y <= vPos.y)
            {
                vPos.y = m_vFirst.y;
                Quit();
            }

            m_objControlObjective.transform.localPosition = vPos;
        }
    }

    void MoveWait()
    {
        m_fTime += Time.deltaTime;

        // The timer was reset when MoveDown reached the bottom, so the panel holds there for about
        // 1.5 seconds.
        if (1.5f < m_fTime)
        {
            NotiUpdate = new UpdateNotification(MoveUp);
        }
    }


    void MoveDown()
    {
        if ((m_vFirst.y - Up) < m_objControlObjective.transform.localPosition.y)
        {
            Vector3 vPos = m_objControlObjective.transform.localPosition;
            // At 90 units per second, the 90-unit drop takes about one second; with a 0.02 s
            // frame, each step moves 1.8 units.
            vPos.y -= Time.deltaTime * MoveSpeed;

            if ((m_vFirst.y - Up) > vPos.y)
            {
                vPos.y = m_vFirst.y - Up;
                NotiUpdate = new UpdateNotification(MoveWait);
                m_fTime = 0f;
            }

            m_objControlObjective.transform.localPosition = vPos;
        }
    }
}
