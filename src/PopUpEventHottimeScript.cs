/*
 * Shows a popup that closes on Escape or on a tap on "Ok". Closing destroys it and sends
 * "SetPopUp" to the control object given through SetControl, so SetControl must run first.
 */
using UnityEngine;

public class PopUpEventHottimeScript : MonoBehaviour {
	
	private GameObject		m_objControl;
	public AudioClip 		m_sndSelect;
	// Use this for initialization
	void Start () {
		
	}
	
	void SetControl(GameObject objControl)
	{
		m_objControl	= objControl;
	}
	
	void Update()
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			// Returning right after Quit keeps a touch in the same frame from reaching Quit again.
			Quit();
			return;
		}
		
		if(0 < iPhoneToMouse.touchCount)
		{	
			// 모바일 테스트
			iPhoneToMouse.pos	tInput = iPhoneToMouse.GetTouch(0);
			
			if(tInput.phase == TouchPhase.Ended)
			{
				RaycastHit	hit;				
				Ray	ray = Camera.main.ScreenPointToRay(Input.mousePosition);	
				
				if(Physics.Raycast(ray, out hit))
				{
					string strName = hit.collider.gameObject.name;

					if("Ok" == strName)
					{
						audio.clip = m_sndSelect;
						audio.Play();
						
						Quit();
					}
				}
			}
			
		}
		
	}
	
	void Quit()
	{
		Destroy(gameObject);
		
		m_objControl.SendMessage("SetPopUp");
	}
}
