/*
 * Shows a news popup. Start puts the notice texture on the Addpush object when one exists and, if
 * update news is on, fetches the notice texts for the current language. Update applies those texts
 * once through SwitchLanguage, then closes the popup on Escape or on a tap of Ok.
 */
using UnityEngine;
using System.Collections;

public class PopUpUpdateNewsScript : MonoBehaviour {
	
	public AudioClip m_sndSelect;
	
	GameObject m_objControl;
	
	private Camera m_cCamera;

	bool m_bLanguageState;
	
	ArrayList m_arrNoticeText;

	
	// Use this for initialization
	void Start () {
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
	
		if(GameManager.instance.PopUpNoticeTexture != null)
		{
			GameObject objWindow = transform.FindChild("Window").gameObject;
			GameObject objMiddleCenter = objWindow.transform.FindChild("MiddleCenter").gameObject;
			GameObject objAddPush = objMiddleCenter.transform.FindChild("Addpush").gameObject;
			objAddPush.renderer.material.mainTexture = GameManager.instance.PopUpNoticeTexture;
			// Sets a fixed local position for the notice image inside the window.
			objAddPush.transform.localPosition = new Vector3(0f,48f,-2f);
	
		}
		
		if(( true == GameSetting.instance.m_bUpdateNewViewState))
		{
			m_arrNoticeText = GameManager.instance.GetNoticeText(Language.CurrentLanguage().ToString());
		}
	}

	void SetControl(GameObject objControl)
    {
       m_objControl = objControl;
    }
	
	// Update is called once per frame
	void Update () {
		
		SwitchLanguage();	
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
	
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch =  iPhoneToMouse.GetTouch(0);
			
			if(touch.phase == TouchPhase.Ended)
			{
				RaycastHit hit;
				// The ray is cast from Input.mousePosition, not from the touch's position.
				Vector3 touchPos = Input.mousePosition;

				Ray ray = m_cCamera.ScreenPointToRay(touchPos);
				if(Physics.Raycast(ray, out hit)) 
				{
					string strObjectName = hit.collider.gameObject.name;
					if("Ok" == strObjectName)
					{						
						audio.clip = m_sndSelect;
						audio.Play();
						
						Quit();
					}
				}
			}
		}				
	}
	
	/// <summary>
	/// Quit plays no sound of its own: Ok plays the select sound before calling it, and Escape
	/// closes silently.
	/// </summary>
	void Quit()
    {
		m_objControl.SendMessage("Resume");
		Destroy(this.gameObject);
	}
	
	void SwitchLanguage()
	{
		if((true == GameSetting.instance.m_bUpdateNewViewState))
		{
			if(m_bLanguageState == false)
			{
				// The flag is set before the null check, so the texts are applied at most once and
				// a missing list is not looked up again every frame.
				m_bLanguageState = true;
				
				if(m_arrNoticeText == null)	
				{
					return;	
				}
				
				
				// Entry 0 is never shown; entry i goes to "Text_Text" + i. For example, 3 entries
				// fill Text_Text1 and Text_Text2. Null entries are skipped and keep their current
				// label.
				for(int i = 1 , iSize = m_arrNoticeText.Count; i < iSize;++i)
				{
					if(m_arrNoticeText[i] != null)
					{
						string strText = "Text_Text" + i;	
						transform.FindChild(strText).GetComponent<ExText>().SetText(m_arrNoticeText[i].ToString());
					}
				}
			}
		}
	}
}
