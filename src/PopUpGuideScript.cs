/*
 * Plays the guide animations named in m_arrAni at normal time scale. A tap on "Ok" sends "Resume"
 * to the control object given through SetControl, then destroys the popup.
 */
using UnityEngine;

public class PopUpGuideScript : MonoBehaviour {
	
	private GameObject  	m_objControl;			// 컨트롤 오브젝트
	private Camera			m_cCamera;				// 카메라
	
	public AudioClip 	m_sndSelect;			// 선택 효과음
	
	private int			m_iAni;					// 애니 진행 상황
	public string[]		m_arrAni;				// 애니들
	// Use this for initialization
	void Start () {
		
		// Forces normal speed so the animation plays whatever time scale was set before.
		Time.timeScale = 1f;
		
		m_iAni = 0;
		
		animation.Stop();
		// m_arrAni needs at least one entry, and NextAni reads entry 1, so two are needed once
		// NextAni runs.
		animation.Play(m_arrAni[m_iAni]);
				
		// 카메라 초기화
		m_cCamera 		= transform.FindChild("Camera").GetComponent<Camera>();
	}
	
	void NextAni()
	{
		m_iAni = 1;
		animation.Stop();
		animation.Play(m_arrAni[m_iAni]);
	}

	void SetControl(GameObject objControl)
	{
		m_objControl	= objControl;
	}
	
	/// <summary>
	/// Unlike the Ok tap, Quit also resets the time scale and sends "Play" before "Resume".
	/// </summary>
	void Quit()
	{
		Time.timeScale = 1f;
		
		m_objControl.SendMessage("Play");
		
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
	}
	
	void Update()
	{
		// 입력 처리
		if(0 < iPhoneToMouse.touchCount)
		{	
			// 모바일 플랫폼
			iPhoneToMouse.pos	tInput = iPhoneToMouse.GetTouch(0);
			
			if(tInput.phase == TouchPhase.Ended)
			{
				RaycastHit	hit;		
				Vector3		vecInput = tInput.position;
				Ray			ray = m_cCamera.ScreenPointToRay(vecInput);
				
				if(Physics.Raycast(ray, out hit))
				{
					if("Ok" == hit.collider.gameObject.name)
					{	
						
						audio.clip = m_sndSelect;
						audio.Play();
						
						m_objControl.SendMessage("Resume");

						Destroy(gameObject);
					}
				}
			}
		}			
	}	
}
