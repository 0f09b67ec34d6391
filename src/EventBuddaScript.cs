/*
 * Runs a simple popup that closes on Escape or on a tap that hits a collider named "Ok". Closing
 * destroys the popup and sends SetPopUp to the controller given through SetControl.
 */
using UnityEngine;

public class EventBuddaScript : MonoBehaviour {
    private GameObject m_objControl;

	// Use this for initialization
	void Start () 
	{
	
	}

    private void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    
    }

	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();		
			return;
		}


		// Only the first touch is read, on the frame it ends. The ray is cast from
		// Input.mousePosition through Camera.main.
		if (0 < iPhoneToMouse.touchCount)
		{
			
			iPhoneToMouse.pos kTouch = iPhoneToMouse.GetTouch(0);
			
			
			
			if(kTouch.phase == TouchPhase.Ended)
			{
				
				RaycastHit kRayHit;
				
				Vector3 vMousePos = Input.mousePosition;
				Ray kRay = Camera.main.ScreenPointToRay(vMousePos);	
				if (Physics.Raycast(kRay, out kRayHit))
				{					
					string strName = kRayHit.collider.gameObject.name;
					
					if ("Ok" == strName)
					{
						Quit();
					}
					
				}
				
			}
			
		}

	}


	/// <summary>
	/// Unity waits until the end of the frame to destroy the object, so the SendMessage after
	/// Destroy still runs.
	/// </summary>
	void Quit()
	{
		Destroy(gameObject);
        m_objControl.SendMessage("SetPopUp");
	}

}
