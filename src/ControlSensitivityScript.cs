/*
 * Sensitivity option screen driven by the UpdateState delegate. UpdateControl lets the player drag
 * a scrollbar that writes GameSensitivity on a 0–9 scale, or drag elsewhere to rotate Camera.main.
 * "Done" switches to UpdateOption, where a second "Done" resumes the control object.
 */
using UnityEngine;

public class ControlSensitivityScript : MonoBehaviour {
	
	/// <summary>
	/// Update calls whichever handler is assigned, so reassigning it changes the screen's mode.
	/// </summary>
	private delegate void ProcessUpdate();
	private ProcessUpdate UpdateState;

	const float SCROLLBAR_LEFT	= 0;
	const float SCROLLBAR_RIGHT	= 82;
	const float INTERVAL 		= 82;

	
	private Camera m_cCamera;
	private GameObject m_oSensitivity;
	private GameObject m_objOption;
	private GameObject m_objControl;
	
	float sensitivity;

	/// <summary>
	/// Finds the child objects in Awake, so they are set before Start positions the scrollbar.
	/// </summary>
	void Awake(){
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
		
		m_objOption = transform.FindChild("Option").gameObject;
		
		m_oSensitivity = transform.FindChild("Control").gameObject;
		
	}

	
	// Use this for initialization
	void Start () {
		OnStart();
	}
	
	void OnStart(){
		GameManager.instance.SetView(gameObject,true);
		GameManager.instance.SetView(m_objOption,false);
		
		UpdateState = UpdateControl;
		
		Vector3 vec;
		
		float fPos;
		
		OptionData optionData = GameManager.instance.optionData;
		
		GameObject objScroll = m_oSensitivity.transform.FindChild("UI_popup_scrollbar_Control")
				.gameObject;
				
		
		vec = objScroll.transform.localPosition;
		// Maps sensitivity 0–9 onto local x 0–82; for example, 4.5 gives 82 × 0.5 = 41.
		fPos = INTERVAL * (optionData.GameSensitivity / 9.0f);
		
		vec.x = SCROLLBAR_LEFT + fPos;
		
		objScroll.transform.localPosition = vec;
		
		// Local copy that scales camera-drag rotation; it is updated whenever the knob moves.
		sensitivity = optionData.GameSensitivity;
	}
	
	void SetControl(GameObject objControl){
		m_objControl = objControl;
	}

	void Quit()
	{
		m_objControl.SendMessage ("Resume");
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		UpdateState ();
		
	}
	
