/*
 * Runs the options popup. Start collects the two pages and their tab pairs into m_arrControl.
 * CreateView then enables this component, requests an ad and draws the page chosen by
 * GameManager.instance.m_eSelectOption. ChangeShell shows that page's body and active tab, shows
 * the other page's inactive tab, and refreshes the page's toggle groups from GameManager and its
 * optionData. Update turns touches into changes: dragging a "Scroll" handle writes a slider value
 * into optionData, and a released tap on a named collider switches pages, flips a toggle, cycles
 * the language, opens a feedback mail or quits.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Options popup with two tab pages, General (row 0) and Ingame (row 1), each with a body and an
/// active/inactive tab pair; the page shown follows GameManager.instance.m_eSelectOption.
/// </summary>
public class OptionScript : MonoBehaviour {
	/// <summary>
	/// Local x of a slider handle that maps to value 0; the mapping divides the handle's offset
	/// from here by INTERVAL, which equals SCROLLBAR_RIGHT minus SCROLLBAR_LEFT.
	/// </summary>
	const float SCROLLBAR_LEFT = 147.0f;
	const float SCROLLBAR_RIGHT = 307.0f;
	const float INTERVAL = 160f;
	/// <summary>
	/// Scale of the two simulation sliders: a handle at SCROLLBAR_RIGHT gives (307 - 147) / 160 *
	/// 10 = 10.
	/// </summary>
	const float INTERVALWIDTH = 10.0f;

	/// <summary>
	/// Index layout that SetButton expects in each toggle array: two text labels, then two sprites
	/// showing which side is on.
	/// </summary>
	const int OFF_BUTTON = 0;
	const int ON_BUTTON = 1;
	const int OFF_ON = 2;
	const int ON_ON = 3;
	Camera m_cCamera;
	GameObject m_objControl;
	
	GameObject m_objScrollGameSensitivity;
	GameObject m_objScrollSimHorizontal;
	GameObject m_objScrollSimRotation;
	
	/// <summary>
	/// Toggle arrays set in the inspector; each needs at least four entries in the SetButton
	/// layout, the first two carrying ExText and the last two a renderer.
	/// </summary>
	public GameObject[] m_arrGameVibration;
	public GameObject[] m_arrGameVibrationReload;
	public GameObject[] m_arrGameHandle;

	public GameObject[] m_arrSound;
	
	/// <summary>
	/// One row per page (0 General, 1 Ingame); the columns are the page body, the tab shown while
	/// that page is selected, and the tab shown while it is not.
	/// </summary>
	GameObject[,] m_arrControl = new GameObject[2,3]; 

	/// <summary>
	/// Label color for the chosen side of a toggle; OFFCOLOR greys the other side.
	/// </summary>
	Color ONCOLOR = new Color( 255/255.0f, 140/255.0f, 0/255.0f, 255/255.0f);
	Color OFFCOLOR = new Color( 100/255.0f, 100/255.0f, 100/255.0f, 255/255.0f);
	// Use this for initialization
	void Start () {
		m_cCamera = transform.FindChild ("Camera").GetComponent<Camera>();
		
		m_arrControl[0,0] = transform.Find ("General").gameObject;
		m_arrControl[0,1] = transform.Find ("UI_popup_tab11").gameObject;
		m_arrControl[0,2] = transform.Find ("UI_popup_tab12").gameObject;
	
		m_arrControl[1,0] = transform.Find ("Ingame").gameObject;
		m_arrControl[1,1] = transform.Find ("UI_popup_tab31").gameObject;
		m_arrControl[1,2] = transform.Find ("UI_popup_tab32").gameObject;


		// Hides the data-transfer text and the certification button of the General page before the
		// first draw.
		GameManager.instance.SetActivie(m_arrControl[0,0].transform.FindChild("Text_DataTrans").gameObject, false);
		GameManager.instance.SetActivie(m_arrControl[0,0].transform.FindChild("UI_popup_Certification").gameObject, false);
		m_objScrollGameSensitivity = m_arrControl[1,0].transform.FindChild("UI_popup_scrollbar_Control").gameObject;

		// Must run after m_arrControl is filled, since ChangeShell indexes every cell.
		CreateView();
	}
	
	/// <summary>
	/// Public entry to suspend the popup: it stops Update and removes the ad, and CreateView
	/// reverses both.
	/// </summary>
	public void Disable()
	{
		SetScript(false);	
	}
	
	/// <summary>
	/// Enables input and the ad, then redraws the selected page from the current settings.
	/// </summary>
	public void CreateView()
	{
		SetScript(true);
		ChangeShell();
	}
	
	/// <summary>
	/// Receives the object to resume on Quit; Quit needs this to have been set.
	/// </summary>
	void SetControl(GameObject objControl) {
		m_objControl = objControl;
	}
	
	/// <summary>
	/// Sets the enabled flag of the OptionScript on this object, which gates Update; enabling also
	/// requests an ad through GameSetting, and disabling destroys it.
	/// </summary>
	void SetScript(bool bOn) 
	{
		OptionScript ctrl = GetComponent("OptionScript") as OptionScript;
		ctrl.enabled = bOn;
		
		if( bOn )
			GameSetting.instance. Ad( 0.0f, false );
		else
			GameSetting.instance. DestoryAd();
	}
	
	/// <summary>
	/// Hides or shows a tree by toggling every renderer and collider under it without deactivating
	/// the objects, so hidden tabs also stop receiving raycasts.
	/// </summary>
	void SetChildShow( GameObject objControl, bool bShow )
	{
		Transform[] arrChild = objControl.GetComponentsInChildren<Transform>();

		foreach( Transform o in arrChild )
		{
			if( o.gameObject.renderer )
				o.gameObject.renderer.enabled = bShow;
			if( o.gameObject.collider )
				o.gameObject.collider.enabled = bShow;
		}
		
		// The root itself follows bShow too, so a hidden page or tab is neither drawn nor hit.
		if( objControl.gameObject.renderer )
			objControl.gameObject.renderer.enabled = bShow;
		if( objControl.gameObject.collider )
			objControl.gameObject.collider.enabled = bShow;
	}

	/// <summary>
	/// Redraws from GameManager state, so it must run again whenever m_eSelectOption changes, as
	/// the tab taps in Update do.
	/// </summary>
	void ChangeShell()
	{
		OptionData optionData = GameManager.instance.optionData;
		
		// Row i is selected when i equals the integer value of m_eSelectOption. Example: with
		// General selected, row 0 shows its body and tab11 and hides tab12, while row 1 hides its
		// body and tab31 and shows tab32, the tab a player taps to switch.
		for( int i = 0; i < 2; i++ )
		{
			bool bShow = false;
			if( i == (int)GameManager.instance.m_eSelectOption )
				bShow = true;
			
			SetChildShow( m_arrControl[i, 0], bShow );
			SetChildShow( m_arrControl[i, 1], bShow );
			SetChildShow( m_arrControl[i, 2], !bShow );
		}	
		// Only the toggles of the visible page are refreshed.
		switch( GameManager.instance.m_eSelectOption )
		{
		case GameManager.EOption.Option_General:
			SetButton( m_arrSound, GameManager.instance.SoundOnOFF );
			break;
		case GameManager.EOption.Option_Game:
			SetButton( m_arrGameVibration, optionData.GameVibration );
			SetButton( m_arrGameHandle, optionData.GameHandler );
			SetButton( m_arrGameVibrationReload, optionData.GameVibrationReload );
			break;
		}
	}
	
	/// <summary>
	/// With bOn true, label 1 takes ONCOLOR and sprite 3 is shown; with false, label 0 is colored
	/// and sprite 2 shown. Each label re-applies its text so the new _defaultColor takes effect.
	/// </summary>
	void SetButton( GameObject[] arrButton, bool bOn )
	{
		if( bOn )
		{
			arrButton[0].GetComponent<ExText>()._defaultColor = OFFCOLOR;
			arrButton[1].GetComponent<ExText>()._defaultColor = ONCOLOR;
			arrButton[0].GetComponent<ExText>().SetLanguageText();
			arrButton[1].GetComponent<ExText>().SetLanguageText();

			
			arrButton[2].renderer.enabled = false;
			arrButton[3].renderer.enabled = true;
		}
		else
		{
			arrButton[0].GetComponent<ExText>()._defaultColor = ONCOLOR;
			arrButton[1].GetComponent<ExText>()._defaultColor = OFFCOLOR;
			arrButton[0].GetComponent<ExText>().SetLanguageText();
			arrButton[1].GetComponent<ExText>().SetLanguageText();
			
			
			arrButton[2].renderer.enabled = true;
			arrButton[3].renderer.enabled = false;
		}
		
	}
	/// <summary>
	/// Resumes the controlling object, then destroys the whole popup; Destroy takes effect at frame
	/// end, so callers return right after.
	/// </summary>
	void Quit() 
	{
		m_objControl.SendMessage("Resume");

		Destroy( this.gameObject );
	}

	/// <summary>
	/// Advances the language one step in the fixed cycle KO, EN, JA, ZH, CH, DE, FR, ES, RU and
	/// back to KO; any other current language stays unchanged, but the texts below are still
	/// refreshed.
	/// </summary>
	void ChangeLanguage()
	{
		if ( Language.CurrentLanguage() == LanguageCode.KO)
			Language.SwitchLanguage(LanguageCode.EN);
		else if ( Language.CurrentLanguage() == LanguageCode.EN)
			Language.SwitchLanguage(LanguageCode.JA);
		else if ( Language.CurrentLanguage() == LanguageCode.JA)
			Language.SwitchLanguage(LanguageCode.ZH);
		else if ( Language.CurrentLanguage() == LanguageCode.ZH)
			Language.SwitchLanguage(LanguageCode.CH);
		else if ( Language.CurrentLanguage() == LanguageCode.CH)
			Language.SwitchLanguage(LanguageCode.DE);
		else if ( Language.CurrentLanguage() == LanguageCode.DE)
			Language.SwitchLanguage(LanguageCode.FR);
		else if ( Language.CurrentLanguage() == LanguageCode.FR)
			Language.SwitchLanguage(LanguageCode.ES);
		else if ( Language.CurrentLanguage() == LanguageCode.ES)
			Language.SwitchLanguage(LanguageCode.RU);
		else if ( Language.CurrentLanguage() == LanguageCode.RU)
			Language.SwitchLanguage(LanguageCode.KO);

		LocalizeManager.instance.SetFont();

		// Every object tagged Local must carry an ExText, since GetComponent is used without a
		// check.
		GameObject[] arrGameObject = GameObject.FindGameObjectsWithTag( "Local" );
		foreach( GameObject o in arrGameObject )
		{
			o.GetComponent<ExText>().SetLanguageText();

			// The notice text is replaced by the first entry of the notice list for the new
			// language.
			if( o.name == "Text_update" && GameManager.instance.NoticeTitleTextState )
			{
				ArrayList arrObject = GameManager.instance.GetNoticeText( Language.CurrentLanguage().ToString() );
				o.GetComponent<ExText>().SetText( arrObject[0].ToString() );
			}
		}
	}

	
	// Update is called once per frame
	void Update () {
			
		// Returning here keeps the rest of the frame from working on the popup that Quit has
		// scheduled for destruction.
		if ( Input.GetKeyDown (KeyCode.Escape))
		{
			Quit ();
			return;
		}
		
		// Only the first touch is read; its phase selects dragging (Moved) or tapping (Ended).
		if( 0 < iPhoneToMouse.touchCount )
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch( 0 );
			
			
			if( touch.phase == TouchPhase.Began ) 
			{
			}
			else if( touch.phase == TouchPhase.Moved )
			{
				RaycastHit hit;
				Vector3 pos = Input.mousePosition;
				Ray ray = m_cCamera.ScreenPointToRay( pos );
				
				if( Physics.Raycast( ray, out hit ) )
				{
					if( hit.collider.CompareTag("Scroll" ) )
					{
						GameObject scroller = hit.collider.gameObject;
						
						// target keeps the handle's original local y and z, so the clamps below
						// restore them along with the clamped x.
						Vector3 target = scroller.transform.localPosition;
						Vector3 realtarget = scroller.transform.position;
						// Only x follows the finger; the handle is moved in world space and then
						// checked in local space.
						realtarget.x = hit.point.x;
						scroller.transform.position = realtarget;
						
						// Keeps the handle within local x 163 to SCROLLBAR_RIGHT.
						if( scroller.transform.localPosition.x < 163.0f )
						{
							target.x = 163.0f;
							scroller.transform.localPosition = target;
						}
						
						if( scroller.transform.localPosition.x > SCROLLBAR_RIGHT )
						{
							target.x = SCROLLBAR_RIGHT;
							scroller.transform.localPosition = target;
						}
						
						OptionData optionData = GameManager.instance.optionData;
						switch( hit.collider.gameObject.name )
						{
						case "UI_popup_scrollbar_Control":
							// Maps the handle's x onto 0 to 9. Example: x = 227 gives (227 - 147)
							// / 160 * 9 = 4.5; the clamp range gives 0.9 at 163 and 9 at 307.
							float sensitivity = ((scroller.transform.localPosition.x - SCROLLBAR_LEFT) / INTERVAL) * 9.0f;
							optionData.GameSensitivity = sensitivity;
							break;
						case "UI_popup_scrollbar_Horizontal":
							// Same mapping scaled by INTERVALWIDTH, so 163 gives 1 and 307 gives
							// 10.
							float horizon = ((scroller.transform.localPosition.x - SCROLLBAR_LEFT) / INTERVAL) * INTERVALWIDTH;
							optionData.SimHorizon = horizon;
							break;
						case "UI_popup_scrollbar_Rotation":
							float rotation = ((scroller.transform.localPosition.x - SCROLLBAR_LEFT) / INTERVAL) *INTERVALWIDTH;
							optionData.SimRotation = rotation;
							break;
						}
					}
				}

			}
			else if( touch.phase == TouchPhase.Ended )
			{
				RaycastHit hit;
				Vector3 pos = Input.mousePosition;
				Ray ray = m_cCamera.ScreenPointToRay( pos );
				OptionData optionData = GameManager.instance.optionData;
				
				if( Physics.Raycast( ray, out hit ) )
				{
					// Each name test is a separate if, so a tap runs only the branch of the
					// collider hit; only quitting returns early.
					if( "UI_popup_quit" == hit.collider.gameObject.name )
					{
						Quit();		
						
						return;
					}
					if( "UI_popup_Language" == hit.collider.gameObject.name )
					{
						ChangeLanguage();		
						
					}
					if("UI_popup_Feed" == hit.collider.gameObject.name)
					{
						// The subject line appends the GUID returned by NetworkManager.
						string guid = NetworkManager.instance.GetGuid();
						EtceteraAndroid.showEmailComposer("feedback@support.example", "GUN ZOMIBE HALLOWEEN FEEDBACK(GOOGLE) - " + guid , "", true);
					}
					if("UI_popup_Certification" == hit.collider.gameObject.name)
					{
					}
					// tab12 and tab32 are the inactive-tab objects, visible and hittable only
					// while their page is not selected, so tapping one switches to that page.
					if( "UI_popup_tab12" == hit.collider.gameObject.name )
					{
						GameManager.instance.m_eSelectOption = GameManager.EOption.Option_General;
						ChangeShell();
					}
					if( "UI_popup_tab32" == hit.collider.gameObject.name )
					{
						GameManager.instance.m_eSelectOption = GameManager.EOption.Option_Game;
						ChangeShell();
					}
					// Each toggle branch writes its setting and then redraws its group from the
					// stored value.
					if( "UI_popup_SoundOn2" == hit.collider.gameObject.name )
					{
						GameManager.instance.SoundOnOFF = true;
						SetButton( m_arrSound, GameManager.instance.SoundOnOFF );
					}
					if( "UI_popup_SoundOff2" == hit.collider.gameObject.name )
					{
						GameManager.instance.SoundOnOFF = false;
						SetButton( m_arrSound, GameManager.instance.SoundOnOFF );
					}
					
					if( "UI_popup_GameVibrationOn2" == hit.collider.gameObject.name )
					{
						optionData.GameVibration = true;
						SetButton( m_arrGameVibration, optionData.GameVibration );
					}
					if( "UI_popup_GameVibrationOff2" == hit.collider.gameObject.name )
					{
						optionData.GameVibration = false;
						SetButton( m_arrGameVibration, optionData.GameVibration );
					}
					// GameHandler false stands for the left-hand layout and true for the right.
					if( "UI_popup_HandlerLeft2" == hit.collider.gameObject.name )
					{
						optionData.GameHandler = false;
						SetButton( m_arrGameHandle, optionData.GameHandler );
					}
					if( "UI_popup_HandlerRight2" == hit.collider.gameObject.name )
					{
						optionData.GameHandler = true;
						SetButton( m_arrGameHandle, optionData.GameHandler );
					}
					if( "UI_popup_ReloadOn2" == hit.collider.gameObject.name )
					{
						optionData.GameVibrationReload = true;
						SetButton( m_arrGameVibrationReload, optionData.GameVibrationReload );
					}
					if( "UI_popup_ReloadOff2" == hit.collider.gameObject.name )
					{
						optionData.GameVibrationReload = false;
						SetButton( m_arrGameVibrationReload, optionData.GameVibrationReload );
					}
				}
				
			}
		}
	}
}
