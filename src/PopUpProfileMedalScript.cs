/*
 * Shows the medal board for one act in the profile. The caller passes the act number to OnStart,
 * which stores it and builds the view. Start only looks up the camera. SetObject hides the other
 * Act1 to Act5 groups, labels the chosen act and fills one medal slot for each objective of that
 * act, greying out any objective not yet achieved. Escape, or a touch on Cancel, sends Resume to
 * the control object and destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class PopUpProfileMedalScript : MonoBehaviour {

	GameObject	m_objControl;
	Camera        m_cCamera;
	public AudioClip    m_sndSelect; 

	/// <summary>
	/// Holds the act passed to OnStart, and selects the Act child, the objectives and the text
	/// keys.
	/// </summary>
	int m_iActNumber;

	void Start(){
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
	}

	void SetControl( GameObject objControl ){
		m_objControl = objControl;
	}

	void OnStart(int iActNum){
		m_iActNumber = iActNum;
		SetObject();
	}

	void SetObject(){
		ArrayList arrObjective = AchievementManager.instance.GetArrayObjective();

		// 보이지 않는 오브젝트를 비활성화
		for( int i=1 ; i<=5 ; i++ ){
			// Every act group except the chosen one is hidden, so an act number outside 1 to 5
			// hides all five.
			if( i != m_iActNumber ){
				GameObject objAct = transform.FindChild( "Act" + i.ToString() ).gameObject;
				GameManager.instance.SetView( objAct, false );
			}
		}

		// 문구 설정
		GameObject parent = transform.FindChild( "Act" + m_iActNumber.ToString() ).gameObject;
		ExText text = parent.transform.FindChild( "Text_Act" ).GetComponent<ExText>();
		text.SetText( Language.Get("ui_act") + " " + m_iActNumber.ToString() );

		foreach( ObjectiveData oData in arrObjective ){
			// Objectives of other acts are skipped, and each remaining one fills the slot named by
			// its group, so group 2 fills "Medal2".
			if( oData.iSet != m_iActNumber ){ continue; }

			GameObject objMedal = parent.transform.FindChild( "Medal" + oData.iGroup.ToString() ).gameObject;

			ExText hobjectiveText      = objMedal.transform.FindChild( "Text_Mission" ).GetComponent<ExText>();
			ExText hobjectiveSupplyText      = objMedal.transform.FindChild( "Text_Supply" ).GetComponent<ExText>();

			// The key joins act, group and id: act 1, group 2, id 3 gives "hobjective1_2_3", while
			// the supply text depends on the group alone.
			hobjectiveText.SetText( Language.Get( "hobjective" + m_iActNumber.ToString()  + "_" + oData.iGroup.ToString() + "_" + oData.iId.ToString() ) );
			hobjectiveSupplyText.SetText( Language.Get("hobjectivesupply" + oData.iGroup.ToString() ) );
			
			//달성 못한 목표는 어둡게 처리
			if( !oData.Success ){
				// Unmet objectives get a grey of 0.4 on their texts and their medal sprite, and
				// RefreshMesh is called on each text after its colour changes.
				hobjectiveText._defaultColor = new Color(0.4f, 0.4f, 0.4f, 1);
				hobjectiveSupplyText._defaultColor = new Color(0.4f, 0.4f, 0.4f, 1);
				hobjectiveText.RefreshMesh();
				hobjectiveSupplyText.RefreshMesh();

				GameObject objWindow = objMedal.transform.FindChild( "Window" ).gameObject;
				Sprite spMedal = objWindow.transform.FindChild( "Medal" ).gameObject.GetComponent<Sprite>();
				spMedal.SetColor( new Color(0.4f, 0.4f, 0.4f, 1) );
				spMedal.SetLeftPixel();
			}
		}
	}

	void Quit(){
		// Resume goes to the control object before this popup is destroyed.
		m_objControl.SendMessage("Resume");
		Destroy( gameObject );
	}
	
	void Update(){
		if( Input.GetKeyDown( KeyCode.Escape ) ){
			Quit();
			return;
		}

		if( 0 < iPhoneToMouse.touchCount ){
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);

			if( TouchPhase.Ended == touch.phase )
			{
				RaycastHit hit;
				Ray ray = m_cCamera.ScreenPointToRay( (Vector3)touch.position );
				if (Physics.Raycast( ray, out hit)) {
					// A touch only counts on Cancel, and the select sound plays only there, not on
					// Escape.
					if( "Cancel" == hit.collider.name ){
						AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
						Quit();
					}
				}
			}
		}
	}
}
