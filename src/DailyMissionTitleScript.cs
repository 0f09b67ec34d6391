/*
 * Shows the current daily kill goal as a title. Start refreshes the day check and passes
 * TodayTotalKill to SetCountView. SetCountView finds the first kill threshold not yet reached and
 * maps that index to a DailySelect value. SetObject then shows the matching icon, with an
 * inspector override when GameManager reports test mode.
 */
using UnityEngine;

public class DailyMissionTitleScript : MonoBehaviour {
    private const int MAX_COUNTQUEST = 3;

    /// <summary>
    /// The order must match the threshold array in SetCountView: index 0 to 2 are the three goals
    /// and 3 means all are reached.
    /// </summary>
    private enum DailySelect
    {
        BULLETTIEM,
        GRENADE,
        GP,
        CLEAR,
    };

	/// <summary>
	/// These inspector flags replace the computed visibility only when m_bTEST is set and
	/// GameManager.instance.Test() returns true.
	/// </summary>
	public bool m_bTEST;
	public bool m_bBULLETTIEM;
	public bool m_bGRENADE;
	public bool m_bGP;
	public bool m_bCLEAR;
	// Use this for initialization
	private void Start () 
	{
		GameManager.instance.DailyQuestDayCheck();
		SetCountView(GameManager.instance.TodayTotalKill);
	}

  


    private void SetCountView(int iKill)
    {
        // A negative count is treated as 0, which selects the first goal.
        if (0 > iKill)
        {
            iKill = 0;
        }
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
        // iKillSelect is always between 0 and 3, so the cast always gives a defined DailySelect
        // value.
        DailySelect eDaily = (DailySelect)iKillSelect;

        switch (eDaily)
        {
            case DailySelect.GRENADE:
                    SetObject(false, true, false, false);
                break;

            case DailySelect.GP:
                    SetObject(false, false, true, false);
                break;

            case DailySelect.CLEAR:
                    SetObject(false, false, false, true);
                break;

            case DailySelect.BULLETTIEM:
                    SetObject(true, false, false, false);
                break;
        }

    }


    /// <summary>
    /// Exactly one of the four icons is visible unless the test flags say otherwise. Next is hidden
    /// only for CLEAR, and x1 shows only for the bullet-time and grenade goals.
    /// </summary>
    private void SetObject(bool bBullet, bool bGrenade, bool bGp, bool bClear)
    {
		if (GameManager.instance.Test())
		{
			if (m_bTEST)
			{
				bBullet = m_bBULLETTIEM;
				bGrenade = m_bGRENADE;
				bGp = m_bGP;
				bClear = m_bCLEAR;
			}
		}
   

        GameObject objBullet = transform.FindChild("DailyBulletTime").gameObject;
        GameObject objGrenade = transform.FindChild("DailyGrenade").gameObject;
        GameObject objGp = transform.FindChild("DailyGP").gameObject;
        GameObject objClear = transform.FindChild("DailyClear").gameObject;
        GameObject objX1 = transform.FindChild("x1").gameObject;
        GameObject objNext = transform.FindChild("Next").gameObject;

        GameManager.instance.SetView(objBullet, bBullet);
        GameManager.instance.SetView(objGrenade, bGrenade);
        GameManager.instance.SetView(objGp, bGp);
        GameManager.instance.SetView(objClear, bClear);
        GameManager.instance.SetView(objNext, !bClear);


        if (bBullet || bGrenade)
        {
            GameManager.instance.SetView(objX1, true);
        }   
        else
        {
            GameManager.instance.SetView(objX1, false);
        }
    }

}
