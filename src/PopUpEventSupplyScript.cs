/*
 * Shows a popup that closes on Escape or on a tap on "Ok", with no sound. Closing destroys it and
 * sends "SetPopUp" to the control object given through SetControl.
 */
using UnityEngine;

public class PopUpEventSupplyScript : MonoBehaviour {
	
	private GameObject		m_objControl;
	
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
				// The ray is cast from the main camera through Input.mousePosition, not through
				// the touch position read above.
				Vector3		vecInput = Input.mousePosition;
				Ray	ray = Camera.main.ScreenPointToRay(vecInput);	
				
				if(Physics.Raycast(ray, out hit))
				{
					string name = hit.collider.gameObject.name;

					if("Ok" == name)
					{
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
