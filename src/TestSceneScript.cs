/*
 * An on-screen IMGUI debug panel that edits game state directly through GameManager, GunManager,
 * AchievementManager and GameSetting. Start snapshots the kill and head-shot counters, and
 * OnDisable writes those snapshots back, so edits to the local copies only land when the component
 * is disabled or destroyed. OnGUI draws one page chosen by m_iSelectEditor: 0 is the main page, 1
 * stage grades, 2 achievements, 3 daily-quest tools and 4 trophies. Every page has a Quit button,
 * which resumes the control object and then destroys this panel.
 */
using UnityEngine;
using System.Collections;

public class TestSceneScript : MonoBehaviour {

	/// <summary>
	/// Gun data for GunManager.GunName; it is loaded in Start and saved again in OnDisable.
	/// </summary>
	GunData gGun; 	

	
	/// <summary>
	/// These are copies taken in Start. OnDisable pushes them back, overwriting any change other
	/// code made to the GameManager values in the meantime.
	/// </summary>
	int iTotalKill;
	int iHeadShot;
	int iHeadShotCombo;
	int iHellWaveKill;

	/// <summary>
	/// The label of the package-check button. It stays empty until isAvailableIntent stores a state
	/// string.
	/// </summary>
	string PackgeNameState = string.Empty;
	
	/// <summary>
	/// SetControl must run before Quit, because Quit sends Resume to this object without a null
	/// check.
	/// </summary>
	GameObject m_objControl;

	/// <summary>
	/// Page index read by OnGUI; values outside 0..4 draw nothing.
	/// </summary>
	int m_iSelectEditor;
	
	// Use this for initialization
	void Start () {
		this.gameObject.name = "TestSceneScript";
		m_iSelectEditor = 0;
		gGun = GunManager.instance.GetGunData(GunManager.instance.GunName);	
		// Kill data has to be loaded before TotalKill is shown or raised on the main page.
		gGun.LoadKill();
		
		iTotalKill = GameManager.instance.TotalKill; 
		iHeadShot = GameManager.instance.TotalHeadShot; 
		iHeadShotCombo = ZombieManagerScript.ResultGameData.iCountHeadShotCombo;
	}

	void isAvailableIntent(string strState)
	{
		PackgeNameState = strState;
		Debug.Log("Unity  isAvailableIntent : " + strState);
	}


	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	void Quit()
	{
		// Resume is sent before Destroy, and destroying the object triggers OnDisable, which runs
		// the write-back.
		m_objControl.SendMessage("Resume");
		Destroy( this.gameObject );
	}
	
	void OnDisable()
	{
		gGun.SaveTotalKill();
		GameManager.instance.TotalKill = iTotalKill; 
		GameManager.instance.TotalHeadShot = iHeadShot; 		
		ZombieManagerScript.ResultGameData.iCountHeadShotCombo =  iHeadShotCombo;
	}



