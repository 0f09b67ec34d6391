/*
 * Shows the achievement list as a scrolling column. Start finds the camera and the
 * ControlAchievement container, and SetTitle instantiates one row per entry from
 * AchievementManager, stacking rows downward and coloring each by its clear state before writing
 * the cleared/total count. Update quits on Escape or on a released tap on UI_popup_quit, and
 * scrolls the container by the vertical drag, continuing with a decaying glide after the finger
 * lifts. Quit plays the select sound, resumes the object given to SetControl and destroys the
 * popup.
 */
using UnityEngine;
using System.Collections;

public class PopUpAchievementScript : MonoBehaviour {

	/// <summary>
	/// Row heights, negative because rows stack downward: ungrouped rows take 200, group 1 to 4
	/// rows take 120 and higher groups take 86.
	/// </summary>
	const float MAX_HEIGHT = -200.0f;
	const float MAX_HEIGHT_2 = -120.0f;
	const float MAX_HEIGHT_3 = -86.0f;
	Camera m_cCamera;
	GameObject m_objControl;
	public AudioClip m_sndSelect;
	GameObject m_oControlAchievement;
	public GameObject OBJACHIEVEMENTTYPE1;
	public GameObject OBJACHIEVEMENTTYPE2;
	public GameObject OBJACHIEVEMENTTYPE3;
	/// <summary>
	/// Last vertical drag delta, reused after release to drive the glide.
	/// </summary>
	Vector2 m_vTouch;
	Vector3 m_vTxtScale = new Vector3(38.0f, 39.0f, 1.0f);
	Color COLOR_SUCCES = new Color( 255/255.0f, 140/255.0f, 0/255.0f, 255/255.0f); 
	Color COLOR_FAIL = new Color( 80/255.0f, 80/255.0f, 80/255.0f, 255/255.0f);
	// Use this for initialization
	void Start () {
		m_cCamera = transform.FindChild ("Camera").GetComponent<Camera>();
		m_oControlAchievement = transform.FindChild("ControlAchievement").gameObject;
		SetTitle();
	}
	
	void SetControl(GameObject objControl) {
		m_objControl = objControl;
	}
	
	/// <summary>
	/// Rows are laid out in achievement-type order, then in data order. Example: an ungrouped row
	/// at y 0 moves the next to -200; if that next row is in group 2, the change from group 0 first
	/// lifts it by 40 to -160, and the row after it goes to -280.
	/// </summary>
	void SetTitle()
	{
		int nMax = 0, nSuccess = 0;
		Vector3 position = new Vector3();

		GameObject objBack;
		ExText oText, objMissionInfo, objMissionInfo1;
		Sprite objIcon;

		int nGroup = 0;

		for( int type = 0; type < (int)ACHIEVEMENT_TYPE.MAX_ACHIEVEMENT; type++ )
		{
			ArrayList arrDatas = AchievementManager.instance.GetAchieveData( (ACHIEVEMENT_TYPE)type );
			for( int i = 0; i < arrDatas.Count; i++ )
			{
				ACHIEVEMENTINFO achievment = (ACHIEVEMENTINFO)arrDatas[i];
				float fHeight;
				// Group 0 or below uses the full-size row with two condition texts and five act
				// markers; each marker whose act is not cleared is hidden.
				if( achievment.m_iGroup <= 0 )
				{
					objBack = (GameObject)Instantiate( OBJACHIEVEMENTTYPE1 );
					objMissionInfo = objBack.transform.FindChild("Text_MissionInfo1").GetComponent<ExText>();
					objMissionInfo.SetText( Language.Get( achievment.m_strCondition ) );
					
					objMissionInfo1 = objBack.transform.FindChild("Text_MissionInfo2").GetComponent<ExText>();
					objMissionInfo1.SetText( Language.Get( achievment.m_strCondition1 ) );

					for( int iAct = 0; iAct < 5; iAct++ )
					{
						if( !achievment.IsClear( iAct ) )
							GameManager.instance.SetView( objBack.transform.FindChild("Act_" + (iAct+1).ToString() ).gameObject, false );
					}

					fHeight = MAX_HEIGHT;
				}				
				else if( achievment.m_iGroup < 5 )
				{
					if ( nGroup == 0 )
					{
						position.y -= -40;

					}
					
					objBack = (GameObject)Instantiate( OBJACHIEVEMENTTYPE2 );
					objMissionInfo = objBack.transform.FindChild("Text_MissionInfo1").GetComponent<ExText>();
					objMissionInfo.SetText( Language.Get( achievment.m_strCondition ) );

										
					fHeight = MAX_HEIGHT_2;
				}
				else
				{
					// Moving from a group 4 row to a higher group lifts the new row by 17.
					if ( nGroup == 4 )
					{
						position.y -= -17;
					}

					objBack = (GameObject)Instantiate( OBJACHIEVEMENTTYPE3 );
					
					fHeight = MAX_HEIGHT_3;
				}
				nGroup = achievment.m_iGroup;

				objBack.transform.parent = m_oControlAchievement.transform;
				objBack.transform.localPosition = position;
				position.y += fHeight;
				
				oText = objBack.transform.FindChild("Text_MissionSubject").GetComponent<ExText>();
				objIcon = objBack.transform.FindChild("Icon_Achievement").GetComponent<Sprite>();
				
				
				bool bClear = achievment.IsClear( 0 );
				// A group 0 entry counts as cleared only when all five acts are; other entries use
				// act 0 alone.
				if( achievment.m_iGroup == 0 ) 
				{
					bClear = true;
					for ( int i1 = 0; i1 < 5; i1++ )
					{
						if( false == achievment.IsClear( i1 ) )
							bClear = false;
					}
				}
				if( bClear )
				{
					oText._defaultColor = COLOR_SUCCES;
					objIcon.SetColor (COLOR_SUCCES);
					
					nSuccess++;
				}
				else
				{			
					oText._defaultColor = COLOR_FAIL;
					objIcon.SetColor(COLOR_FAIL);
				}
				
		
					oText.SetText( Language.Get( achievment.m_strName ) );
				
				nMax++;
			}
		}
		
		// Shows cleared over total, for example 12 / 30.
		transform.FindChild ("Text_NumAchievements").GetComponent<ExText>().SetText( nSuccess.ToString() + " / " + nMax.ToString() );
	}
	
