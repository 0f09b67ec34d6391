using UnityEngine;

/// <summary>
/// Modal popup shown over a paused controller; touching the "Ok" collider plays the select sound,
/// sends "Resume" to the controller and destroys this popup.
/// </summary>
public class PopUpIndicateStaminaScript : MonoBehaviour {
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

						// The sound plays on a source of its own, so Destroy below does not cut
						// it off.
						AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
					
						// SetControl must have been called before the first tap on "Ok", otherwise
						// m_objControl is null here.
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
