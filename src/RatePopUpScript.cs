/*
 * Asks the player to rate the game. It plays a sound on open, and a tap on Rate requests a review
 * and sends RateButtonClicked to the control object before closing.
 */
using UnityEngine;

public class RatePopUpScript : MonoBehaviour {

	Camera m_cCamera;

	GameObject m_objControl;

	public AudioClip m_sndRate;
	public AudioClip m_sndSelect;

	void Start()
	{
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
		
		audio.clip = m_sndRate;
		audio.Play();
	}

	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

	/// <summary>
	/// The select sound plays on a source of its own, so it outlives this object.
	/// </summary>
	void Quit()
	{
		AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
		
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
	}

	void Update()
	{
		// Escape acts the same as Cancel.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		else if(iPhoneToMouse.touchCount > 0)
		{
			iPhoneToMouse.pos objTouches = iPhoneToMouse.GetTouch(0);
			if(objTouches.phase == TouchPhase.Ended)
			{
				Ray objRay;
				RaycastHit objRayHit;
				objRay = m_cCamera.ScreenPointToRay(objTouches.position);
				if (Physics.Raycast(objRay, out objRayHit))
				{
					if("Rate" == objRayHit.collider.gameObject.name)
					{
						audio.clip = m_sndSelect;
						audio.Play();
						
						GameSetting.instance.AskForReview();
						// RateButtonClicked is sent before Quit sends Resume, so the control
						// object receives both, in that order.
						m_objControl.SendMessage("RateButtonClicked");
						Quit();
					}
					else if("Cancel" == objRayHit.collider.gameObject.name)
					{
						Quit();
					}
				}
			}
		}
	}
}
