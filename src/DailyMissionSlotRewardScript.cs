/*
 * Sets up one reward slot of the daily mission popup. Awake caches the Reward child that holds the
 * reward icons. SetTitle handles a kill tier and TempSetTitle handles a day milestone. Each sets a
 * localized text, grants resources through GameManager, and destroys the icons of the other two
 * cases so only the matching one stays. EndAnimation passes EndReward up to the parent popup.
 */
using UnityEngine;

public class DailyMissionSlotRewardScript : MonoBehaviour {
	private GameObject m_objReward;

	private void Awake()
	{
		m_objReward = transform.FindChild("Reward").gameObject;
	}

	// Update is called once per frame
	private void Update () {
	
	}

	/// <summary>
	/// Handles only days 10, 20 and 30; any other day changes nothing. Resources are added on every
	/// call, so each call grants the reward again. Day 30 reuses the day-10 animation clip.
	/// </summary>
	private void TempSetTitle( int day )
	{
		ExText textEx = transform.FindChild("Text_SlotReward").GetComponent<ExText>();
        if (day == 10)
        {
            textEx.SetText(Language.Get("popup_dailymission_success10"));
			GameManager.instance.Gp += 15000;
            animation.Play("UI_dailymission_reward_10");
            Destroy(m_objReward.transform.FindChild("Reward_20B").gameObject);
            Destroy(m_objReward.transform.FindChild("Reward_30B").gameObject);
        }
		else if (day == 20)
		{
			textEx.SetText(Language.Get("popup_dailymission_success20"));
			GameManager.instance.Grenade += 15;
			GameManager.instance.BlitTime += 15;
            animation.Play("UI_dailymission_reward_20");
            Destroy(m_objReward.transform.FindChild("Reward_10B").gameObject);
            Destroy(m_objReward.transform.FindChild("Reward_30B").gameObject);
		}
		else if (day == 30)
		{
			GameManager.instance.Gp += 50000;
            animation.Play("UI_dailymission_reward_10");
			textEx.SetText(Language.Get("popup_dailymission_success30"));
            Destroy(m_objReward.transform.FindChild("Reward_10B").gameObject);
            Destroy(m_objReward.transform.FindChild("Reward_20B").gameObject);
		}

	}
	
	/// <summary>
	/// Matches the exact DAILYKILLCHECK value sent by DailyMissionPopUpScript.SetKill. Any other
	/// value leaves the slot unchanged and grants nothing.
	/// </summary>
	private void SetTitle(int kill)	
	{
		ExText textEx = transform.FindChild("Text_Kill").GetComponent<ExText>();
		if (kill == (int)DAILYKILLCHECK.KILL_BULLET)
		{
			textEx.SetText(Language.Get("popup_dailymission_300kill"));
            Destroy(m_objReward.transform.FindChild("Reward_2").gameObject);
            Destroy(m_objReward.transform.FindChild("Reward_3").gameObject);
            GameManager.instance.BlitTime += 1;
		}
		else if (kill == (int)DAILYKILLCHECK.KILL_GRENADE)
		{
			textEx.SetText(Language.Get("popup_dailymission_600kill"));
            Destroy(m_objReward.transform.FindChild("Reward_1").gameObject);
            Destroy(m_objReward.transform.FindChild("Reward_3").gameObject);
            GameManager.instance.Grenade += 1;
		}
		else if (kill == (int)DAILYKILLCHECK.KILL_GP)
		{
			textEx.SetText(Language.Get("popup_dailymission_1000kill"));
            Destroy(m_objReward.transform.FindChild("Reward_1").gameObject);
            Destroy(m_objReward.transform.FindChild("Reward_2").gameObject);
            GameManager.instance.Gp += 1500;
		}
	}

	/// <summary>
	/// Hands control back to the parent. There, EndReward either shows the next reward or destroys
	/// the popup.
	/// </summary>
	private void EndAnimation()
	{
		transform.parent.SendMessage("EndReward");
	}
}
