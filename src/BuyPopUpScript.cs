/*
 * Popup that shows GameManager's ViewGp value and destroys itself when a touch ends over a
 * collider named "Cancel".
 */
using UnityEngine;

public class BuyPopUpScript : MonoBehaviour {
	
	private Camera m_cCamera;
	private GameObject m_objControl;
	private TextMesh m_tGp;
	
	// Use this for initialization
	void Start () {
		SetObject ();
		
		m_tGp.text = GameManager.instance.ViewGp.ToString();
	}
	
	void SetObject(){
		
		// Expects a child "Gp" whose child "Text_NumGp" holds a TextMesh; Start calls this before
		// writing the text.
		m_tGp = transform.FindChild ("Gp").transform.FindChild ("Text_NumGp").GetComponent<TextMesh> ();
	}

	
	void SetCamera(Camera cam){
		m_cCamera = cam;
	}
	
	void SetControl(GameObject gControl){
		m_objControl = gControl;
	}
	
	// Update is called once per frame
	void Update () {
		if (iPhoneToMouse.touchCount > 0) {
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);

			if(touch.phase == TouchPhase.Ended){
				RaycastHit hit;
				Vector3  v = Input.mousePosition;
				// SetCamera must have run before the first ended touch, since the ray is built
				// from m_cCamera.
				Ray ray = m_cCamera.ScreenPointToRay(v);
							
				OptionData optionData = GameManager.instance.optionData;

				if (Physics.Raycast(ray, out hit)) {
					if("Cancel" == hit.collider.gameObject.name)
					{
						Destroy (gameObject);
					}
				}
			}
		}
	}
}