	void UpdateControl()
	{
		float fDeltaTime = Time.deltaTime;
		bool bTouch = false;
	    
		if (iPhoneToMouse.touchCount > 0) {
      		iPhoneToMouse.pos mTouch = iPhoneToMouse.GetTouch (0);
			
			bTouch = true;
			
      		// camera move
      		if (mTouch.phase == TouchPhase.Moved) {
         		RaycastHit hit;
				Vector3  v = Input.mousePosition;
				Ray ray = m_cCamera.ScreenPointToRay(v);

				if (Physics.Raycast(ray, out hit)) {
					// Only colliders tagged "Scroll" move the knob; the camera rotates only when
					// the ray hits nothing.
					if(hit.collider.CompareTag("Scroll"))
					{
						GameObject gScroll = hit.collider.gameObject;
						
						Vector3 vec = gScroll.transform.localPosition;
						Vector3 vecPos = gScroll.transform.position;
						
						vecPos.x = hit.point.x;
						gScroll.transform.position = vecPos;
									
						// Clamps local x to [8.2, 82], so stored sensitivity runs from 8.2 / 82 ×
						// 9 = 0.9 up to 9.
						if(gScroll.transform.localPosition.x < (SCROLLBAR_LEFT+8.2f))
						{
							vec.x = SCROLLBAR_LEFT+8.2f;
							gScroll.transform.localPosition = vec;
						}
						
						if(gScroll.transform.localPosition.x > SCROLLBAR_RIGHT)
						{
							vec.x = SCROLLBAR_RIGHT;
							gScroll.transform.localPosition = vec;
						}
						
						OptionData optionData = GameManager.instance.optionData;
						optionData.GameSensitivity = gScroll.transform.localPosition.x/SCROLLBAR_RIGHT* 9;
						
						sensitivity = optionData.GameSensitivity;

					}
				}
				else
				{
         			// Scales drag deltas by sensitivity and negates them. Lerping by deltaTime
         			// applies only part of the change each frame.
         			var pos2 = mTouch.deltaPosition;
         			var rotY = pos2.x * sensitivity;
					var rotX = pos2.y * sensitivity;
					rotY *= -1;
					rotX *= -1;
         			var targetAngle = Camera.main.transform.localEulerAngles + new Vector3(rotX, -rotY, 0);
         			Camera.main.transform.localEulerAngles = Vector3.Lerp(Camera.main.transform.localEulerAngles, targetAngle, fDeltaTime);
	
					// Euler angles wrap to 0–360, so angles below 180 are clamped as positive tilt
					// and those above as negative, per axis.
					Vector3 vec = Camera.main.transform.localEulerAngles;
					
					if(180.0f > vec.x &&(SCROLLBAR_LEFT+6.8f) < vec.x)
						vec.x = SCROLLBAR_LEFT+6.8f;
							
					if(180.0f < vec.x && (SCROLLBAR_RIGHT+271.2f) > vec.x)
						vec.x = SCROLLBAR_RIGHT + 271.2f;
					
					if(180.0f > vec.y && (SCROLLBAR_LEFT+12.1f) < vec.y)
						vec.y = SCROLLBAR_LEFT+12.1f;
					
					if(180.0f < vec.y && (SCROLLBAR_RIGHT+265.9f) > vec.y)
						vec.y = SCROLLBAR_RIGHT + 265.9f;
						
					Camera.main.transform.localEulerAngles = vec;
				}
      		}
		    
		    if(mTouch.phase == TouchPhase.Ended)
		    {
		    	RaycastHit hit;
		    	Vector3  v = Input.mousePosition;
				Ray ray = m_cCamera.ScreenPointToRay(v);
				
				if (Physics.Raycast(ray, out hit)) {
					if("Done" == hit.collider.gameObject.name)
					{
						GameManager.instance.SetView(m_objOption,true);
						
						GameManager.instance.SetView(m_oSensitivity,false);
						
						UpdateState = UpdateOption;
					}
				}
		    }
    	}
		
		// Without touch, each axis eases toward 0 or 360, whichever lies on its side of 180, so
		// the camera never turns the long way round.
		if(!bTouch)
		{
			Vector3 vec = Vector3.zero;
			
			if(180.0f < Camera.main.transform.localEulerAngles.y)
				vec.y = 360.0f;
			
			if(180.0f < Camera.main.transform.localEulerAngles.x)
				vec.x = 360.0f;
			
         	Camera.main.transform.localEulerAngles = Vector3.Lerp(Camera.main.transform.localEulerAngles, vec , 5.0f * fDeltaTime);
		}
	}
	
	/// <summary>
	/// Only a "Done" hit ends the screen, and Quit needs SetControl to have been called.
	/// </summary>
	void UpdateOption()
	{
		if (iPhoneToMouse.touchCount > 0) {
      		iPhoneToMouse.pos mTouch0 = iPhoneToMouse.GetTouch (0);
			
			if (mTouch0.phase == TouchPhase.Ended)
			{
				RaycastHit hit;
				Vector3  v = Input.mousePosition;
				Ray ray = m_cCamera.ScreenPointToRay(v);

				
				if (Physics.Raycast(ray, out hit)) {
					if("Done" == hit.collider.gameObject.name)
					{
						Quit ();
					}
				}
			}
		}
	}
	
}
