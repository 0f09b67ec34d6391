/*
 * Builds and runs the daily mission popup. Start refreshes the day check and then draws two
 * things: the kill-count row, from TodayTotalKill, and a 30-day calendar with bonus slots every
 * tenth day, from DailyQuestDayVaule. It also reports the daily-mission achievement. LateUpdate
 * checks for Escape or a tap on "Ok" and then closes the popup. Closing sends Resume to the
 * controller given through SetControl. Pause and Resume switch enabled, which stops or restarts
 * the input polling.
 */
using UnityEngine;

public class DailyMissionScript : MonoBehaviour {
    /// <summary>
    /// The calendar has 30 days. Days 10, 20 and 30 use the fixed bonus slots instead of generated
    /// ones.
    /// </summary>
    private const int MAX_DAILYQUEST = 30;
    private const int MAX_COUNTQUEST = 3;
    private const int MAX_DAILYBONUSQUEST = 3;
    private const int DAILYQUEST_10 = 10;
    private const int DAILYQUEST_20 = 20;
    private const int DAILYQUEST_30 = 30;


    /// <summary>
    /// The spacing between calendar slots: columns are 62 units apart and rows are 80 units apart,
    /// measured from POS_DAILYMISSION_SLOT.
    /// </summary>
    private const float DAILYMISSION_SLOT_WIDTH = 62.0f;
    private const float DAILYMISSION_SLOT_HEIGHT = 80.0f;
    private const float COUNTMISSION_SLOT_WIDTH = 234.0f;
    private Vector3 POS_DAILYMISSION_SLOT = new Vector3(-389.0f, -4.0f, -2.0f);
	private GameObject m_objControl;
    private Color COLOR_SELECT = new Color(255.0f / 255.0f, 140.0f / 255.0f, 0.0f / 255.0f, 1.0f);
    /// <summary>
    /// The same orange as COLOR_SELECT but partly transparent, used for the numbers of days not yet
    /// reached.
    /// </summary>
    private Color COLOR_UNSELECT = new Color(255.0f / 255.0f, 140.0f / 255.0f, 0.0f / 255.0f, 0.5882353f);
    private Vector3 POS_COUNTMISSION_SLOT = new Vector3(-234.0f, 110.0f, -2.0f);
    private Vector3 POS_DAILYBONUSMISSION_SLOT = new Vector3(287.0f, -4.0f, -2.0f);

    // Use this for initialization
    void Start () 
	{
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
		//팝업 처음 들어올때 오늘 퀘스트 했는지 체크.
		GameManager.instance.DailyQuestDayCheck();
		SetCountView(GameManager.instance.TodayTotalKill);
		SetDailyView(GameManager.instance.DailyQuestDayVaule);
		AchievementManager.instance.ReportSameCount(ACHIEVEMENT_TYPE.SPECIAL, (int)ACHIEVEMENT_SPECIAL.DAILYMISSON);
	}

	private void Resume()
	{
		enabled = true;
	}

	private void Pause()
	{
		enabled = false;
	}

