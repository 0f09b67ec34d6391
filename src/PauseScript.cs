/*
 * Runs the in-game pause menu. Start swaps in a fresh ad, finds the child panels and calls
 * OnStart, which sets Time.timeScale to 0 and fills either the survival panel or the mission
 * panel, then sets the sound button. Update keeps running while time is frozen. It polls Escape
 * and the first touch, raycasts through the menu's own camera and acts on the name of the object
 * that was hit. Quit removes the ad, sends "Resume" to the controller given through SetControl and
 * then destroys the menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PauseScript : MonoBehaviour {

	private const float TEXT_HEIGHT = -72f;
	/// <summary>
	/// Index of the "sound off" button in m_arrSound; ON_BUTTON is the "sound on" one. SetButton
	/// needs at least two entries.
	/// </summary>
	private const int OFF_BUTTON = 0;
	private const int ON_BUTTON = 1;
	
	private GameObject m_objControl;
	
	private Camera m_cCamera;
	
	private GameObject m_objMedal;
	
	private GameObject m_objMissionTitle;
	
	private GameObject m_objHellTitle;
	
	public GameObject m_objMedalGroup;
	
	private bool m_bNetWork = false;
	
	/// <summary>
	/// Score shown on the survival panel. OnStart reads it, so SetCount has to run before Start or
	/// before Resume for the value to appear.
	/// </summary>
	private int m_iCurCount = 0;
	
	public GameObject[] m_arrSound;

	GameCenterScore m_MyScore;
	
	ExText m_tHellKilled;

	/// <summary>
	/// Slots for the three TextGpDissemination children, filled in Start; SetHellGateTitle writes
	/// only the first two.
	/// </summary>
	private GameObject[] m_objGpDissemination = new GameObject[3];
	// Use this for initialization
	void Start () {
		GameSetting.instance.DestoryAd();
		GameSetting.instance.Ad(-70f,true);
		m_bNetWork = false;
		
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
		
		m_objMissionTitle = transform.FindChild("Contents").gameObject;
		
		m_objHellTitle = transform.FindChild("HellMode").gameObject;
		
		m_tHellKilled = m_objHellTitle.transform.FindChild("TextWorldKilled").GetComponent<ExText>();
		
		// This public field is overwritten here from the "Medal" child, so any value set in the
		// inspector is replaced.
		m_objMedalGroup = transform.FindChild("Medal").gameObject;

		for(int i = 0 ; i < m_objGpDissemination.Length ; ++i)
		{
			// Child names are numbered from 1: TextGpDissemination1, TextGpDissemination2 and
			// TextGpDissemination3.
			m_objGpDissemination[i] = m_objHellTitle.transform.FindChild("TextGpDissemination" + (i + 1).ToString()).gameObject;
		}

		// 첫 화면
		OnStart();
	}
	
	void OnEnable()
	{
		// Subscribing in OnEnable and unsubscribing in OnDisable keeps the static event from
		// calling a disabled or destroyed menu. Pause and Resume toggle enabled, so they also drop
		// and restore the subscription.
		GameCenterManager.scoresForPlayerIdLoaded += SetRank;
	}
	
	void OnDisable()
	{
		GameCenterManager.scoresForPlayerIdLoaded -= SetRank;
	}

	private void SetRank(List<GameCenterScore> scores)
	{
		foreach(GameCenterScore score in scores)
		{
			
		}
	}

	protected IEnumerator GetRank()
	{
		if(LeaderBoardManager.instance.IsUserLogIn() == true)
		{
		}

		yield return null;
	}

	// 게임 재개
	private void Resume()
	{
		// Setting enabled to true triggers OnEnable again. OnStart then sets the time scale back
		// to 0 and refreshes every text.
		enabled = true;
		GameSetting.instance.DestoryAd();
		OnStart();		
	}
	
	// 일시정지
	private void Pause()
	{
		// While the component is disabled, Update stops running, so touches and Escape are
		// ignored.
		enabled = false;
	}
	
	// Pause 컨트롤러 셋팅
	private void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	private void Quit()
	{
		GameSetting.instance.DestoryAd();
		// Assumes SetControl has already run; a null controller throws here before the menu is
		// destroyed.
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
	}
	
	private void SetCount(int iCount)
	{
		m_iCurCount = iCount;
	}
	
	private void OnStart()
	{
		// Update is still called every frame at a time scale of 0, so the menu keeps responding
		// while gameplay is frozen.
		Time.timeScale = 0f;
		
		TextMesh textStage = transform.FindChild("Text_NumStage").GetComponent<TextMesh>();
		
		// DayMission과 구분하기 문장
		if(GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
		{
			textStage.text = "SURVIVAL";
			
			SetHellGateTitle(m_iCurCount);
			
			// In survival mode only InitMedal runs, so every medal stays hidden.
			InitMedal();
		}
		else
		{
			// For example, Set 2 and Stage 5 show "ACT 2-5".
			textStage.text = "ACT " + GameManager.instance.Set + "-" + GameManager.instance.Stage;
			
			SetMissionTitle();
			
			// InitMedal has to run before SetMedal, because it hides every medal and SetMedal then
			// shows only the ones completed in the current set.
			InitMedal();
			
			SetMedal();
		}

		SetButton(m_arrSound ,GameManager.instance.SoundOnOFF);
	}
	
	private void SetHellGateTitle(int iCurrentScore)
	{
		// Turns off the mission panel and the "Complete" text, then turns on the survival panel.
		GameManager.instance.SetView(m_objMissionTitle, false);
		
		transform.FindChild("Text_Complete").renderer.enabled = false;
		
		GameManager.instance.SetView(m_objHellTitle, true);
		
		ExText textKilled = m_objHellTitle.transform.FindChild("TextKilled").GetComponent<ExText>();
		textKilled.SetText(iCurrentScore.ToString() + " " + Language.Get("ingame_score"));
		
		m_tHellKilled.SetText(GameManager.instance.HellGateBestScore + " " + Language.Get("ingame_score"));

		// The enum value is shifted to a level that starts at 1; for example, an underlying value
		// of 2 shows level 3.
		int iDissemination = (int)ZombieManagerScript.m_eGpDissemination + 1;

		m_objGpDissemination[0].GetComponent<ExText>().SetText( Language.Get("hellgate_gpdissemination_pause_1") + " " + iDissemination);

		// Each level counts as 5 percent, so level 3 reads "15%".
		iDissemination *= 5;

		m_objGpDissemination[1].GetComponent<ExText>().SetText( Language.Get("hellgate_gpdissemination_pause_2") + " " + iDissemination  + "%");
	}
	
	
	
	private void SetMissionTitle()
	{
		GameManager.instance.SetView(m_objHellTitle, false);
		
		//임무완료
		ObjectiveData objective = AchievementManager.instance.GetCurrentGroup(GameManager.instance.Set );
		// iSetNumber below adds the 1 back, so it equals the current Set again.
		int iSet = GameManager.instance.Set -1;
		if( objective != null)
		{
			transform.FindChild("Text_Complete").renderer.enabled = false;
			
			int iSetNumber = iSet+1;
			//메달
			int iGroup = objective.iGroup;
			// The prefab path comes from the set and group, for example "Common/Medal/Medal2_3".
			// If that resource is missing, Resources.Load returns null and Instantiate throws.
			m_objMedal = (GameObject)Instantiate( Resources.Load("Common/Medal/Medal" + iSetNumber.ToString() + "_" + iGroup.ToString()));
			
			// The medal is parented under the MedalPosition anchor, and its local position is
			// zeroed so it sits exactly on that anchor.
			m_objMedal.transform.parent = m_objMissionTitle.transform.FindChild("MedalPosition").transform;
			
			m_objMedal.transform.localScale = new Vector3(1,1);
			
			m_objMedal.transform.localPosition = new Vector3();
			
			m_objMedal.gameObject.layer = 9;
			
			//보상.
			ExText textMedalBenefit = m_objMissionTitle.transform.FindChild("Text_MedalBenefit").GetComponent<ExText>();
			
			string strBenefit = string.Empty;
			
			// Only the first positive reward is shown, checked in the order GP, experience,
			// stamina. If none is positive, the text is set to empty.
			if(0 < objective.iGp)
			{
				strBenefit = "GP +" + objective.iGp.ToString();
			}
			else if(0 < objective.iExp)
			{
				strBenefit = Language.Get("stat_exp") + " +" + objective.iExp.ToString();
			}
			else if(0 < objective.iStamina)
			{
				strBenefit = Language.Get("store_itemname11_1") + " +" + objective.iStamina.ToString();
			}

			textMedalBenefit.SetText(strBenefit);

			//설명
			ExText textMedalObjective = m_objMissionTitle.transform.FindChild("Text_MedalObjective").GetComponent<ExText>();
			textMedalObjective.SetText(Language.Get(objective.AddressStr));
		}
		else
		{
			// No current objective group means the set is finished, so the "Complete" text is
			// shown in place of the mission panel.
			GameManager.instance.SetView(m_objMissionTitle, false);
			transform.FindChild("Text_Complete").renderer.enabled = true;
		}
	}
	
	private void InitMedal()
	{
		// Builds every name from Medal1_1 up to MAX_SET_MAX_GROUP; names with no matching child
		// are skipped by the null check below.
		for(int i = 0 ; i < GameSetting.MAX_SET ; ++i)
		{
			for(int j = 0 ; j < AchievementManager.MAX_GROUP ; ++j)
			{
				int iSetNumber = i + 1;
				int iGroupNumber = j + 1;
				string strMedalName = "Medal" + iSetNumber.ToString() + "_" + iGroupNumber.ToString() ;
				Transform tObjMedal = m_objMedalGroup.transform.FindChild(strMedalName);
			
				if(tObjMedal)
				{
					tObjMedal.gameObject.renderer.enabled = false;
				}
			}
		}
	}
	
	private void SetMedal()
	{
		ArrayList arrObjectives = AchievementManager.instance.GetArrayObjective();
		
		foreach( ObjectiveData it in arrObjectives)
		{
			// Only objectives from the current set affect the medals; the others are left hidden
			// by InitMedal.
			if(it.iSet != GameManager.instance.Set)
			{
				continue;
			}
			
			string strMedalName = "Medal" + it.iSet.ToString() + "_" + it.iGroup.ToString();
		
			Transform tObjMedal = m_objMedalGroup.transform.FindChild(strMedalName);
			
			if(tObjMedal)
			{
				// A medal's visibility follows its Success flag.
				tObjMedal.gameObject.renderer.enabled = it.Success;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// 뒤로가기 버튼 눌렀을 때
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			// Returning here stops a touch in the same frame from being handled after Quit.
			return;
		}
		
		// Only the first touch counts, and only on the frame it begins, so holding a finger down
		// does not fire a button again.
		if( 0 < iPhoneToMouse.touchCount )
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			if( TouchPhase.Began == touch.phase )
			{
				RaycastHit hit;
				
				// Uses the menu's own camera rather than Camera.main, so rays hit the menu's
				// buttons.
				Ray ray = m_cCamera.ScreenPointToRay( touch.position );
				
				if( Physics.Raycast( ray, out hit ) )
				{	
					if ( "UI_pause_restart" == hit.collider.gameObject.name)
					{						
						StartCoroutine(GameSetting.instance.NextLevel(Camera.main.gameObject, "Game1", gameObject));	
					}
					
					if ( "UI_pause_mission" == hit.collider.gameObject.name)
					{
						if(GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
						{
							// In survival mode, the mission button resets GpDissemination to 0,
							// sets PopUpGunListScript.AutoOpen and jumps straight to "Title".
							// Other modes go to the "mission" scene.
							GameManager.instance.GpDissemination = 0;
							
							PopUpGunListScript.AutoOpen = true;
							
							GameSetting.instance.FastNextLevel(Camera.main.gameObject, "Title", null);
						}
						else
						{
							StartCoroutine(GameSetting.instance.NextLevel(Camera.main.gameObject, "mission", gameObject));
						}					
					}
					
					if ( "UI_pause_resume" == hit.collider.gameObject.name)
					{
						Quit();
					}
					
					if ( "UI_pause_option" == hit.collider.gameObject.name )
					{
						GameManager.instance.m_eSelectOption = GameManager.EOption.Option_Game;
						
						PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.OPTION, gameObject, string.Empty);
					}

					if ( "UI_pause_soundoff" == hit.collider.gameObject.name )
					{
						// The setting is flipped first, and the buttons are then redrawn from the
						// new value.
						GameManager.instance.SoundOnOFF = !GameManager.instance.SoundOnOFF;

						SetButton(m_arrSound, GameManager.instance.SoundOnOFF);
					}
				}
			}
		}
	}
	
	private void SetButton(GameObject[] arrButton, bool bOn)
	{
		// Exactly one of the two buttons is visible: the "on" button when the sound is on,
		// otherwise the "off" button.
		if(bOn == true)
		{
			arrButton[OFF_BUTTON].renderer.enabled = false;
			arrButton[ON_BUTTON].renderer.enabled = true;
		}
		else
		{
			arrButton[OFF_BUTTON].renderer.enabled = true;
			arrButton[ON_BUTTON].renderer.enabled = false;
		}
	}
	
}
