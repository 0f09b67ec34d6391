/*
 * Fills a tip panel's title and five lines with localized strings, then waits for a touch to be
 * released over an object named "Ok". The mission fail count picks which set of five tips is
 * shown. On "Ok", control goes back to the object given through SetControl, which gets a "Resume"
 * message before the panel destroys itself, so SetControl must run before any tap can reach Quit.
 */
using UnityEngine;

public class GameTipScript : MonoBehaviour {

	GameObject m_objControl;
	Camera m_cCamera;
	// Use this for initialization
	void Start () {
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
		
		SetObject();
	}
	
	void SetObject()
	{
		int iFailCount = GameManager.instance.MissionFailCount;
		
		ExText objTitle = transform.FindChild("Text_GameTIP").GetComponent<ExText>();
		objTitle.SetText(Language.Get("gametip_title"));
		
		ExText objFirstMessage = transform.FindChild("Text_Tip1").GetComponent<ExText>();
		ExText objSecondMessage = transform.FindChild("Text_Tip2").GetComponent<ExText>();
		ExText objThirdMessage = transform.FindChild("Text_Tip3").GetComponent<ExText>();
		ExText objFourthMessage = transform.FindChild("Text_Tip4").GetComponent<ExText>();
		ExText objFifthMessage = transform.FindChild("Text_Tip5").GetComponent<ExText>();
		
		
			
		// Two or fewer failures show the first tip set; for example, 2 failures keep the first set
		// and 3 switch to the second.
		if(2 >= iFailCount)
		{
			objFirstMessage.SetText(Language.Get("gametip_1"));
			objSecondMessage.SetText(Language.Get("gametip_2"));
			objThirdMessage.SetText(Language.Get("gametip_3"));
			objFourthMessage.SetText(Language.Get("gametip_4"));
			objFifthMessage.SetText(Language.Get("gametip_7"));
		}
		else
		{
			objFirstMessage.SetText(Language.Get("gametip_5"));
			objSecondMessage.SetText(Language.Get("gametip_6"));
			objThirdMessage.SetText(Language.Get("Stamina_tip04"));
			objFourthMessage.SetText(Language.Get("gametip_9"));
			objFifthMessage.SetText(Language.Get("gametip_8"));
		}
	}
	
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	void Quit()
	{
		// Resume is sent before the destroy, so the owner can re-enable itself and show its next
		// pop-up while this panel is removed.
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
	}
		
	// Update is called once per frame
	void Update () 
	{
		if(0 <iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos _touches = iPhoneToMouse.GetTouch(0);
			
			if( _touches.phase == TouchPhase.Ended)
			{
				RaycastHit _hit;
				// The ray uses this panel's own child camera, not the main camera, so only
				// colliders that camera sees can be hit.
				Ray _ray = m_cCamera.ScreenPointToRay(_touches.position);
				
				if(Physics.Raycast(_ray, out _hit))
				{
					if("Ok" == _hit.collider.gameObject.name)
					{
						Quit();
					}
				}
			}
		}
	}
}
