/*
 * Shows the guns that have just been unlocked and lets the player either move on with BTN_Select
 * or close. Start sets the heading, then SetGun reads the unlock list from GunManager, picks a
 * layout by its size and builds one UNLOCKGUN card per position, with the gun model, name and
 * price display. The tier of the last card built is kept for Update, which passes it on when
 * BTN_Select is tapped.
 */
using UnityEngine;
using System.Collections;

public class GunUnlockScript : MonoBehaviour {

	GameObject m_objControl;

	Camera m_cCamera;

	int m_iViewSet;

	public GameObject UNLOCKGUN;

	Vector3[] m_arrPos;


	/// <summary>
	/// Fixed card layouts in the local space of the Control child, used for 2, 3 and 5 unlocked
	/// guns; a single gun sits at the origin.
	/// </summary>
	Vector3[] Arr2Pos = new Vector3[2]{
		new Vector3(-160, 5, -2),
		new Vector3(160, 5, -2),
	};
	
	
	Vector3[] Arr3Pos= new Vector3[3]{
		new Vector3(-295, 5, -2),
		new Vector3(-0, 5, -2),
		new Vector3(295, 5, -2),
	};
	
	Vector3[] Arr5Pos= new Vector3[5]{
		new Vector3(-110, 55, -2),
		new Vector3(110, 55, -2),
		new Vector3(-220, -100, -2),
		new Vector3(0, -100, -2),
		new Vector3(220, -100, -2),
	};

	void Start()
	{
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
		
		SetTitle();
		SetGun();

		GameSetting.instance.DestoryAd();
	}

	void SetTitle()
	{
		bool bSurvival = false;
		// Set 5, stage 30 is the survival case and gets a second text line; in every other case
		// that line is hidden.
		if (GameManager.instance.Set == 5 &&
		    GameManager.instance.Stage == 30)
		{
		    bSurvival = true;
		}
		
		GameObject objRoot = transform.FindChild("Text_Subject").gameObject;
		ExText txtLine1 = objRoot.transform.FindChild("Text_Text1").GetComponent<ExText>();
		ExText txtLine2 = objRoot.transform.FindChild("Text_Text2").GetComponent<ExText>();
		
		if (bSurvival)
		{
			txtLine1.SetText(Language.Get("halloween_gununlock_02"));
			txtLine2.SetText(Language.Get("halloween_gununlock_survival"));
		}
		else
		{
			txtLine1.SetText(Language.Get("halloween_gununlock_01"));
			GameManager.instance.SetView(txtLine2.gameObject, false);
		}
	}

	void SetGun()
	{
		// Any exception inside is caught and discarded, so the pop-up stays open with the cards
		// built so far.
		try
		{
			GameObject objControl = transform.FindChild("Control").gameObject;
			ArrayList alGunUnlockData = GunManager.instance.GetGunUnlockData();
			GunManager.instance.InitGunViewLock();

			float fScale = 1;
			// Counts other than 1, 2, 3 and 5 select no layout and leave m_arrPos as it was. The
			// loop length comes from the layout, not from the list.
			if (1 == alGunUnlockData.Count)
			{
				m_arrPos= new Vector3[1]{
					Vector3.zero
				};
			}
			else if (2 == alGunUnlockData.Count)
			{
				m_arrPos = Arr2Pos;
			}
			else if (3 == alGunUnlockData.Count)
			{
				m_arrPos = Arr3Pos;
			}
			else if (5 == alGunUnlockData.Count)
			{
				m_arrPos = Arr5Pos;
				fScale = 0.7f;
			}

			for (int i=0; i<m_arrPos.Length; i++)
			{
				GunData sData = (GunData)alGunUnlockData[i];
				sData.UnlockStageView = 1;

				GameObject objGun = (GameObject)Instantiate(Resources.Load("Sim_Guns/"+sData.strName));
				GameObject objRoot = (GameObject)Instantiate(UNLOCKGUN);

				// 건이미지
				objGun.transform.parent = objRoot.transform.FindChild("Gun");
				objGun.transform.localPosition = Vector3.zero;
				objGun.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

				// This is overwritten for each card, so the last gun decides: with three guns
				// whose last has iTier 2, m_iViewSet becomes 3.
				m_iViewSet = sData.iTier+1;

				objRoot.transform.parent = objControl.transform;
				objRoot.transform.localPosition = m_arrPos[i];
				objRoot.transform.localScale = new Vector3(fScale,fScale,fScale);
				
				// Gun Name 셋팅
				objRoot.transform.FindChild("Text_GunName").GetComponent<TextMesh>().text = sData.strName;
				
				// 잠김 정보
				GameObject objMoney = objRoot.transform.FindChild("Dollar").gameObject;
				GameObject objGpMoney = objRoot.transform.FindChild("Gp").gameObject;

				// A positive iItemNumber hides the Gp block and keeps the dollar price. Otherwise
				// the dollar block is hidden and the Gp block shows "Lv. difficulty/max", for
				// example "Lv. 3/10".
				if (0 < sData.iItemNumber) 	// 펑점으로 풀기		
				{
					GameManager.instance.SetView(objGpMoney, false );
				}
				else // 팔러구입
				{
					GameManager.instance.SetView(objMoney, false );

					// iDifficulty
					objGpMoney.transform.FindChild("Text_GunLv").GetComponent<TextMesh>().text = "Lv. " + sData.iDifficulty.ToString() + "/" + sData.iMaxLevel.ToString();
				}

			}
		}
		catch
		{
		}
	}

	
	
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	void Quit()
	{
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
	}

	
	void Update()
	{
		// There is no Escape handling here; only an ending first touch on a button acts.
		if(iPhoneToMouse.touchCount > 0)
		{
			iPhoneToMouse.pos objTouches = iPhoneToMouse.GetTouch(0);
			if(objTouches.phase == TouchPhase.Ended)
			{
				Ray objRay;
				RaycastHit objRayHit;
				objRay = m_cCamera.ScreenPointToRay(objTouches.position);
				if (Physics.Raycast(objRay, out objRayHit))
				{
					if("BTN_Cancel" == objRayHit.collider.gameObject.name)
					{
						Quit();
					}
					else if("BTN_Select" == objRayHit.collider.gameObject.name)
					{
						GameManager.instance.StartSelect = true;
						// StartSelect and m_iObjective, holding the stored tier value, are set
						// before NextLevel runs with "Select".
						GameManager.instance.m_iObjective = m_iViewSet;

						StartCoroutine(
							GameSetting.instance.NextLevel(m_cCamera.gameObject, "Select", null));					
					}
				}
			}
		}
	}
}
