/*
 * Plays the reward sequence of the daily mission popup. Awake starts the kill-reward animation on
 * the SlotReward child. SetKill, sent by message, chooses which kill title that slot shows. When
 * that slot reports EndReward, the popup either moves on to the SlotReward_10 day reward or
 * destroys itself. A second reward runs only when the top kill tier is reached and DayVauleCheck
 * returns a nonzero day.
 */
using UnityEngine;

public class DailyMissionPopUpScript : MonoBehaviour {
    /// <summary>
    /// Set in SetKill and read by EndReward; when true, the next EndReward shows the day reward
    /// instead of closing the popup.
    /// </summary>
    private bool m_bNextAnimation = false;    
    private GameObject m_objControl;
    private GameObject m_objSlot;
    private GameObject m_objDailySlot;
    // Use this for initialization
	private void Awake()
	{
		m_objSlot = transform.FindChild("SlotReward").gameObject;
		m_objDailySlot = transform.FindChild("SlotReward_10").gameObject;
		m_objSlot.animation.Play("UI_dailymission_reward");
        audio.Play();
	}
	
    private void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
        // Turns off the controller's script while this popup is showing.
        m_objControl.SendMessage("SetScript", false);
    }

	/// <summary>
	/// Tests the highest tier first, so exactly one title is sent, for the largest threshold the
	/// count has reached. If iKill is below KILL_BULLET, no title is sent.
	/// </summary>
	private void SetKill(int iKill)
	{
		GameManager.instance.SetView(m_objDailySlot, false);
        int iKill_1 = (int)DAILYKILLCHECK.KILL_GP;
        int iKill_2 = (int)DAILYKILLCHECK.KILL_GRENADE;
        int iKill_3 = (int)DAILYKILLCHECK.KILL_BULLET;
		if (iKill_1 <= iKill)
		{
            int iDay = this.DayVauleCheck();
            if (iDay != 0)
            {
				m_bNextAnimation = true;                
            }
			m_objSlot.SendMessage("SetTitle", iKill_1);
		}
		else if (iKill_2 <= iKill)
		{
			m_objSlot.SendMessage("SetTitle", iKill_2);
		}
		else if (iKill_3 <= iKill)
		{
			m_objSlot.SendMessage("SetTitle", iKill_3);
		}
	}

	private void EndReward()
	{
		// When the day reward was queued, the kill slot is replaced by the day slot. The flag is
		// cleared, so the day slot's own EndReward closes the popup.
		if (m_bNextAnimation)
		{
			Destroy(m_objSlot);
			GameManager.instance.SetView(m_objDailySlot, true);
            int iDay = this.DayVauleCheck();
            if (iDay != 0)
            {
                m_objDailySlot.SendMessage("TempSetTitle", iDay);
                audio.Play();
            }
			m_bNextAnimation = false;
		}
		else
		{
			Destroy(gameObject);
		}
	}

    /// <summary>
    /// Returns DailyQuestDayVaule only when it equals one of the three DAILYDAYCHECK values, and 0
    /// otherwise. For any other day no second reward is shown.
    /// </summary>
    private int DayVauleCheck()
    {
        int iDay = 0;
        int iQuest_1 = (int)DAILYDAYCHECK.DAY_GP;
        int iQuest_2 = (int)DAILYDAYCHECK.DAY_ITEM;
        int iQuest_3 = (int)DAILYDAYCHECK.DAY_GUN;
        if (GameManager.instance.DailyQuestDayVaule == iQuest_1)
        {
            iDay = iQuest_1;
        }
        else if (GameManager.instance.DailyQuestDayVaule == iQuest_2)
        {
            iDay = iQuest_2;
        }
        else if (GameManager.instance.DailyQuestDayVaule == iQuest_3)
        {
            iDay = iQuest_3;
        }
        return iDay;
    }
	
	// Update is called once per frame
    private void Update()
    {
	
    }
}
