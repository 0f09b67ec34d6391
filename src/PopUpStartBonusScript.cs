/*
 * Shows a popup that closes when a touch is released over the collider named "Ok": it plays the
 * select sound, sends "Resume" to the control object given through SetControl, and destroys
 * itself. Pause and Resume switch the component off and on, so Update reads no input while it is
 * paused.
 */
using UnityEngine;

public class PopUpStartBonusScript : MonoBehaviour {
    Camera m_cCamera;

    GameObject m_objControl;

    public AudioClip m_sndSelect;

    // Use this for initialization
    void Start () {
        m_cCamera = transform.FindChild ("Camera").GetComponent<Camera> ();
    }

    void Resume()
    {
        this.enabled = true;
    }

    void Pause()
    {
        this.enabled = false;
    }

    // Update is called once per frame
    void Update () {
        if (0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch (0);
			if (touch.phase == TouchPhase.Ended) {
				RaycastHit hit;
				// タッチした位置からRayを飛ばす  
				Vector3 vPos = touch.position;
				Ray ray = m_cCamera.ScreenPointToRay (vPos);
				if (Physics.Raycast (ray, out hit)) {
					if ("Ok" == hit.collider.gameObject.name) {

						AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
					
						m_objControl.SendMessage ("Resume");
						Destroy (gameObject);
					}
				}
			}
		} 
	}

    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }
}
