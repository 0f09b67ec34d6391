/*
 * Shows an advertising popup whose buttons act only when a touch ends on the same collider it
 * began on. Escape or "UI_ADClose" closes it by sending "Resume" to the control object and
 * destroying itself, and "TextureAppAD" opens a web page through Application.OpenURL.
 * m_strBeganName carries the name from the touch's Began frame to its Ended frame.
 */
using UnityEngine;

public class PopUpZooZooBubbleADScript : MonoBehaviour {
    GameObject m_objControl;

    Camera m_cCamera;

    string m_strBeganName = string.Empty;

    // Use this for initialization
    void Start () {
        m_cCamera = transform.FindChild ("Camera").camera;
    }
	
    // 上のobjControlには自分のオブジェクトを入れておく
    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    void LateUpdate()
    {
        UpdateInput();
    }

    // 自分のオブジェクトを削除
    void Quit()
    {
        m_objControl.SendMessage ("Resume");
        Destroy (gameObject);
    }

    // キー入力
    void UpdateInput()
    {
        // Androidの場合戻る。
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Quit ();
			return;
		}

		if (0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch (0);
	
			Ray ray = m_cCamera.ScreenPointToRay(touch.position);
            RaycastHit hit;
            // The began-name is stored only when the ray hits something, so a touch that begins
            // over empty space leaves the previous name in place.
            if (Physics.Raycast (ray, out hit)) {
				string strName = hit.collider.gameObject.name;
				
				if(touch.phase == TouchPhase.Began) {
					m_strBeganName = strName;
				}

				// The action fires when the finger is lifted on the collider it went down on.
				if(touch.phase == TouchPhase.Ended) {
					if (m_strBeganName == strName) {
                        if ("UI_ADClose" == strName) {
                            Quit ();
                        }
                        if("TextureAppAD" == strName) {
                            Application.OpenURL ("http://www.gamestudio.example/game_ZooZooBubble.htm");
                        }
					}
				}
			}
		}
    }
}
