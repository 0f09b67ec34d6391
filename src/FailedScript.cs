using UnityEngine;

/// <summary>
/// Shows the game-over screen, then moves to the store once its animation finishes.
/// </summary>
public class FailedScript : MonoBehaviour
{
    private GameObject m_objControl;
    private GameObject m_objResult;		// 게임 오버 화면
    private bool m_bEnd;				// 끝나야만 - 이동가능
    private bool m_bUpgrade;

    // Use this for initialization
    void Start()
    {
        m_bEnd = true;

        if (null == m_objResult)
        {
            if (GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
            {
                m_objResult = (GameObject)Instantiate(Resources.Load("Game/HellGateOver"));
                // The hell gate screen needs the control object, which must arrive through
                // SetControl before Start.
                m_objResult.SendMessage("SetControl", m_objControl);
            }
            else
            {
                m_objResult = (GameObject)Instantiate(Resources.Load("Game/Failed/Failed"));
            }
        }
    }

    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    // Update is called once per frame
    void Update()
    {
        // Cleared first, in every mode, so the play count and the store transition happen only once.
        if (m_bEnd && false == m_objResult.animation.isPlaying)
        {
            m_bEnd = false;
            GameManager.instance.MissionPlayCount++;

            if (GameSet.GameMode != GAMEMODE.GAME_HELLGATE)
            {
                GameManager.instance.m_bMissionFailed = true;
                
                GameSetting.instance.FastNextLevel(Camera.main.gameObject, "store", this.gameObject);
            }
        }
    }
}