	private void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	} 

    /// <summary>
    /// Each slot has Cleared, Selected and Default children. A cleared slot shows Cleared on top of
    /// Default, and the selected slot hides Default.
    /// </summary>
    private void SetUiObject(GameObject objControl, bool bCleared, bool bSelected, bool bDefault)  
    {
        GameManager.instance.SetView(objControl.transform.FindChild("Cleared").gameObject, bCleared);
        GameManager.instance.SetView(objControl.transform.FindChild("Selected").gameObject, bSelected);
        GameManager.instance.SetView(objControl.transform.FindChild("Default").gameObject, bDefault);
    }
    
	/// <summary>
	/// iKillSelect is the index of the first threshold the count has not reached, or 3 when all are
	/// reached. For example, a count of at least KILL_BULLET but below KILL_GRENADE gives 1. Then
	/// slot 1 shows cleared, slot 2 is selected and animated, and slot 3 shows default. The array
	/// must stay in ascending order for this scan to work.
	/// </summary>
	private void SetCountView(int iKill)
	{  
        int[] iKillInfo = { (int)DAILYKILLCHECK.KILL_BULLET, (int)DAILYKILLCHECK.KILL_GRENADE, (int)DAILYKILLCHECK.KILL_GP };       // 0 = 300 // 1 = 600 // 2 = 1000
        int iKillSelect = MAX_COUNTQUEST;
        for (int i = 0; i < iKillInfo.Length; i++)
        {
            if (iKill < iKillInfo[i])
            {
                iKillSelect = i;
                break;
            }
        }

        

        for (int i = 0; i < MAX_COUNTQUEST; i++)
        {
            GameObject objSlot = transform.FindChild("CountMissionSlot" + (i+1).ToString()).gameObject;            
            if (iKillSelect == i)
            {
				SetUiObject(objSlot, false, true, false);
                objSlot.animation.Play("UI_dailymission_mission");
            }
            else if (iKillInfo[i] > iKill)
            {
				SetUiObject(objSlot, false, false, true);
            }
            else
            {
				SetUiObject(objSlot, true, false, true);
            }
        }

	}

    /// <summary>
    /// Skips every multiple of 10, because SetDailyBonusView draws those days. Example for day 13:
    /// the column is (13-1)%10=2 and the row is (13-1)/10=1. That gives x = -389+124 = -265 and y =
    /// -4-80 = -84.
    /// </summary>
    private void SetDailyView(int iClearDay)
    {
        for (int i = 1; i <= MAX_DAILYQUEST; ++i)
        {
            if (i % DAILYQUEST_10 != 0)
            {
                GameObject objSlot = (GameObject)Instantiate(Resources.Load("Common/Popup/Select/DailyMissionSlot"));
                objSlot.transform.parent = transform;
                Vector3 vPosSlot = POS_DAILYMISSION_SLOT;
				vPosSlot.x += DAILYMISSION_SLOT_WIDTH * ((i - 1) % DAILYQUEST_10);
				vPosSlot.y -= DAILYMISSION_SLOT_HEIGHT * ((i - 1) / DAILYQUEST_10);
                objSlot.transform.localPosition = vPosSlot;

                GameObject objNumber = objSlot.transform.FindChild("Default_SlotNum").gameObject;
                TextMesh txtNumber = objNumber.GetComponent<TextMesh>();
                txtNumber.text = i.ToString();

                // Days before iClearDay show as cleared. The current day is selected until
                // TodayTotalKill reaches 1000, after which it also shows as cleared. Later days
                // are dimmed.
                if (iClearDay > i)
                {
                    GameManager.instance.SetView(objNumber, false);
                    SetUiObject(objSlot, true, false, true);
                }
                else if (iClearDay == i)
                {
                    if (GameManager.instance.TodayTotalKill < 1000)
                    {
                        objNumber.renderer.material.color = COLOR_SELECT;
                        SetUiObject(objSlot, false, true, false);
                        objSlot.animation.Play("UI_dailymission_missionslot"); 
                    }
                    else
                    {
                        GameManager.instance.SetView(objNumber, false);
                        SetUiObject(objSlot, true, false, true);
                    }
                    
                }
                else
                {
                    objNumber.renderer.material.color = COLOR_UNSELECT;
                    SetUiObject(objSlot, false, false, true);
                }
            }
        }
        SetDailyBonusView(iClearDay);
    }

    /// <summary>
    /// Uses the same three-way rule as the calendar, applied to the fixed slots for days 10, 20 and
    /// 30, each with its own highlight animation.
    /// </summary>
    private void SetDailyBonusView(int iClearDay)
    {
        int[] iBonusDay = { DAILYQUEST_10, DAILYQUEST_20, DAILYQUEST_30 };
        for (int i = 0; i < MAX_DAILYBONUSQUEST; ++i)
        {
            GameObject objSlot = transform.FindChild("DailyMissionBonusSlot" + (i + 1).ToString()).gameObject;
            GameObject objNumber = objSlot.transform.FindChild("Default_SlotNum").gameObject;
            if (iClearDay > iBonusDay[i])
            {
                GameManager.instance.SetView(objNumber, false);
                SetUiObject(objSlot, true, false, true);
            }
            else if (iClearDay == iBonusDay[i])
            {
                if (GameManager.instance.TodayTotalKill >= 1000)
                {
                    GameManager.instance.SetView(objNumber, false);
                    SetUiObject(objSlot, true, false, true);
                }
                else
                {
                    objNumber.renderer.material.color = COLOR_SELECT;
                    SetUiObject(objSlot, false, true, false);
                    objSlot.animation.Play("UI_dailymission_missionslot_10"); 
                }
            }
            else
            {
                objNumber.renderer.material.color = COLOR_UNSELECT;
                SetUiObject(objSlot, false, false, true);
            }
        }
    }
    
    private void LateUpdate()
    {
        UpdateInput();
    }

    /// <summary>
    /// Assigned in Start from the Camera child. UpdateInput needs it for its raycasts.
    /// </summary>
    private Camera m_cCamera;

    

    /// <summary>
    /// Escape is checked before touches, so it closes the popup even when there is no touch. Only
    /// the first touch is read, on the frame it ends. The ray comes from Input.mousePosition, not
    /// from the touch data. Hitting a collider named "Ok" closes the popup.
    /// </summary>
    private void UpdateInput()
    {
        

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
            return;
        }


        if (0 < iPhoneToMouse.touchCount)
        {

            iPhoneToMouse.pos kTouch = iPhoneToMouse.GetTouch(0);



            if (kTouch.phase == TouchPhase.Ended)
            {

                RaycastHit kRayHit;
                Ray kRay = m_cCamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(kRay, out kRayHit))
                {
                    string strName = kRayHit.collider.gameObject.name;

                    if ("Ok" == strName)
                    {
						Quit();
                    }

                }

            }

        }

    }

    /// <summary>
    /// SetControl must have been called before this runs, because Quit sends Resume to that object.
    /// </summary>
    private void Quit()
    {
        m_objControl.SendMessage("Resume");
        Destroy(gameObject);
    }

    /// <summary>
    /// Looks up this component by type name and sets its enabled flag, so SetScript(false) stops
    /// input handling the same way Pause does.
    /// </summary>
    private void SetScript(bool bOn)
    {
        DailyMissionScript objScript = GetComponent("DailyMissionScript") as DailyMissionScript;
        objScript.enabled = bOn;
    }    
}
