/*
 * Runs the act selection popup. SetObject clears the static AutoOpen flag, then styles each button
 * Act1 to Act{MAX_SET} from the stage grades in GameManager and the static SelectAct, which is
 * cleared once used. Update plays the select sound on any hit and quits on Cancel or Escape. On an
 * act tap it either shows a message popup when that act's grade is negative, or stores the act
 * number in GameManager.instance.Set and starts the transition to the Select scene. Pause and
 * Resume switch enabled, which gates Update.
 */
using UnityEngine;

public class PopUpActSelectScript : MonoBehaviour {
	public enum ACTSTATE
	{
		LOCK,
		UNLOCK,
		SELECT
	}
	
	GameObject m_objControl;
	Camera m_cCamera;
	GameObject m_objText;
	GameObject m_Window;
	
	public AudioClip m_sndSelect;
	
	/// <summary>
	/// Shared across instances: an act number set before this popup starts is drawn in the SELECT
	/// style once and then reset to 0.
	/// </summary>
	public static int SelectAct = 0;
	public static bool AutoOpen = false;
	// Use this for initialization
	void Start () 
	{
		SetObject();	
	}
	
	void SetObject()
	{
		AutoOpen = false;
		m_cCamera = transform.FindChild ("Camera").GetComponent<Camera>();
		
		for( int i = 0; i < GameSetting.MAX_SET; i++ )
		{
			int iAct = i + 1;
			string name = "Act" + iAct.ToString();
			GameObject objTemp = transform.FindChild ( name ).gameObject;
			
			if( iAct == SelectAct )
			{
				SetState( ACTSTATE.SELECT, objTemp );
				SelectAct = 0;
				continue;
			}
			
			// Index i is Act i+1. A negative grade gives UNLOCK, except for the first act, which,
			// like any act with a non-negative grade, gets LOCK; so Act1 never takes the UNLOCK
			// style.
			if( 0 > GameManager.instance.GetStgageGrade( i, GameSetting.MAX_GAMESTAGE ) )
			{
				if( i == 0 )
					SetState( ACTSTATE.LOCK, objTemp );
				else
					SetState( ACTSTATE.UNLOCK, objTemp );
			}
			else
			{
				SetState( ACTSTATE.LOCK, objTemp );
			}
		}
	}
	
	/// <summary>
	/// LOCK hides both the lock icon and the back light; UNLOCK greys the back sprite and hides the
	/// light but keeps the lock; SELECT hides only the lock.
	/// </summary>
	void SetState( ACTSTATE eState, GameObject oAct )
	{
		switch( eState )
		{
		case ACTSTATE.LOCK:
			GameManager.instance.SetView ( oAct.transform.Find ("lock").gameObject, false );
			GameManager.instance.SetView ( oAct.transform.FindChild ("back1_light").gameObject, false );
			break;
		case ACTSTATE.UNLOCK:
			SetObjectColor( oAct );
			GameManager.instance.SetView ( oAct.transform.FindChild ("back1_light").gameObject, false );
			break;
		case ACTSTATE.SELECT:
			GameManager.instance.SetView ( oAct.transform.Find ("lock").gameObject, false );
			break;
		}
		
	}
	
	/// <summary>
	/// Replaces the back sprite's color with dark grey at 60/255 per channel and full alpha.
	/// </summary>
	void SetObjectColor( GameObject oAct )
	{
		Sprite objSprite = oAct.transform.FindChild("back1").GetComponent<Sprite>();
		Color color = objSprite.color;
		color.r = 60 / 255.0f;
		color.g = 60 / 255.0f;
		color.b = 60 / 255.0f;
		color.a = 1.0f;
		objSprite.SetColor( color );
		objSprite.SetLeftPixel();
	}
	/// <summary>
	/// Matches the Resume message that popups in this program send to their control object when
	/// they quit; Pause does the reverse.
	/// </summary>
	void Resume() 
	{
		enabled = true;
	}
	
	void Pause() 
	{
		enabled = false;
	}
	
	/// <summary>
	/// Needs SetControl to have been called first, since the control object is resumed before this
	/// popup is destroyed.
	/// </summary>
	void Quit() 
	{
		m_objControl.SendMessage("Resume");

		Destroy ( this.gameObject );
	}
	
