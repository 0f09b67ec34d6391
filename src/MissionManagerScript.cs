/*
 * Runs the mission-select screen. Stage icons are laid out in pages 480 units apart, and the
 * screen is dragged sideways by touch, then snapped to a page by Scroll and AutoScroll. Start
 * builds the icons, a random item advert and the weapon panel, places the strip on the page of the
 * last stage, then drains a queue of pop-ups. Each pop-up calls Resume when it closes, which shows
 * the next one. Once the queue is empty, SetPopUp enables this component and the bar, and only
 * then does Update read touches. A tap on a named collider opens menus, the store or a stage.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using System;
using System.Collections.Generic;

public class MissionManagerScript : MonoBehaviour
{
	/// <summary>
	/// Width of one page of ten stages. It is used both to lay out icons and as the snap distance.
	/// </summary>
	const float SCROLL_INTERVAL = 480;
	const float SMALLITEM_INTERVAL = 28;
	public GameObject m_objSmallItem;
	/// <summary>
	/// m_vLeft and m_vRight bound the scroll, with m_vRight 960 units (two pages) past m_vLeft;
	/// m_vBasePosition is where the current drag started.
	/// </summary>
	Vector3 m_vLeft, m_vRight, m_vMove, m_vBasePosition;
	bool m_bScroll;
	float m_fScrollSpeed, m_fDir, m_fTouchTime;
	Vector3 m_vTarget;
	float m_fTime;
	Vector3 VSmallITem = new Vector3(207.5f, 53.5f, 15.0f);
	float fDeltaX;
	Vector2 touchPosition;
	
	public AudioClip m_sndSelect;
	public GameObject m_objBar;
	public GameObject m_objBarScroll, m_objMissionCleared, m_objMissionPlay, m_objLock;
	public bool bTestComplete;
	TextMesh m_txtTotalHellWaveRank;
	
	/// <summary>
	/// FIFO queue of POPUP_CATEGORY values; SetPopUp takes from the front.
	/// </summary>
	ArrayList m_arrPopUp = new ArrayList();
	
	/// <summary>
	/// Static, so it can be set before this scene loads; Start reads it and clears it.
	/// </summary>
	public static bool m_bMissionCompletePopUp =false;
	SItem[] m_arrItemData;
	SItem m_CurrentSItem;
	bool m_bTouch;
	int m_iMissionNum;
	ArrayList m_arrObjective;
	
	void Awake()
	{
		// Resets the time scale to 1, since AutoScroll and the flick timer both use
		// Time.deltaTime, which would stay zero while the time scale is zero.
		Time.timeScale = 1;	
	}
	
	void Resume()
	{
		// Called by a closing pop-up; SetPopUp then either opens the next queued pop-up or, with
		// the queue empty, re-enables input.
		m_objBar.SendMessage("SetIndicate");
		enabled = true;
		SetPopUp();
	}
	
	void Pause()
	{
		// Stops Update, so touches are ignored while a pop-up is open.
		enabled = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		CreateStage();
		SetItmeAd();
		GunData data = GunManager.instance.GetGunData("");
		data.LoadKill();
		
		TextMesh txtWeaponName = GameObject.Find("Text_WeaponName").GetComponent<TextMesh>();
		txtWeaponName.text =	GunManager.instance.GunName;
		
		TextMesh txtWeaponLevel = GameObject.Find("Text_NumWeaponLv").GetComponent<TextMesh>();
		txtWeaponLevel.text = "Lv. " + data.Level.ToString() + "/" + data.iMaxLevel.ToString();
		
		GameObject obj = (GameObject)Instantiate(Resources.Load("Sim_Guns/"+GunManager.instance.GunName));
		obj.transform.parent = GameObject.Find("GunPosition").transform;
		obj.transform.localPosition = new Vector3();
		obj.SendMessage("SetMissionSelectTitle");
		
		GameObject objgauge = GameObject.Find("UI_mission_weaponguage").gameObject;
		Vector3 vscale = objgauge.transform.localScale;
		// The gauge width is scaled by the weapon's experience rate, so a rate of 0.5 halves its
		// width.
		vscale.x *= data.ExpRate;
		objgauge.transform.localScale = vscale;
		m_bScroll = false;
		// SetPosition must follow CreateStage, because it moves the strip by whole pages that
		// CreateStage laid out.
		SetPosition();
		m_bTouch = false;
		
		if(1 < GameManager.instance.Set)
		{
			GameObject objTutorial = GameObject.Find("Tutorial").gameObject;
			objTutorial.SetActive(false);
			GameManager.instance.SetView(objTutorial, false);
		}
		
		if(m_bMissionCompletePopUp)
		{
			AddPopUp(POPUP_CATEGORY.MESSAGE);	
			
			m_bMissionCompletePopUp =false;
			m_objBar.SendMessage("SetMedal");
		}
			
		TestPopUp();
		
		// Always called last, so input stays disabled until every queued pop-up has closed.
		SetPopUp();
		
		if("Result" == GameSetting.instance.S_PRESCENE)
		{
			// This runs after SetPosition, so it only changes which page is shown the next time
			// this scene starts.
			GameManager.instance.LastStage = GameManager.instance.Stage;	
		}
	}
	
	protected IEnumerator GetRank()
	{
		yield return null;
	}
	
	void TestPopUp()
	{
		if(GameManager.instance.Test() && bTestComplete)
		{
			AddPopUp(POPUP_CATEGORY.MESSAGE);	
		}	
	}
	
	void AddPopUp(POPUP_CATEGORY ePopUp)
	{
		// Adding the same category twice is ignored, so a pop-up is queued at most once through
		// this path.
		if(!m_arrPopUp.Contains(ePopUp))
			m_arrPopUp.Add(ePopUp);
	}
	
	void SetPopUp()
	{
		if(0 < m_arrPopUp.Count)
		{
			POPUP_CATEGORY ePopUp = (POPUP_CATEGORY)((int)m_arrPopUp[0]);
			m_arrPopUp.RemoveAt(0);
			
			
			// This object is passed as the pop-up's owner, and the pop-up calls Resume on it when
			// it closes.
			GameObject objPopUp = PopUpManager.instance.CreatePopUp(ePopUp, gameObject, "");
			
			if(ePopUp == POPUP_CATEGORY.MESSAGE)
			{
				objPopUp.GetComponent<PopUpScript>().SetMessage(PopUpScript.eMessagePopUp.MissionClearHellgate, "", "", "", "", "","");
			}
		}
		else
		{
			// Queue empty: input and the advert come back on.
			SetScript(true);
			
			m_objBar.SendMessage("SetScript", true);
			m_objBar.SendMessage("SetMedal");
			return;
		}
	}
	
	void SetPosition()
	{
		// The left bound is read before the strip is moved, so it always stays at page 0.
		m_vLeft = transform.position;
		m_vRight = m_vLeft;
		m_vRight.x += 960.0f;
		
		if(-1 >= GameManager.instance.GetStgageGrade(GameManager.instance.Set, GameManager.instance.Stage))
		{
			GameManager.instance.LastStage = 0;
		}
		
		// The page is (LastStage - 1) / 10, floored at 0; for example, LastStage 23 gives iLast
		// 22, page 2, and a shift of 960 units.
		int iLast = GameManager.instance.LastStage - 1;
		if(0 > iLast)
			iLast = 0;
		int iSetNum = iLast / 10;
		Vector3 vSetPosition = transform.position;
		vSetPosition.x += SCROLL_INTERVAL * iSetNum;
		transform.position = vSetPosition;
		
		// The bar and the page indicator are synced to the page just chosen.
		m_objBar.SendMessage("SetMove", false);
		m_iMissionNum = iSetNum;
		m_objBarScroll.SendMessage("SetNum", m_iMissionNum);
	}
	
	void CreateSmallIcon(ref int iCount , int iIConCount , SItem sItem)
	{
		GameObject objSmallItem = (GameObject)Instantiate(m_objSmallItem);
		
		Vector3 vPos = VSmallITem;
		
		// Icons run leftward, 28 units apart; for example, count 2 puts x at 207.5 - 56 = 151.5.
		// The count is passed by ref and incremented, so the caller's next icon moves over one
		// slot.
		vPos.x -= iCount * SMALLITEM_INTERVAL;
		
		objSmallItem.transform.parent = transform;
		objSmallItem.transform.localPosition = vPos;
		
		objSmallItem.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false ,sItem.iType);
		
		GameSetting.instance.SetIconCount(sItem, objSmallItem);
		
		iCount++;
	}
	
	void OnEnable()
    {
        GameCenterManager.scoresForPlayerIdLoaded += SetRank;
    }
	
	void OnDisable()
    {
        GameCenterManager.scoresForPlayerIdLoaded -= SetRank;
		// OnDisable also fires when SetScript(false) or Pause disables this component, so the
		// previous-scene name is set then too, and not only when the scene is left.
		GameSetting.instance.S_PRESCENE = "mission";
    }
	
	void SetRank( List<GameCenterScore> scores )
	{
		
	}
	
	void SetScript(bool bOn)
	{
		// Finds this component itself, so enabling or disabling it starts or stops Update.
		MissionManagerScript script = GetComponent("MissionManagerScript") as MissionManagerScript;
		script.enabled = bOn;
		if(bOn)
		{
			GameSetting.instance.Ad(35.0f, false);
		}
		else
		{
			GameSetting.instance.DestoryAd();	
		}
	}
	
	void CreateStage()
	{
		Vector3 vPos = new Vector3(59.0f, -162.0f, -50);
		// The loop index i maps to stage i+1: i / 10 gives the page, i % 5 the column 90 units
		// apart, and i % 10 at 5 or more drops to the second row. For example, i = 17 gives page
		// 1, column 2, second row, so x = 59 + 180 + 480 = 739 and y = -233.
		int iSetNum = GameManager.instance.Set - 1;
		int iNext =1;
		
		for ( int i = 0 ; i < GameSetting.MAX_GAMESTAGE ; i++)
		{
			int iSet = i / 10;
			int iHorizontal = i % 5;
			int iVertical = i % 10;
			
			Vector3 vSetPos = vPos;
			vSetPos.x += (float)iHorizontal * 90.0f + (float)iSet * SCROLL_INTERVAL;
			
			if(5 <= iVertical)
				vSetPos.y -= 71.0f;
			
			GRADE grade = (GRADE)GameManager.instance.GetStgageGrade(GameManager.instance.Set, i+1);
			
			GameObject objMissionIcon;
			if(grade == GRADE.GRADE_NON)
			{
				objMissionIcon = (GameObject)Instantiate(m_objMissionPlay, vSetPos, m_objMissionCleared.transform.rotation);
				// iNext is one past the latest graded stage met so far, so only the first ungraded
				// stage right after it shows its number. Any ungraded stage beyond that gets a
				// lock.
				if(iNext == i +1)
				{
					TextMesh trm = objMissionIcon.transform.FindChild("Text_NumArea").GetComponent<TextMesh>();
					trm.text = (i+1).ToString();
				}
				else if( iNext < i+1)
				{
					objMissionIcon.transform.FindChild("Text_NumArea").active = false;
					
					GameObject objLock = (GameObject)Instantiate(m_objLock);
					objLock.transform.parent = objMissionIcon.transform;
					objLock.transform.localPosition = new Vector3(0.0f, 10.0f, -1.0f);
				}
				
			}
			else 
			{
				// Graded stage: the next stage number becomes the playable one.
				iNext = i+2;
				objMissionIcon = (GameObject)Instantiate(m_objMissionCleared, vSetPos, m_objMissionCleared.transform.rotation);
				GameObject objGrade = objMissionIcon.transform.FindChild("UI_mission_grade").gameObject;
				objMissionIcon.transform.FindChild("GradeParticle").gameObject.GetComponent<ParticleEmitter>().enabled = (grade == GRADE.GRADE_S)?true:false;
				string strPath = "Textures/Grade/UI_result_grade" + GameManager.instance.GradeToString(grade);
				Texture2D tex = (Texture2D)Resources.Load(strPath);
				objGrade.renderer.material.mainTexture = tex;
				TextMesh trm = objMissionIcon.transform.FindChild("Text_NumArea").GetComponent<TextMesh>();
				trm.text = (i+1).ToString();
			}
			
			// Each icon's MissionScript stores its stage number here, and a tap reads it back
			// through GetStage.
			objMissionIcon.SendMessage("SetStage", i+1);
		}
	}
	
	void Scroll()
	{
		if(m_bScroll)
			return;
			
		m_bScroll = true;
		
		// Distance from the nearest page edge; a value of 2 or less counts as no real movement.
		float fPageOffset = (Mathf.Abs(transform.position.x - m_vLeft.x)) % SCROLL_INTERVAL;
		
		
		// By default the snap goes in the direction of the drag from its start. A release within
		// 0.8 s of touch-down that moved more than 2 units uses the sign of fDeltaX instead, as a
		// flick.
		m_fDir = (transform.position.x > m_vBasePosition.x)? 1.0f:-1.0f;
		if(m_fTime < m_fTouchTime + 0.8f && 2.0f < fPageOffset)
		{
			if(0.0f < fDeltaX )
			{
				m_fDir = 1;
			}
			else
			{
				m_fDir = -1;
			}
		}
		
		m_vTarget = m_vBasePosition;
		if(m_fDir == 1)
		{
			m_vTarget.x += SCROLL_INTERVAL;
		}
		else
		{
			m_vTarget.x -= SCROLL_INTERVAL;
		}
		
		// The target is clamped to the three pages. The direction is flipped so that AutoScroll
		// moves toward the clamped target rather than away from it.
		if(m_vLeft.x > m_vTarget.x)
		{
			m_vTarget.x = m_vLeft.x;
			m_fDir = 1;
		}
		if(m_vRight.x < m_vTarget.x)
		{
			m_vTarget.x = m_vRight.x;
			m_fDir = -1;
		}
		// Page index 0 to 2, sent to the page indicator before the motion starts.
		float fIndex = (m_vTarget.x - m_vLeft.x) / SCROLL_INTERVAL;
		m_objBarScroll.SendMessage("SetNum", (int)fIndex);
		
		// The speed is set so the snap takes about 0.15 s; for example, 360 units left gives 2400
		// units per second.
		m_fScrollSpeed = Mathf.Abs( m_vTarget.x - transform.position.x ) / 0.15f;
	}
	
	void AutoScroll()
	{
		if(m_bScroll)
		{
			Vector3 vPos = transform.position;
				
			vPos.x += m_fScrollSpeed * Time.deltaTime * m_fDir;
			
			// The end test is the position passing the target in the direction of travel, after
			// which it is pinned exactly on the target, so a large frame step can't overshoot.
			bool bLimit = ( m_fDir > 0.0f )? vPos.x > m_vTarget.x : vPos.x < m_vTarget.x;
			
			if( bLimit )
			{
				m_bScroll = false;
				vPos.x = m_vTarget.x;
			}
			
			transform.position = vPos;	
		}
		
	}
	
	void Quit()
	{
		StartCoroutine(GameSetting.instance.NextLevel(Camera.main.gameObject, "Select", null));
	}
	
	void SetItmeAd()
	{
		// Picks one random item for the advert: consumables always qualify, the gun never does,
		// and other items are swapped for their level-up entry. A purchased item stays in only
		// while it can still level up and isn't at its max level.
		m_arrItemData = GameManager.instance.ItemData;
		
		ArrayList arrVaildItemData = new ArrayList();
		for(int i =0; i<(int)ITEM.MAX_ITEM;++i)
		{
			if(i == (int)ITEM.ITEM_GUN)
				continue;
			
			SItem s = m_arrItemData[i];
			
			if(s.bConsume == false)
			{
				s = GameManager.instance.GetLevelUpItem(s);
				
				if(s.Purchased == true)
				{
					if(GameSetting.instance.IsLevelUpItem(s) == true && 
						GameSetting.instance.IsMaxLevel(s) == false)
						{
							arrVaildItemData.Add(s);
						}
				}
				else
				{
					arrVaildItemData.Add(s);
				}
			}
			else
			{
				arrVaildItemData.Add(s);
			}
		}
		
		
		// 배열 길이만큼 랜덤값 생성
		int iRandIndex = 	UnityEngine.Random.RandomRange(0, arrVaildItemData.Count);
		// The int overload of RandomRange excludes the upper bound, so the index stays within the
		// list.
		SItem itemData = ((SItem[])(arrVaildItemData.ToArray(typeof(SItem) ))) [iRandIndex];
		m_CurrentSItem = itemData;
		
		GameObject objItemAdPosition = transform.Find("ItemAdPosition").gameObject;
		GameObject objItemAD = objItemAdPosition.transform.FindChild("TextureAD").gameObject;
		objItemAD.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(true, itemData.iType);
		ExText textAD = objItemAdPosition.transform.FindChild("TextAD").GetComponent<ExText>();
		textAD.SetText(Language.Get("popup_buy"));
	}
	
	void PurchaseFunc(SItem sSelectItem)
	{
		if(!sSelectItem.bConsume)
		{
			// Non-consumables open the store with this item flagged, so the store can show it.
			GameSetting.instance.m_iMissionImteAD = m_CurrentSItem.iType;
			
			GameSetting.instance.m_bMissionItemAD = true;
			
			StartCoroutine(GameSetting.instance.NextLevel(Camera.main.gameObject, "store", null));
		}
		else
		{
			if(sSelectItem.iType == (int)ITEM.ITEM_BULLETTIME)
			{
				// Consumables queue the matching pop-up and show it right away through SetPopUp.
				m_arrPopUp.Add(POPUP_CATEGORY.BULLETTIME);
			}
			else if(sSelectItem.iType == (int)ITEM.ITEM_GP)
			{
				m_arrPopUp.Add(POPUP_CATEGORY.GP);
			}
			else if(sSelectItem.iType == (int)ITEM.ITEM_GRENADE)
			{
				m_arrPopUp.Add(POPUP_CATEGORY.GRENADE);
			}
			else if(sSelectItem.iType == (int)ITEM.ITEM_STAMINA)
			{
				m_arrPopUp.Add(POPUP_CATEGORY.STAMINA);
			}
				
			SetPopUp();
		}
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		// The running clock is compared with m_fTouchTime to detect a flick in Scroll.
		m_fTime += Time.deltaTime;
		//	Scroll 허용이 되어 있으면 여기서 끝낸다
		if(m_bScroll)
		{
			AutoScroll();
			return;
		}
		
		if(0 <iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos _touches = iPhoneToMouse.GetTouch(0);
			if( _touches.phase == TouchPhase.Began)
			{
				fDeltaX = 0.0f;
				touchPosition = _touches.position;
				m_vBasePosition = transform.position;
				m_bScroll = false;
				m_fTouchTime = m_fTime;
				m_bTouch = true;
			}
			
			if(_touches.phase == TouchPhase.Moved)
			{
				// A Moved with no Began seen first starts a drag here, so a touch that was already
				// down still scrolls.
				if(m_bTouch)
				{
					fDeltaX = touchPosition.x - _touches.position.x;
					m_vMove = m_vBasePosition + new Vector3(fDeltaX, 0.0f);
					transform.position = m_vMove;
				}
				else
				{
					fDeltaX = 0.0f;
					touchPosition = _touches.position;
					m_vBasePosition = transform.position;
					m_bScroll = false;
					m_fTouchTime = m_fTime;
					m_bTouch = true;
				}
			}
			
			if( _touches.phase == TouchPhase.Ended)
			{
				if(m_bTouch)
				{
					m_bTouch = false;
				}
				else
				{
					// Ends a touch whose start was never recorded, so no tap is handled.
					return;
				}
				
				RaycastHit _hit;
				Ray _ray = Camera.main.ScreenPointToRay(_touches.position);
				// A release that moved under 6 units counts as a tap and puts the strip back on its
				// page. A larger move ends the drag and starts a snap to a page.
				if( 6.0f > Mathf.Abs(fDeltaX ))
				{
					transform.position = m_vBasePosition;
					if(Physics.Raycast(_ray, out _hit))
					{
						audio.clip = m_sndSelect;
						audio.Play();
						if("UI_mission_quit" == _hit.collider.gameObject.name)
						{
							Quit();
						}
						else if("UI_bar_stat"  == _hit.collider.gameObject.name)
						{
							GameSetting.instance.SetIndicate("INDICATE_STAT",true);
							
							PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.MYINFO, gameObject, "");	
						}
						else if("UI_bar_set" == _hit.collider.gameObject.name)
						{
							PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.STAMINA, gameObject, "");
						}
						else if("UI_bar_store" == _hit.collider.gameObject.name)
						{
							GameSetting.instance.SetIndicate("INDICATE_STORE",true);
							StartCoroutine(GameSetting.instance.NextLevel(Camera.main.gameObject, "store", null));
						}
						else if("ItemAdPosition" == _hit.collider.gameObject.name)
						{
							PurchaseFunc(m_CurrentSItem);
						}
						else if("Tutorial" == _hit.collider.gameObject.name)
						{
							GameManager.instance.Stage = GameSetting.TUTORIAL_GAMESTAGE;
							StartCoroutine(GameSetting.instance.NextLevel(Camera.main.gameObject, "Game1", null));
						}
						else if("HellRank" == _hit.collider.gameObject.name)
						{
							LeaderBoardManager.instance.ShowLeaderBoard();
						}
						else if(_hit.collider.CompareTag("MissionSlot"))
						{
							MissionScript script = _hit.collider.gameObject.GetComponent<MissionScript>();
							int stage = script.GetStage();
							// Stage numbers start at 1, so stage-1 is the previous stage. The slot
							// opens only when that stage's grade isn't -1, or when the stage is 1
							// or 31.
							int grade = GameManager.instance.GetStgageGrade(GameManager.instance.Set, stage-1);
							
							if(grade !=-1 || stage == 1 || stage == 31)
							{
								// On the first play of set 1, the tutorial stage is loaded instead
								// of the tapped stage.
								if(GameManager.instance.MissionPlayCount == 1 && GameManager.instance.Set == 1)
								{
									GameManager.instance.Stage = GameSetting.TUTORIAL_GAMESTAGE;
								}
								else
								{
									script.Pressed();
								}
								
								StartCoroutine(GameSetting.instance.NextLevel(Camera.main.gameObject, "Game1", gameObject));
							}
						}
						
					}
				}
				else
				{
					Scroll();
				}
			}
		}
	}
}
