/*
 * Shows a weapon information panel. Start spawns the current gun's model and fills aligned title
 * and content text columns from its wiki data. Each frame a touch drag moves the scroll container
 * by the finger's vertical movement, and without a touch it scrolls up once the delay has passed.
 * CompleteScroll wraps the container when it moves 1500 units past its start. Escape or the quit
 * button either loads the mission scene or resumes the controlling object and destroys the panel.
 */
using UnityEngine;
using System.Net.Json;
using System.Collections.Generic; 


public class WeaponInfoScript : MonoBehaviour {

	const float MAX_SCROLL = 1500f;
	const float SCROLLDN = -900f;
	const float SCROLLUP = 1300f;
	
	private GameObject m_objControl;
	private Camera m_cCamera;
	
	
	private Vector3 vImagePos = new Vector3(0f,60f,-1f);
	
	private TextMesh m_txtName;
	private TextMesh m_txtTitle;
	private TextMesh m_txtContents;
	
	private Vector3 m_vFirstDnPos;
	private Vector3 m_vFirstUpPos;
	
	private Vector3 m_vBefore;
	private GameObject m_objSmallGun;
	
	private GameObject m_objControlScroll;
	private Vector3 m_vFirstScroll;
	
	private bool m_bScrollStart;

	public Dictionary< string, string[] > m_arrGunWiki = new Dictionary< string, string[] >(); 
	
	public float m_fSpeed;
	public float m_fDelayTime;
	private float m_fTime;
	// Use this for initialization
	void Start () 
	{
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
		
		m_objControlScroll = transform.FindChild("Control").gameObject;
		m_vFirstScroll = m_objControlScroll.transform.localPosition;
		// These are the wrap targets: above start+1500 the container jumps to start-900, and below
		// start-1500 it jumps to start+1300. With a start y of 0, y 1501 becomes -900.
		m_vFirstDnPos = m_vFirstScroll + new Vector3(0f, SCROLLDN);
		m_vFirstUpPos = m_vFirstScroll + new Vector3(0f, SCROLLUP);
		
		m_txtName = m_objControlScroll.transform.FindChild("Text_WeaponName").GetComponent<TextMesh>();
		m_txtTitle = m_objControlScroll.transform.FindChild("Text_Title").GetComponent<TextMesh>();
		m_txtContents = m_objControlScroll.transform.FindChild("Text_Contents").GetComponent<TextMesh>();
		
		m_objControlScroll.transform.localPosition = m_vFirstScroll;
		
		SetupGun();
		m_bScrollStart = true;
		m_fTime = 0f;
	}
	
	private void ReadXml()
	{
	}
	
	private void CompleteScroll()
	{
		if(m_vFirstScroll.y+MAX_SCROLL < m_objControlScroll.transform.localPosition.y)
		{
			m_objControlScroll.transform.localPosition = m_vFirstDnPos;
		}
		if(m_vFirstScroll.y-MAX_SCROLL > m_objControlScroll.transform.localPosition.y)
		{
			m_objControlScroll.transform.localPosition = m_vFirstUpPos;
		}
	}
	
	private void SetupGun()
	{
		m_objSmallGun = (GameObject)Instantiate(Resources.Load("Sim_Guns/"+GunManager.instance.GunName));
		m_objSmallGun.transform.parent = m_objControlScroll.transform;
		m_objSmallGun.transform.localPosition = vImagePos;
		m_objSmallGun.SendMessage("SetInformationSize");
		m_txtName.text = GunManager.instance.GunName;
		// Label i names wiki entry i, so GetGunWiki must return no more than these 13 entries.
		string[] strWikiName = new string[]{
			"Type",
			"Place\u00A0of\u00A0origin",
			"In\u00A0service",
			"Manufacturer",
			"Weight",
			"Length",
			"Barrel\u00A0length",
			"Action",
			"Caliber",
			"Rate\u00A0of\u00A0fire",
			"Effective\u00A0range",
			"Feed system",
			"Information"	
		};
		string[] strWike = GunManager.instance.GetGunWiki( m_txtName.text );
		m_txtContents.text = string.Empty;
		m_txtTitle.text = string.Empty;
		for( int i = 0 ; i < strWike.Length ; ++i )
		{
			// Null entries are skipped entirely, with neither a label nor a blank line.
			if( null == strWike[i] )
				continue;
			m_txtContents.text += strWike[i];
			m_txtContents.text += "\n";
			string[] strLine = strWike[i].Split('\n');
			
			m_txtTitle.text += strWikiName[i];
			if( 0 < strLine.Length )
			{
				// Adds one newline per line in the entry so the next label lines up with the next
				// entry. For example, a two-line caliber entry adds Caliber and two newlines,
				// matching its two content lines.
				for( int j = 0 ; j < strLine.Length ; ++j )
				{
					m_txtTitle.text += "\n";
				}
			}
		}
	}
	
	private void SetScript(bool bOn)
	{
	}
	private void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	private void Quit()
	{
		// When opened from gun selection, closing goes straight to the mission scene and clears
		// the flag. Otherwise SetControl must already have supplied the object to resume.
		if( true == SelectGunInformationScript.SelectGun )
		{
			StartCoroutine( GameSetting.instance.NextLevel( m_cCamera.gameObject, "mission" ) );
			SelectGunInformationScript.SelectGun = false;
		}
		else
		{
			m_objControl.SendMessage("Resume");
			Destroy(this.gameObject);
		}
	}
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			Quit ();
			return;
		}
		
		bool bTouch = false;
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos iPhonePos = iPhoneToMouse.GetTouch(0);
			bTouch = true;
			if(iPhonePos.phase == iPhoneToMouse.Phase.Began )
			{
				m_vBefore = iPhonePos.position;
				
			}else if(iPhonePos.phase ==iPhoneToMouse.Phase.Moved ){
				
				// m_vBefore.y becomes previous minus current, so the container moves by current
				// minus previous. A finger moving from 100 to 130 adds 30.
				m_vBefore.y -= iPhonePos.position.y;
				
				m_objControlScroll.transform.localPosition += new Vector3(0f, -m_vBefore.y);
				// Stored as the baseline for the next Moved frame's movement.
				m_vBefore.y = iPhonePos.position.y;
			}else if(iPhonePos.phase ==iPhoneToMouse.Phase.Ended ){
			RaycastHit hit;
			Ray ray = m_cCamera.ScreenPointToRay((Vector3)iPhonePos.position);
			if(Physics.Raycast(ray,out hit))
			{
				if("UI_popup_WeaponInfo_quit" == hit.collider.gameObject.name)
				{
					Quit();
				}	
			}
			
			}
	    } 
		// The timer counts from Start and is never reset, so once past m_fDelayTime, auto-scroll
		// resumes on the first frame without a touch.
		m_fTime += Time.deltaTime;
		if( false == bTouch && m_fTime > m_fDelayTime )
		{
			// Auto-scroll moves the container up at m_fSpeed units per second.
			m_objControlScroll.transform.localPosition += new Vector3(0f, Time.deltaTime * m_fSpeed);
		}
		// Runs after both drag and auto-scroll, so the wrap applies to either.
		CompleteScroll();
	}
}