	void SetFirst()
	{
		float xStarPos = 3.0f;
		float yStarPos = 5.0f;
		
		// Large buttons are used when either screen side is at least 960. For example, 1280x720
		// gives 200x80 buttons with a 30 gap, while 800x480 gives 100x40 with a 15 gap.
		float BtnW = Screen.width >= 960 || Screen.height >= 960 ? 200 : 100;
		float BtnH =  Screen.width >= 960 || Screen.height >= 960 ? 80 : 40;
		float BtnColGap = Screen.width >= 960 || Screen.height >= 960 ? 30.0f : 15;
		
		float BtnRowGap = BtnH + 6;
		
		// In every Rect here, yPos is passed as the horizontal coordinate and xPos as the vertical
		// one. Each xPos += BtnRowGap therefore moves the next button down one row, which is 86
		// pixels on large screens.
		float xPos = xStarPos;
		float yPos = yStarPos;
		
	
		
		//Quit
		if (GUI.Button(new Rect(yPos, xPos, BtnW , BtnH), "Quit"))
		{
			Quit ();
		}
		
	
		//GpUp
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "GpUp"))
		{
			GameManager.instance.Gp += 50000;
		}
		
		//BombUp
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "BombUp" + GameManager.instance.Grenade.ToString() ))
		{
			GameManager.instance.Grenade += 100;
		}
		
		//GunExpUp
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "GunExpUp"))
		{
			// Saving right away persists the gun's kills without waiting for OnDisable.
			gGun.TotalKill += 100;
			gGun.SaveTotalKill();
		}



		// The click fetches UnityPlayer.currentActivity over JNI and calls its isAvailableIntent.
		// The using block disposes only the class handle; the activity object is kept for the
		// call.
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), PackgeNameState))
		{
			AndroidJavaObject jo;
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			jo.Call("isAvailableIntent" );
			
		}

		// Grenade and BlitTime are zeroed in memory before PlayerPrefs is wiped and the app exits;
		// disabling first runs the OnDisable write-back before the wipe, not at the quit.
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "erase"))
		{
			GameManager.instance.Grenade = 0;
			GameManager.instance.BlitTime = 0;
			enabled = false;
			PlayerPrefs.DeleteAll();
			Application.Quit();
		}

		GUI.Box(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), gGun.strName + ":" + gGun.TotalKill.ToString() + "\nGp:" + GameManager.instance.Gp.ToString() );
		
		// Starts the next column: the row position resets, and the column moves right by BtnW +
		// BtnColGap, which is 230 on large screens.
		xPos = xStarPos;
		yPos += BtnW + BtnColGap;
		
		//EXPUp
		if (GUI.Button(new Rect(yPos, xPos , BtnW, BtnH), "EXPUp"))
		{
			GameManager.instance.UserExp += 10000;
		}
		
		//EXPDn
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "EXPDn"))
		{
			GameManager.instance.UserExp -= 10000;
		}
		
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "HeadShotUp"))
		{
			// This changes only the local snapshot, which reaches GameManager.TotalHeadShot in
			// OnDisable.
			iHeadShot += 100;
		}

		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "HeadShotDn"))
		{
			iHeadShot -= 100;
		}

		GUI.Box(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "EXP:" + GameManager.instance.UserExp.ToString() + "\nHeadShot:" + iHeadShot.ToString() );
		
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "Test2"))
		{
			// Page changes take effect on the next OnGUI pass.
			m_iSelectEditor = 1;
		}

		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "Auto"+GameSet.AUTOTEST))
		{
			// The label shows the current flag, and a click inverts it.
			GameSet.AUTOTEST = !GameSet.AUTOTEST;
		}
		
		
		xPos = xStarPos;
		yPos += BtnW + BtnColGap;

		
		//ComboUp
		if (GUI.Button(new Rect(yPos, xPos , BtnW, BtnH), "ComboUp"))
		{
			GameManager.instance.m_iContinueHeadShotCombo += 300;
		}
		
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "ComboDn"))
		{
			GameManager.instance.m_iContinueHeadShotCombo -= 300;
		}
		
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "BossTest"))
		{
			// Reports BOSS_HP100 once for each index 0 through 4.
			for(int i = 0; i < 5; i++)
			{
				AchievementManager.instance.ReportBoss(ACHIEVEMENT_BOSS.BOSS_HP100, i);
			}
		}
		

		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "Tutorial"))
		{
			GameManager.instance.CompleteTutorial = true;
		}
		



		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "TrophyData"))
		{
			m_iSelectEditor = 4;
		}


		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "AllGunUp"))
		{
			// Adds 1000 kills to every gun in AllPlayGunData and saves each gun straight away.
			System.Collections.ArrayList datas = GunManager.instance.AllPlayGunData;
			
			for(int i = 0; i < datas.Count; i++)
			{
				GunData data = (GunData)datas[i];
				data.TotalKill += 1000;
				data.SaveTotalKill();
			}
		}


		
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "cancelNotification"))
		{
			AndroidJavaObject jo;
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			jo.Call("cancelNotification" );
		}

			
		
		
		xPos = xStarPos;
		yPos += BtnW + BtnColGap;
		
		
		if (GUI.Button(new Rect(yPos, xPos, BtnW, BtnH), "ALLITEM"))
		{
			// Items 0–5 are marked purchased and equipped; item 9 is marked purchased only.
			GameManager.instance.ItemData[4].Purchased	= true;
 			GameManager.instance.ItemData[4].Equip = true;

			GameManager.instance.ItemData[5].Purchased	= true;
 			GameManager.instance.ItemData[5].Equip = true;


			GameManager.instance.ItemData[1].Purchased	= true;
 			GameManager.instance.ItemData[1].Equip = true;


			GameManager.instance.ItemData[0].Purchased	= true;
 			GameManager.instance.ItemData[0].Equip = true;


			GameManager.instance.ItemData[2].Purchased	= true;
 			GameManager.instance.ItemData[2].Equip = true;

			
			GameManager.instance.ItemData[3].Purchased	= true;
 			GameManager.instance.ItemData[3].Equip = true;

			GameManager.instance.ItemData[9].Purchased 	= true;
			
		}
		
		//FREEITEM
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "FREEITEM"))
		{
			// Clears Purchased on items 0–5 only; their Equip flags and item 9 stay as they are.
			GameManager.instance.ItemData[4].Purchased	= false;

			GameManager.instance.ItemData[5].Purchased	= false;

			GameManager.instance.ItemData[1].Purchased	= false;

			GameManager.instance.ItemData[0].Purchased	= false;

			GameManager.instance.ItemData[2].Purchased	= false;

			GameManager.instance.ItemData[3].Purchased	= false;
			
		}
		

		
		
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "BLITTIME * "+ GameManager.instance.BlitTime.ToString() ))
		{
			GameManager.instance.BlitTime += 100;
		}
		
		
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "Achievement"))
		{
			m_iSelectEditor = 2;
		}
		
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW, BtnH), "Etc"))
		{
			m_iSelectEditor = 3;
		}
	}
	

	
	void SetTwo()
	{
		float xStarPos = 3.0f;
		float yStarPos = 5.0f;
		
		float BtnW = Screen.width >= 960 || Screen.height >= 960 ? 200 : 100;
		float BtnH =  Screen.width >= 960 || Screen.height >= 960 ? 80 : 40;
		float BtnColGap = Screen.width >= 960 || Screen.height >= 960 ? 30.0f : 15;
		
		float BtnRowGap = BtnH + 6;
		
		float xPos = xStarPos;
		float yPos = yStarPos;
		
		
		//Quit
		if (GUI.Button(new Rect(yPos, xPos, BtnW , BtnH), "Quit"))
		{
			Quit ();
		}
		
		
		// SetTwo's top row grows to the right by adding BtnW to yPos, with no gap. AllGun sets
		// grade 0 on every set and stage, using 1-based set and stage numbers.
		if (GUI.Button(new Rect(yPos += BtnW, xPos, BtnW , BtnH), "AllGun"))
		{
			for( int i = 0 ; i < GameSetting.MAX_SET ; i++ )
			{
				for( int j = 0 ; j < GameSetting.MAX_GAMESTAGE ; j++ )
				{
					int weaponLv = i+ 1;
					int stageNum = j	+ 1;
					GameManager.instance.SetStageGrade(weaponLv, stageNum, 0);
				} 
			}
		}
		
		if (GUI.Button(new Rect(yPos += BtnW, xPos, BtnW , BtnH), "1Set"))
		{
			for( int i = 0 ; i < GameSetting.MAX_GAMESTAGE ; i++ )
			{
				int stageNum = i	+ 1;
				// Only set 1 gets grade 0 on each of its stages.
				GameManager.instance.SetStageGrade(1, stageNum, 0);
				
			} 

		}
		

		
		
		yPos = yStarPos;
		xPos += BtnRowGap;
		
		// The grade grid uses square buttons, 80 on large screens and 40 otherwise. Columns step
		// BtnW + 5 and rows step BtnH + 3, which is 85 and 83 on large screens.
		BtnW = Screen.width >= 960 || Screen.height >= 960 ? 80 : 40;
		BtnH =  Screen.width >= 960 || Screen.height >= 960 ? 80 : 40;
		
		 BtnRowGap = BtnH + 3;
		BtnColGap = BtnW + 5;
		
	
		for( int i = 0 ; i < GameSetting.MAX_SET ; i++ )
		{
			for( int j = 0 ; j < GameSetting.MAX_GAMESTAGE ; j++ )
			{
				int weaponLv = i+ 1;
				int stageNum = j	+ 1;
				// Row i is set i+1 and column j is stage j+1. The label shows the stored grade,
				// which is read again on click.
				if (GUI.Button(new Rect(yStarPos + BtnColGap * j , xPos + i * BtnRowGap, BtnW, BtnH), weaponLv.ToString() + "_"  + stageNum.ToString() + "\n" +  GameManager.instance.GetStgageGrade(weaponLv, stageNum) .ToString() ))
				{
					int grade = GameManager.instance.GetStgageGrade(weaponLv, stageNum) ;
					grade++;
					
					// Each click raises the grade by one step; a value past GRADE_S wraps to
					// GRADE_NON.
					if((int)GRADE.GRADE_S < grade)
					{
						grade = (int)GRADE.GRADE_NON; //초기화면 -1 로 해야할듯 ;;
					}
					
					GameManager.instance.SetStageGrade(weaponLv, stageNum, grade);		
				}
			}
		}



	}
	
	void SetAchievement()
	{
		float xStarPos = 3.0f;
		float yStarPos = 5.0f;
		
		float BtnW = Screen.width >= 960 || Screen.height >= 960 ? 200 : 100;
		float BtnH =  Screen.width >= 960 || Screen.height >= 960 ? 60 : 30;
		
		float BtnColGap = Screen.width >= 960 || Screen.height >= 960 ? 30.0f : 15;
		
		float BtnRowGap = BtnH + 6;
		
		float xPos = xStarPos;
		float yPos = yStarPos;
		
		BtnColGap = BtnW + 5;
		
		//Quit
		if (GUI.Button(new Rect(yPos, xPos, BtnW , BtnH), "Quit"))
		{
			Quit ();
		}
		
		//AllAchievement
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW , BtnH), "AllAchievement"))
		{
			// For every achievement type below MAX_ACHIEVEMENT, clears slot 0 of each entry that
			// is not already cleared.
			for( int i = 0 ; i < (int)ACHIEVEMENT_TYPE.MAX_ACHIEVEMENT ; i++ )
			{
				System.Collections.ArrayList AchieveData =  AchievementManager.instance.GetAchieveData((ACHIEVEMENT_TYPE)i);
				
				for( int j = 0 ; j < AchieveData.Count ; j++)
				{
					ACHIEVEMENTINFO info = (ACHIEVEMENTINFO)AchieveData[j];
				
					if( info.IsClear(0) == false )
					{
						info.Clear(0);
					}
				}
			}
		}
		
		//AllObjective
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW , BtnH), "AllObjective"))
		{
			System.Collections.ArrayList ObectData =  AchievementManager.instance.GetArrayObjective();
			
			foreach(ObjectiveData info in ObectData)
			{
				info.Success = true;	
			}
		}

		
		
		//SecondLine
		
		
		yPos += BtnColGap;
		xPos = xStarPos;

		// One column per boss achievement and one row per slot 0–4. Each label shows IsClear for
		// its slot, and a click clears a slot that is still uncleared.
		System.Collections.ArrayList BossAchieveData =  AchievementManager.instance.GetAchieveData(ACHIEVEMENT_TYPE.BOSS);
		
		for( int j = 0 ; j < BossAchieveData.Count ; j++)
		{
			ACHIEVEMENTINFO info = (ACHIEVEMENTINFO)BossAchieveData[j];
			
			for( int i = 0 ; i < 5 ; i++ )
			{		
				
				if (GUI.Button(new Rect(yPos + j * BtnColGap, xPos + i * BtnRowGap, BtnW , BtnH), "Boss" + j.ToString() + info.IsClear(i).ToString() ))
				{
								
					if( info.IsClear(i)== false )
					{
						info.Clear(i);
					}
				}
			}
		}	
		
		
		
	}
	
	
	
	void SetAnother()
	{
		float yStarPos = 180.0f;
		float xStarPos = 5.0f;
		
		float BtnW = Screen.width >= 960 || Screen.height >= 960 ? 160 : 80;
		float BtnH =  Screen.width >= 960 || Screen.height >= 960 ? 60 : 30;
		
		float BtnColGap = Screen.width >= 960 || Screen.height >= 960 ? 30.0f : 15;
		
		float BtnRowGap = BtnH + 6;
		
		float xPos = xStarPos;
		float yPos = yStarPos;
		
		BtnW = Screen.width >= 960 || Screen.height >= 960 ? 160 : 80;
		
		BtnRowGap = BtnH + 6;
		
		BtnColGap = BtnW + 5;
		
		// Starts at type 1, so type 0 is not listed. The buttons show slot-0 state and do nothing
		// when clicked.
		for( int i = 1 ; i < (int)ACHIEVEMENT_TYPE.MAX_ACHIEVEMENT ; i++ )
		{
			System.Collections.ArrayList AchieveData =  AchievementManager.instance.GetAchieveData((ACHIEVEMENT_TYPE)i);
			
			for( int j = 0 ; j < AchieveData.Count ; j++)
			{
				ACHIEVEMENTINFO info = (ACHIEVEMENTINFO)AchieveData[j];
				
				if (GUI.Button(new Rect(xStarPos + i * BtnColGap, yPos + j * BtnRowGap, BtnW , BtnH), i.ToString() + "_"  + j.ToString() + ":" + info.IsClear (0) ))
				{
				}
				
			}
		}	
		
		
		
	}
	
	
	void SetEtc()
	{
		float BtnW = Screen.width >= 960 || Screen.height >= 960 ? 200 : 100;
		float BtnH =  Screen.width >= 960 || Screen.height >= 960 ? 80 : 40;
		float BtnColGap = Screen.width >= 960 || Screen.height >= 960 ? 30.0f : 15;
		
		float BtnRowGap = BtnH + 6;
		
		float xPos = 3;
		float yPos = 5;
		
		BtnColGap = BtnW + 5;
		
		//Quit
		if (GUI.Button(new Rect(yPos, xPos, BtnW , BtnH), "Quit"))
		{
			Quit ();
		}
		
		
		//KillMinus
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW , BtnH), "TodayTotalKill-100"))
		{
			// There is no lower bound, so the count can go negative.
			GameManager.instance.TodayTotalKill -= 100;
		}
		
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW , BtnH), "Day + 1"))
		{
			GameManager.instance.DailyQuestDayVaule++;
		}
		
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW , BtnH), "Day - 1"))
		{
			// Day + 1 has no upper bound, but Day - 1 stops at 1.
			if(GameManager.instance.DailyQuestDayVaule > 1)
			{
				GameManager.instance.DailyQuestDayVaule--;
			}
		}
		
		
		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW , BtnH), "30일1000Kill"))
		{
			// Sets a fixed quest state: day 30, 1000 kills today and 100 for the earlier count.
			GameManager.instance.DailyQuestDayVaule = 30 ;
			GameManager.instance.TodayTotalKill = 1000;	
			GameManager.instance.BeforTodayTotalKill = 100;
		}


		if (GUI.Button(new Rect(yPos, xPos += BtnRowGap, BtnW , BtnH), "TwitterFeed"))
		{
			GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_GRADE, "ASDF");
		}

	}
	
	
	void SetTrophy()
	{
		
		float xStarPos = 3.0f;
		float yStarPos = 5.0f;
		
		float BtnW = Screen.width >= 960 || Screen.height >= 960 ? 200 : 100;
		float BtnH =  Screen.width >= 960 || Screen.height >= 960 ? 80 : 40;
		float BtnColGap = Screen.width >= 960 || Screen.height >= 960 ? 30.0f : 15;
		
		float BtnRowGap = BtnH + 6;
		
		float xPos = xStarPos;
		float yPos = yStarPos;
		
		BtnColGap = BtnW + 5;
		
		//Quit
		if (GUI.Button(new Rect(yPos, xPos, BtnW , BtnH), "Quit"))
		{
			Quit ();
		}

		// This offset has no effect on the trophy buttons, because the loop assigns yPos and xPos
		// directly inside each Rect.
		yPos += BtnColGap;
		xPos = xStarPos;
		
		
		// The element is changed in place and the array is then assigned back, so the TrophyData
		// setter runs on each click.
		int[] arrTrophy = GameSetting.instance.TrophyData;
		
		int nCol = 1;
		int idx  = 0;
		for(int i = 0; i < GameSetting.MAXTHROPY; i++)
		{
			// Every fifth trophy starts a new column. Because nCol starts at 1 and is raised at i
			// = 0, the first column sits at 2 × BtnColGap. For example, i = 7 gives nCol 3 and idx
			// 3, so on large screens the button is at (615, 258).
			if(i%5 ==0)
			{
				nCol++;
				idx = 0;
			}		
			++idx;
	

			if (GUI.Button(new Rect( yPos = (BtnColGap * nCol), xPos = (BtnRowGap * (idx )), BtnW , BtnH), "Trophy" + i.ToString()))
			{
				arrTrophy[i]++;
				GameSetting.instance.TrophyData = arrTrophy;				
			}
		
		}
		
	}
	

	/// <summary>
	/// IMGUI can call this several times a frame, so each page recomputes its layout on every call.
	/// GUI.Button returns true only for the event that completes a click.
	/// </summary>
	void OnGUI () {
		

		if( m_iSelectEditor == 0)
		{
			SetFirst();
		}		
		else if( m_iSelectEditor == 1)
		{
			SetTwo();
		}		
		else if( m_iSelectEditor == 2)
		{
			SetAchievement();
		}
		else if( m_iSelectEditor == 3)
		{
			SetEtc();
		}
		else if( m_iSelectEditor == 4)
		{
			SetTrophy();
		}		
	}
}
