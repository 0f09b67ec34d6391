/*
 * Shows the daily survival popup. Start reads GameManager's SurvivalDailyBuff count and sets the
 * five slots, CountMissionSlot1 to CountMissionSlot5, to match it. LateUpdate closes the popup on
 * Escape or on a touch released over "Ok". Closing sends "Resume" to the object given through
 * SetControl and destroys this popup.
 */
using UnityEngine;

public class PopUpSurvivalDailyScript : MonoBehaviour {
    GameObject m_objControl;

    const int MAX_COUNTQUEST = 5;

    Camera m_cCamera;

    // Use this for initialization
    void Start () {
        m_cCamera = transform.FindChild ("Camera").GetComponent<Camera> ();
        SetCountView ();
    }
	
    void Resume()
    {
        this.enabled = true;
    }

    void Pause()
    {
        this.enabled = false;
    }

    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    void SetUiObject(GameObject objControl, bool bCleared, bool bSelected, bool bDefault)
    {
        GameManager.instance.SetView (objControl.transform.FindChild ("Cleared").gameObject, bCleared);
        GameManager.instance.SetView (objControl.transform.FindChild ("Selected").gameObject, bSelected);
        GameManager.instance.SetView (objControl.transform.FindChild ("Default").gameObject, bDefault);
    }

    void SetCountView()
    {
        int iCountQuest = GameManager.instance.SurvivalDailyBuff;

        string strName = "CountMissionSlot";

        // Every slot shows Default. Slots up to and including the count also show Cleared, and the
        // slot equal to the count also shows Selected and plays its animation. With a count of 3,
        // slots 1 to 3 are cleared, slot 3 is selected and animated, and slots 4 and 5 are plain.
        // A count of 0 or less leaves every slot plain.
        for (int i = 1; i <= MAX_COUNTQUEST; i++) {
            GameObject objSlot = transform.FindChild (strName + i.ToString ()).gameObject;
            if (iCountQuest > i) {
                SetUiObject (objSlot, true, false, true);
            } else if (iCountQuest == i) {
                SetUiObject (objSlot, true, true, true);
                objSlot.animation.Play ("UI_dailymission_mission");
            } else {
                SetUiObject (objSlot, false, false, true);
            }  
        }
    }

    void LateUpdate()
    {
        UpdateInput();
    }

    void UpdateInput()
    {
        // Androidの場合戻る。
        if (Input.GetKeyDown (KeyCode.Escape)) {
			Quit ();
			return;
		}
		if (0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch (0);
			if (touch.phase == TouchPhase.Ended) {
				RaycastHit hit;
				// タッチした位置からRayを飛ばす  
				Ray ray = m_cCamera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) {
					string strName = hit.collider.gameObject.name;
					// ボタン
					if("Ok" == strName) {
						Quit ();
					}
				}
			}
		}
    }

    void Quit()
    {
        m_objControl.SendMessage ("Resume");
        Destroy (gameObject);
    }
}
