/*
 * Shows an app promotion popup whose sound and link depend on whether AppAdManager reports the
 * Title or the Result caller. Input is read in LateUpdate: Escape closes the popup, and a touch
 * acts only if it ended on the same collider it began on. So a drag from the close button onto the
 * ad does nothing. Closing sends Resume to the owner given through SetControl and destroys the
 * popup.
 */
using UnityEngine;

public class PopUpAppADScript : MonoBehaviour
{
	GameObject m_objControl;
	
	Camera				m_cCamera;

	public AudioClip    m_sndPromotion;

	/// <summary>
	/// Collider name under the touch when it began; the Ended phase must hit this same name.
	/// </summary>
	string				m_strBeganName = string.Empty;

	void Start()
	{
		m_cCamera = transform.FindChild("Camera").camera;

		StartSound();
	}
	
	void StartSound()
	{
		string strCall = AppAdManager.instance.IsType();

		if( "Title" == strCall )
		{
			if(AppAdManager.instance.GetAdTitleSound())
			{
				audio.clip = m_sndPromotion;
				audio.Play();
			}
		}
		else if( "Result" == strCall )
		{
			if(AppAdManager.instance.GetAdResultSound())
			{
				audio.clip = m_sndPromotion;
				audio.Play();
			}
		}
	}

	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

	void LateUpdate()
	{
		UpdateInput();
	}
	
	void UpdateInput()
	{		
		// 여기서 나가자.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}

		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touchPos = iPhoneToMouse.GetTouch(0);

			Vector3 v = touchPos.position;
			Ray ray = m_cCamera.ScreenPointToRay( v ); 
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				string strName = hit.collider.gameObject.name;

				if(TouchPhase.Began == touchPos.phase)
				{
					m_strBeganName = strName;
				}

				if(TouchPhase.Ended == touchPos.phase && m_strBeganName == strName)
				{
					if("UI_ADClose" == strName)
					{
						Quit();
					}

					if("TextureAppAD" == strName)
					{
						AppURL();
					}
				}
			}
		}
	}

	void AppURL()
	{
		string strCall = AppAdManager.instance.IsType();
		
		if( "Title" == strCall )
		{
			// A null link opens nothing, and the popup stays open.
			if(null != AppAdManager.instance.GetADTitleLink() )
			{
				Application.OpenURL(AppAdManager.instance.GetADTitleLink());
			}
		}
		else if( "Result" == strCall )
		{
			if(null != AppAdManager.instance.GetADResultLink() )
			{
				Application.OpenURL(AppAdManager.instance.GetADResultLink());
			}
		}
	}
	
	void Quit()
	{
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
	}
}