	/// <summary>
	/// The transition runs as a coroutine on this component, given the popup camera and the scene
	/// name "Select".
	/// </summary>
	void NextScene()
	{
		StartCoroutine( GameSetting.instance.NextLevel ( m_cCamera.gameObject, "Select", null ) );
	}
		
	// Update is called once per frame
	void Update () {
		if ( Input.GetKeyDown (KeyCode.Escape))
		{
			Quit ();
			return;
		}
		
		if( 0 < iPhoneToMouse.touchCount )
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch( 0 );
			
			if( touch.phase == TouchPhase.Ended )
			{
				RaycastHit hit;
				Vector3 pos = touch.position;
				Ray ray = m_cCamera.ScreenPointToRay( pos );
				
				if( Physics.Raycast( ray, out hit ) )
				{
					// Plays for any collider hit, before the name is checked, and needs an
					// AudioSource on this object.
					audio.clip = m_sndSelect;
					audio.Play ();
					
					if( "Cancel" == hit.collider.gameObject.name )
					{
						Quit();		
					}
					if( "Act1" == hit.collider.gameObject.name )
					{
						// Act1 has no grade check, so a tap on it always loads.
						GameManager.instance.Set = 1;
						NextScene();
					}
					if( "Act2" == hit.collider.gameObject.name )
					{
						// Act k looks up grade index k-1, the same index SetObject used for its
						// button. A negative grade opens a message naming the act before it and
						// returns without loading. Example: a tap on Act3 with grade -1 at index 2
						// shows the ACT 2 message.
						int ret = GameManager.instance.GetStgageGrade( 1, GameSetting.MAX_GAMESTAGE );
						if( 0 > ret )
						{
							GameObject objPopUp = PopUpManager.instance.CreatePopUp( POPUP_CATEGORY.MESSAGE, gameObject, string.Empty  );
							objPopUp.GetComponent<PopUpScript>().SetMessage( PopUpScript.eMessagePopUp.ACT, "ACT 1", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty );
							
							return;
						}
						GameManager.instance.Set = 2;
						NextScene();
					}
					if( "Act3" == hit.collider.gameObject.name )
					{
						int ret = GameManager.instance.GetStgageGrade( 2, GameSetting.MAX_GAMESTAGE );
						if( 0 > ret )
						{
							GameObject objPopUp = PopUpManager.instance.CreatePopUp( POPUP_CATEGORY.MESSAGE, gameObject, string.Empty  );
							objPopUp.GetComponent<PopUpScript>().SetMessage( PopUpScript.eMessagePopUp.ACT, "ACT 2", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty );
							
							return;
						}
						GameManager.instance.Set = 3;
						NextScene();
					}
					if( "Act4" == hit.collider.gameObject.name )
					{
						int ret = GameManager.instance.GetStgageGrade( 3, GameSetting.MAX_GAMESTAGE );
						if( 0 > ret )
						{
							GameObject objPopUp = PopUpManager.instance.CreatePopUp( POPUP_CATEGORY.MESSAGE, gameObject, string.Empty  );
							objPopUp.GetComponent<PopUpScript>().SetMessage( PopUpScript.eMessagePopUp.ACT, "ACT 3", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty );
							
							return;
						}
						GameManager.instance.Set = 4;
						NextScene();
					}
					if( "Act5" == hit.collider.gameObject.name )
					{
						int ret = GameManager.instance.GetStgageGrade( 4, GameSetting.MAX_GAMESTAGE );
						if( 0 > ret )
						{
							GameObject objPopUp = PopUpManager.instance.CreatePopUp( POPUP_CATEGORY.MESSAGE, gameObject, string.Empty  );
							objPopUp.GetComponent<PopUpScript>().SetMessage( PopUpScript.eMessagePopUp.ACT, "ACT 4", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty );
							
							return;
						}
						GameManager.instance.Set = 5;
						NextScene();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Stores the object that Quit resumes.
	/// </summary>
	void SetControl(GameObject objControl) {
		m_objControl = objControl;
	}
}