	void Quit() 
	{	
		// PlayClipAtPoint plays on its own temporary source, so the sound outlives the Destroy
		// below.
		AudioSource.PlayClipAtPoint( m_sndSelect, transform.position );
		m_objControl.SendMessage("Resume");

		Destroy ( this.gameObject );
	}
	
	// Update is called once per frame
	void Update () {
		if ( Input.GetKeyDown (KeyCode.Escape))
		{
			Quit ();
			return;
		}
		
		// While touching, the frame's drag delta is stored (zero while the finger rests); after
		// release it decays toward zero by 40 units per second, keeping its sign, which gives the
		// glide.
		if( 0 < iPhoneToMouse.touchCount )
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch( 0 );

			if( touch.phase == TouchPhase.Ended )
			{
				RaycastHit hit;
				Ray ray = m_cCamera.ScreenPointToRay( touch.position );
				if( Physics.Raycast( ray, out hit ) )
				{
					if( "UI_popup_quit" == hit.collider.gameObject.name )
					{
						Quit();		
					}
				}
			}
			
			// Ended frames leave the stored delta unchanged, so the glide starts from the last
			// Moved or Stationary frame.
			if( touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary )
				m_vTouch = touch.deltaPosition;
		}
		else
		{
			// Example: a released delta of 8 shrinks by 40 per second, so at 60 frames per second
			// it reaches 0 after about 12 frames.
			float fAbsY = Mathf.Abs(m_vTouch.y);
			fAbsY -= Time.deltaTime * 40.0f;
			if( fAbsY < 0.0f )
				fAbsY = 0.0f;
			
			
			if( 0.0f < m_vTouch.y )
				m_vTouch.y = fAbsY;
			else
				m_vTouch.y = -fAbsY;
		}	
		
		Vector3 vPosition = m_oControlAchievement.transform.localPosition;
		// Each unit of delta moves the list 3 units, and the position is then clamped to 70 to
		// 6500.
		vPosition.y += ( m_vTouch.y * 3 );

		if( 70.0f > vPosition.y )
			vPosition.y = 70.0f;

		else if ( 6500.0f  < vPosition.y )
		{
			vPosition.y = 6500.0f;
		}

		m_oControlAchievement.transform.localPosition = vPosition;
	}
}
