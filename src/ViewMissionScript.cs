/*
 * Shows the stage intro banner: Start picks the title text from the game mode and stage, and
 * Update fades the background out over m_fTimeMissionView seconds. When that time has passed, Quit
 * sends Resume to the object given through SetControl and destroys this banner, so SetControl has
 * to run before the time runs out. In hell-gate mode the view time is zero, so the banner quits on
 * its first Update.
 */
using UnityEngine;

public class ViewMissionScript : MonoBehaviour
{
    private GameObject m_objControl;
    private GameObject m_objUiBackGround;
    private GameObject m_objTxtMission;
    private GameObject m_objTxtMissionReady;

    private float m_fTime;
    private float m_fTimeMissionView = 3.0f;//Mission mode preview time
    
    // Use this for initialization
    void Start()
    {
        if (GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
            m_fTimeMissionView = 0.0f;

        m_objTxtMission = transform.FindChild("txtMission").gameObject;
        m_objTxtMissionReady = transform.FindChild("txtMissionReady").gameObject;
        m_objUiBackGround = transform.FindChild("UiBackGround").gameObject;

        m_objTxtMission.transform.localPosition = new Vector3(0, 14, 89);
        m_objTxtMissionReady.transform.localPosition = new Vector3(0, -19, 89);

        ExText exText = m_objTxtMission.GetComponent<ExText>();
        // Boss mission title keys: rows are sets 1 to 5 and columns are the boss stages within a
        // set.
        string[,] arrMissionText = {
                                       {"ingame_bossmission_act1_01", "ingame_bossmission_act1_02", "ingame_bossmission_act1_03"}, 
                                       {"ingame_bossmission_act2_01", "ingame_bossmission_act2_02", "ingame_bossmission_act2_03"},
                                       {"ingame_bossmission_act3_01", "ingame_bossmission_act3_02", "ingame_bossmission_act3_03"},
                                       {"ingame_bossmission_act4_01", "ingame_bossmission_act4_02", "ingame_bossmission_act4_03"},
                                       {"ingame_bossmission_act5_01", "ingame_bossmission_act5_02", "ingame_bossmission_act5_03"}
                                    };
        if (GameSet.GameMode == GAMEMODE.GAME_MISSION)
        {
            if (GameSet.STAGE_TUTORIAL)
            {
                exText.SetText(Language.Get("mission_tutorial"));
            }
            else if(GameManager.instance.ZooZooBubbleEventState)
            {
                exText.SetText("Special Stage");
            }
            else if(GameManager.instance.Stage % GameSet.BOSS_STAGE == 0)// The bonus round
            {
                // The first boss stage of a set maps to column 0; a stage equal to twice
                // BOSS_STAGE in Set 3 reads row 2, column 1.
                int iColIndex = GameManager.instance.Stage / GameSet.BOSS_STAGE - 1;
                int iRowIndex = GameManager.instance.Set - 1;
                exText.SetText(Language.Get(arrMissionText[iRowIndex, iColIndex]));
            }
            else
            {
                exText.SetText("ACT " + GameManager.instance.Set.ToString() + "-" + GameManager.instance.Stage.ToString());
            }
        }
        else if (GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
        {
            exText.SetText(string.Empty);
            m_objTxtMissionReady.active = false;
        }


        m_objUiBackGround.transform.localPosition = new Vector3(-20, -12, 90);
    }

    void Quit()
    {
        m_objControl.SendMessage("Resume");
        Destroy(gameObject);
    }

    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }
	
    // Update is called once per frame
    void Update()
    {
        // The background alpha falls linearly from 1 to 0: at 1.5 s of a 3 s view it is 0.5.
        m_fTime += Time.deltaTime;

        m_objUiBackGround.renderer.enabled = true;

        Color color = m_objUiBackGround.renderer.material.color;
        color.a = 1.0f - m_fTime / m_fTimeMissionView;
        m_objUiBackGround.renderer.material.color = color;

        // The check is strict, so the banner stays until elapsed time passes the view time. With a
        // zero view time this is true on the first frame.
        if (m_fTimeMissionView < m_fTime)
            Quit();
    }
}
