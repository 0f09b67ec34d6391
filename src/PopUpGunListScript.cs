/*
 * Shows a scrollable list of the player's guns, lets a tap pick one, and starts the hell gate
 * stage with that pick. Start takes the gun list from GunManager, builds one row per gun over
 * several frames, highlights the saved selection and draws the berserk gauges and badge. Each
 * frame, Update resolves taps by raycast and drags the row container. AutoScroll then eases the
 * container toward m_vTatget, a row-multiple offset set by both the drag and the initial
 * selection, and UpdateScroll keeps the scroll bar in step. The selection index is written to
 * PlayerPrefs only when the hell gate is entered.
 */
using UnityEngine;
using System.Collections;

public class PopUpGunListScript : MonoBehaviour
{
    /// <summary>
    /// Vertical spacing between rows. It is negative, so row i sits at y = -70 * i inside the
    /// Gun_Position container, and showing row r at the top means raising the container by 70 * r.
    /// </summary>
    private const float MAX_HEIGHT = -70.0f;
	/// <summary>
	/// Number of rows visible at once. The scroll clamp stops with the last VIEW_CONTAINER rows in
	/// view, so the last rows are not scrolled off the top.
	/// </summary>
	private const int VIEW_CONTAINER = 3;
	
	//스크롤 라인
	private Vector3 m_vGunBase = new Vector3(-34.0f, 126.0f, -5.0f);
    /// <summary>
    /// Snap offset, with only y used, set to row * MAX_HEIGHT. For row 3 it is -210, so the
    /// container rests at y = 126 + 210 = 336.
    /// </summary>
    private Vector3 m_vTatget = new Vector3();
    /// <summary>
    /// Container y values that UpdateScroll maps to the top and bottom ends of the scroll bar
    /// track.
    /// </summary>
    private const float UP_LINE = 126.0f;
    private const float DN_LINE = 2120.0f;
    /// <summary>
    /// Local y range of the scroll bar handle, top end first.
    /// </summary>
    private const float SCROLLBAR_UP_LINE = 104.0f;
    private const float SCROLLBAR_DN_LINE = -104.0f;
     
   
    /// <summary>
    /// Holds the same ArrayList reference as GunManager's AllPlayGunData. Rows, tap matching and
    /// m_iSelect all index it by position.
    /// </summary>
    private ArrayList          m_arrGunList;
    /// <summary>
    /// Receives Resume when Quit runs; it must be set through SetControl before then.
    /// </summary>
    private GameObject         m_objControl;
    public AudioClip           m_sndSelect;

    /// <summary>
    /// Colours for a row's hell mode label: orange when the current HellGateMode reaches the gun's
    /// HellMode, grey otherwise.
    /// </summary>
    private Color COLOR_SUCCES = new Color(1f, 0.666666675f, 0f, 1f);
    private Color COLOR_FAIL = new Color(0.392156869f, 0.392156869f, 0.392156869f, 1f);

    /// <summary>
    /// Index into m_arrGunList of the highlighted gun; it starts from the saved SelectGun.
    /// </summary>
    private int  m_iSelect;
    private GameObject m_objGunPosition;
    private GameObject m_objClick;
    private GameObject m_objScrollBar;
    private GameObject m_objBadge;

    private Camera  m_cCamera;
    private GunData m_GunData;

    /// <summary>
    /// The popup's own local position, captured in Start and restored by SetScript(true).
    /// </summary>
    private Vector3 m_vPosition;
    /// <summary>
    /// Highest row a drag may snap to; set in SetGunList.
    /// </summary>
    private int m_iMaxCount;

    /// <summary>
    /// Berserk prices of tiers one, two and three, indexed by current level 0..4. They are read
    /// in this class to decide whether the badge shows.
    /// </summary>
    private int[] UPGRADE_ONE_MONEY = { 500, 1000, 2000, 4000, 8000 };
    private int[] UPGRADE_TWO_MONEY = { 1000, 2000, 4000, 8000, 16000 };
    private int[] UPGRADE_THREE_MONEY = { 2000, 4000, 8000, 16000, 32000 };

    public static bool AutoOpen = false;
    /// <summary>
    /// Order matters here. The child lookups must come before SetGunList and SetClickImage, which
    /// move children of m_objGunPosition and m_objClick. m_arrGunList must also be loaded before
    /// m_iSelect indexes it.
    /// </summary>
    void Start()
    {
        AutoOpen = false;
        m_bTouchMove = false;
        m_vPosition = transform.localPosition;
        m_objGunPosition = transform.FindChild("Gun_Position").gameObject;
        m_objClick = m_objGunPosition.transform.FindChild("UI_popup_Click").gameObject;
        m_objScrollBar = transform.FindChild("ScrollBar").gameObject;

        m_arrGunList = GunManager.instance.AllPlayGunData;
        m_iSelect = SelectGun;

        
	    // StartCoroutine runs the coroutine only up to its first yield, so just the first row
	    // exists when Start continues; the remaining rows appear one per frame.
	    StartCoroutine(SetGunList()); 
		
        SetClickImage();
        SetBerserk();
        SetBerSerkBadge();

        m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
        SelectGunPopup();
    }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a first run selects the first gun.
    /// Setting this only stores the value; m_iSelect is kept separately.
    /// </summary>
    public int SelectGun
    {
        get { return PlayerPrefs.GetInt("SelectGun"); }
        set { PlayerPrefs.SetInt("SelectGun" , value); }
    }
    /// <summary>
    /// Opens the penalty guide popup when the saved gun's HellMode is above the player's current
    /// HellGateMode. The same check runs when a purchased gun is tapped in Update.
    /// </summary>
    void SelectGunPopup()
    {
        m_GunData = (GunData)m_arrGunList[m_iSelect];
        if (GameManager.instance.HellGateMode < m_GunData.HellMode)
        {
            GameObject objPop = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.MESSAGE, gameObject);
            objPop.GetComponent<PopUpScript>().SetMessage(PopUpScript.eMessagePopUp.GunSelectPanaltyGuide, Language.Get("Survival_panalty01"), "Survival_panalty02", "", "", "", "");
        }
    }
    /// <summary>
    /// For each of the three tiers, hides Guage1 to Guage5 and then shows those whose number is at
    /// most that tier's level. Level 2 shows Guage1 and Guage2, and level 0 shows none. Hiding
    /// first makes a repeated call from SetScript(true) reflect the current levels rather than
    /// earlier ones.
    /// </summary>
    void SetBerserk()
    {
        GameObject objLevel = transform.FindChild("BerserkLevel").gameObject;
        GameObject objLevel1 = objLevel.transform.FindChild("Berserk1").gameObject;
        GameObject objLevel2 = objLevel.transform.FindChild("Berserk2").gameObject;
        GameObject objLevel3 = objLevel.transform.FindChild("Berserk3").gameObject;

        for (int i = 0; i < 5; i++)
        {
            int iRangeNum = i + 1;
            GameManager.instance.SetView(objLevel1.transform.FindChild("Guage" + iRangeNum).gameObject , false);
            GameManager.instance.SetView(objLevel2.transform.FindChild("Guage" + iRangeNum).gameObject , false);
            GameManager.instance.SetView(objLevel3.transform.FindChild("Guage" + iRangeNum).gameObject , false);

            if(GameManager.instance.Berserk_Lv1 >= iRangeNum)
                GameManager.instance.SetView(objLevel1.transform.FindChild("Guage" + iRangeNum).gameObject , true);
            if(GameManager.instance.Berserk_Lv2 >= iRangeNum)
                GameManager.instance.SetView(objLevel2.transform.FindChild("Guage" + iRangeNum).gameObject , true);
            if(GameManager.instance.Berserk_Lv3 >= iRangeNum)
                GameManager.instance.SetView(objLevel3.transform.FindChild("Guage" + iRangeNum).gameObject , true);
        }
    }
    /// <summary>
    /// Adds SetBerSerkBadgeCount over the three tiers, pairing each level with its price table by
    /// index. If any tier is affordable, the badge prefab is created once under
    /// UpgradeHellGate/BadgePosition and reused on later calls. It is then reset to the parent's
    /// origin at 0.75 scale and labelled 1. If no tier is affordable, the badge object is
    /// destroyed.
    /// </summary>
    void SetBerSerkBadge()
    {
        int[] iBerserkLevel = { GameManager.instance.Berserk_Lv1, 
                                GameManager.instance.Berserk_Lv2, 
                                GameManager.instance.Berserk_Lv3 };
        int[][] arrUpgradeMoney = { UPGRADE_ONE_MONEY, UPGRADE_TWO_MONEY, UPGRADE_THREE_MONEY };

        int iPlusBadgeNumber = 0;
        for (int i = 0; i < 3; ++i)
            iPlusBadgeNumber += SetBerSerkBadgeCount(iBerserkLevel[i], arrUpgradeMoney[i]);
        
        if (iPlusBadgeNumber != 0)
        {


            if (m_objBadge == null)
            {
                GameObject objUpGradeHellGate = transform.FindChild("UpgradeHellGate").gameObject;
                GameObject objBadgePosition = objUpGradeHellGate.transform.FindChild("BadgePosition").gameObject;
                m_objBadge = (GameObject)GameObject.Instantiate(Resources.Load("Common/Badge000"));
                m_objBadge.transform.parent = objBadgePosition.transform;
            }
            m_objBadge.transform.localPosition = new Vector3(0, 0, 0);
            m_objBadge.transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);
            TextMesh NumBadge = m_objBadge.transform.FindChild("Text_NumBadge").GetComponent<TextMesh>();
            NumBadge.text = "1";
        }
        else
            Destroy(m_objBadge);
    }
    /// <summary>
    /// Returns nonzero when the level is below 5 and GP covers the tier's price at that level.
    /// For example, tier one at level 2 with 2000 GP returns 5. Each tier is priced from its own
    /// table.
    /// </summary>
    int SetBerSerkBadgeCount(int iBerserkLevel, int[] arrUpgradeMoney)
    {
        // Makes the level non-negative so it can serve as a table index.
        iBerserkLevel = Mathf.Abs(iBerserkLevel);
        // The && short-circuits, so at level 5 or above the five-entry table is never read.
        if (5 > iBerserkLevel && GameManager.instance.Gp >= arrUpgradeMoney[iBerserkLevel])
            return 5;
        return 0;
    }
    /// <summary>
    /// Places the container at the saved row, then builds each gun's row one frame apart: the
    /// model, name and level text, the hell mode label and, for unbought guns, a lock. Every piece
    /// is a child of m_objGunPosition, so moving that one object scrolls them all.
    /// </summary>
    IEnumerator SetGunList()
    {
        // The highest snap row is m_iMaxCount. With 10 guns that is 10 - 3 = 7, which shows rows
        // 7 to 9.
        m_iMaxCount = m_arrGunList.Count - VIEW_CONTAINER;
 		// Uses the saved index so the list opens at the selected gun. For SelectGun 4 the target y
 		// is -280, and the container starts at y = 126 + 280 = 406.
 		m_vTatget.y = SelectGun * MAX_HEIGHT;
		m_objGunPosition.transform.localPosition = m_vGunBase - m_vTatget;
        int iGunCount = 0;
		while(iGunCount < m_arrGunList.Count)
		{
            GunData gData = (GunData)m_arrGunList[iGunCount];
            gData.LoadKill();

            // The model prefab is loaded by strName and the instance is renamed to it, because
            // Update matches a tapped object to a gun by comparing its name with strName.
            GameObject objTitleSmallGun = (GameObject)GameObject.Instantiate(Resources.Load("Sim_Guns/" + gData.strName));
            objTitleSmallGun.transform.parent = m_objGunPosition.transform;
            objTitleSmallGun.transform.localPosition = new Vector3(25, MAX_HEIGHT * iGunCount);
            objTitleSmallGun.transform.localScale = new Vector3(0.25f, 0.25f, 0.1f);
            objTitleSmallGun.name = gData.strName;

            // The raycast in Update needs this collider; without it the model cannot be tapped.
            objTitleSmallGun.AddComponent<BoxCollider>();
            objTitleSmallGun.GetComponent<BoxCollider>().size = new Vector3(500f, 150f, 1f);

            GameObject objGunList = (GameObject)GameObject.Instantiate(Resources.Load("Select/Gun_Checklist_Text"));
            objGunList.transform.parent = m_objGunPosition.transform;
            // Text sits 10 units below the model's row line and at z = -3.
            objGunList.transform.localPosition = new Vector3(-150, MAX_HEIGHT * iGunCount - 10, -3);

            objGunList.transform.FindChild("GunName").GetComponent<TextMesh>().text = gData.strName;
            objGunList.transform.FindChild("GunLv").GetComponent<TextMesh>().text = "Lv. " + gData.Level.ToString() + "/" + gData.iMaxLevel.ToString();

            GameObject objGunHellLv = objGunList.transform.FindChild("GunMode").gameObject;

			objGunHellLv.GetComponent<TextMesh>().text = GameSetting.instance.GetHellModeName(gData.HellMode);

			// Compares the player's current mode with the gun's required mode to pick the label
			// colour.
			if(GameManager.instance.HellGateMode >= gData.HellMode)
				objGunHellLv.renderer.material.color = COLOR_SUCCES;
			else
				objGunHellLv.renderer.material.color = COLOR_FAIL;

            // Guns with Purchase false get a lock overlay on the same row.
            if (!gData.Purchase)
            {
                GameObject objLock = (GameObject)GameObject.Instantiate(Resources.Load("Select/Lock"));
                objLock.transform.parent = m_objGunPosition.transform;
                objLock.transform.localPosition = new Vector3(40, MAX_HEIGHT * iGunCount, -3);
            }
            // Waits one frame per gun, so a list of 10 guns takes 10 frames to finish building.
            yield return null;

            iGunCount++;
        }
    }

    /// <summary>
    /// Moves the highlight to y = -70 * m_iSelect, sets GunManager's GunName to the selected gun,
    /// and refreshes the stat text for it.
    /// </summary>
    void SetClickImage()
    {
        m_GunData = (GunData)m_arrGunList[m_iSelect];
        GunManager.instance.GunName = m_GunData.strName;

        m_objClick.transform.localPosition = new Vector3(-24, MAX_HEIGHT * m_iSelect);
        SetText();
    }

    /// <summary>
    /// Takes the bool that the upgrade popup's Quit sends to its control object. False disables
    /// this script and moves the popup to y = 5000, keeping x and z. True restores the position
    /// saved in Start and redraws the gauges and badge, since levels and GP may have changed.
    /// </summary>
    private void SetScript(bool bOn)
    {
        // Looks up this same component on its own game object, so the flag set here is this
        // running script's.
        PopUpGunListScript Script = GetComponent("PopUpGunListScript") as PopUpGunListScript;
        Script.enabled = bOn;

        if (bOn)
        {
            transform.localPosition = m_vPosition;

            SetBerserk();
            SetBerSerkBadge();
        }
        else
        {
            Vector3 vPosition = m_vPosition;
            vPosition.y = 5000f;
            transform.localPosition = vPosition;
        }
    }
    /// <summary>
    /// Writes boosted stats into m_GunData: damage, magazine, duration and total bullets each grow
    /// by their per-level step times iMaxLevel, and Speed drops by the shooting speed step times
    /// iMaxLevel. For example, fDamage 10 with fUpgradeDamage 2 and iMaxLevel 5 shows 20.
    /// </summary>
    private void SetText()
    {
        m_GunData.LoadKill();
        int iMaxLevel = m_GunData.iMaxLevel;
        m_GunData.fDamage = m_GunData.fDamage + m_GunData.fUpgradeDamage * iMaxLevel;

        m_GunData.iBullet = m_GunData.iBullet + m_GunData.iUpgradeBullet * iMaxLevel;

        m_GunData.Speed = m_GunData.Speed - (iMaxLevel*m_GunData.fUpgradeShootingSpeed);

        m_GunData.fDuration = m_GunData.fDuration + iMaxLevel * m_GunData.fUpgradeDuration;

        m_GunData.iTotalBullet = m_GunData.iTotalBullet + iMaxLevel * m_GunData.iUpgradeTotalBullet;

        TextMesh damange = transform.FindChild("Text_NumDamage").GetComponent<TextMesh>();
        damange.text = m_GunData.fDamage.ToString();

        TextMesh speed = transform.FindChild("Text_NumRate").GetComponent<TextMesh>();
        // The rate label shows ShootingSpeed() rather than the Speed field.
        speed.text = m_GunData.ShootingSpeed().ToString();

        TextMesh bullet = transform.FindChild("Text_NumCartridge").GetComponent<TextMesh>();
        bullet.text = m_GunData.iBullet.ToString();

        TextMesh duration = transform.FindChild("Text_NumDuration").GetComponent<TextMesh>();
        duration.text = m_GunData.fDuration.ToString();

        TextMesh hellGate = transform.FindChild("Survival_Mode").GetComponent<TextMesh>();
        // Shows the player's current hell gate mode, not the gun's required mode.
        hellGate.text = GameSetting.instance.GetHellModeName(GameManager.instance.HellGateMode);
        
    }
    /// <summary>
    /// Stores the object that Quit notifies.
    /// </summary>
    private void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }
    /// <summary>
    /// Resume and Pause toggle enabled, which stops or restarts Update while another popup is on
    /// top.
    /// </summary>
    private void Resume()
    {
        enabled = true;
    }
    private void Pause()
    {
        enabled = false;
    }

    /// <summary>
    /// Sends Resume to the control object and then destroys this popup.
    /// </summary>
    private void Quit()
    {
        m_objControl.SendMessage("Resume");
        Object.Destroy(gameObject);
    }
    /// <summary>
    /// Only the first touch is read. Ended is a tap resolved by raycast, Moved and Stationary drag
    /// the list, and Began records the starting row. bTouch is true only on drag frames; AutoScroll
    /// skips its snap then, so the list follows the finger and snaps once it lifts.
    /// </summary>
    void Update()
	{
        bool bTouch = false;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // 팝업을 종료한다.
            Quit();
            // Returns so no scrolling runs on a popup that is being destroyed.
            return ;
        }
		// 터치 체크
		if(iPhoneToMouse.touchCount > 0)
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			
			if(touch.phase == TouchPhase.Ended)
			{
				RaycastHit hit;
				Ray           ray = m_cCamera.ScreenPointToRay(touch.position);
                
	            // Reset is done before the raycast; the value the drag left is kept for the check
	            // below, so a drag that ends over a gun row does not select it.
	            bool bTouchMove = m_bTouchMove;
	            m_bTouchMove = false;
                if (Physics.Raycast(ray, out hit))
				{
					// The select sound plays on every hit, whatever object was hit.
					audio.clip = m_sndSelect;
	                audio.Play();
					
					if("UI_popup_Info_quit" == hit.collider.gameObject.name)
                    {
                        Quit();
                    }

					else if("btnHellGateEnter" == hit.collider.gameObject.name)
					{
						//Tutorial 지식이 없으면 Indicate 추가
						if(GameSetting.instance.CanIndicate("INDICATE_HELLGATE"))
							GameSetting.instance.SetIndicate("INDICATE_HELLGATE", true);

						//스테이지를 32로 만든다.
						SelectGun = m_iSelect;
						GameManager.instance.Stage = GameSetting.HELLGATE_GAMESTAGE;
						StartCoroutine(GameSetting.instance.NextLevel(m_cCamera.gameObject, "Game1", gameObject));
					}
                    else if ("UpgradeHellGate" == hit.collider.gameObject.name)
                    {
                        // Passes this object to the new popup. Returning skips AutoScroll and
                        // UpdateScroll for this frame.
                        PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.HELLGATEUPGRADE, gameObject);
                        return ;
                    }
					else
					{
	                    if(bTouchMove)
	                        return ;
                            
						// Linear search for the gun whose strName equals the hit object's name;
						// the first match ends the method.
						for(int i = 0 ; i < m_arrGunList.Count ; i++)
						{
	                        GunData gData = (GunData)m_arrGunList[i];
                        
							if(gData.strName == hit.collider.gameObject.name)
							{
	                            // A purchased gun is selected even when its mode is too high; the
	                            // warning is only shown alongside.
	                            if (gData.Purchase)
	                            {
	                                // 체크하고있던 HellMode보다 높은 모드를 실행했다면,
	                                // 경고창을 띄어준다.
	                                if (GameManager.instance.HellGateMode < gData.HellMode)
	                                {
	                                    GameObject objPop = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.MESSAGE, gameObject);
	                                    objPop.GetComponent<PopUpScript>().SetMessage
	                                        (PopUpScript.eMessagePopUp.GunSelectPanaltyGuide,
	                                        Language.Get("Survival_panalty01"),
	                                        "Survival_panalty02", "", "", "", "");
	                                }
                                    // 총의 이름을 결정해준다.
                                    GunManager.instance.GunName = gData.strName;

	                                // Only the in-memory index changes here; SelectGun is written
	                                // when the hell gate is entered.
	                                m_iSelect = i;
                                    SetClickImage();
                                }
                                else if(!gData.UnlockStage())
								{
									string strMessage = string.Empty;
									// For an iStageUnlock of 10 or 20 the title is one tier higher
									// than in the fallback case. For example, iTier 1 with
									// iStageUnlock 10 shows ACT 2 with gun_unlock_objective01, but
									// any other unlock stage shows ACT 1 with popup_text09.
									string strTitle = "ACT " + (gData.iTier + 1).ToString();

									if(10 == gData.iStageUnlock)
									{
										strMessage = "gun_unlock_objective01";
									}
									else if(20 == gData.iStageUnlock)
									{
										strMessage = "gun_unlock_objective02";
									}
									else
									{
										strMessage = "popup_text09";
										strTitle = "ACT " + gData.iTier.ToString();
									}

									GameObject objPop = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.MESSAGE, gameObject); 
									objPop.GetComponent<PopUpScript>().SetMessage
										(PopUpScript.eMessagePopUp.GunBuy,
										strMessage,
										strTitle, "", "", "", "");
								}
								else
								{
									// Reached when UnlockStage() is true but the gun is not
									// purchased: shows the buy guide.
									GameObject objPop = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.MESSAGE, gameObject); 
									objPop.GetComponent<PopUpScript>().SetMessage
										(PopUpScript.eMessagePopUp.GunBuyGuide,
										Language.Get("nothave_gun01"),
										 "nothave_gun02", "", "", "", "");
								}
								return ;
							}
						}
					}
				}
			}

			else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                bTouch = true; 
				
				// A drag moves the list five times the finger's vertical delta; a 4 pixel move
				// raises it by 20.
				Vector3 vPosition = m_objGunPosition.transform.localPosition;

                // 오토 스크롤 중지
                vPosition += new Vector3(0, touch.deltaPosition.y * 5.0f);
				m_objGunPosition.transform.localPosition = vPosition;
				
				float fValue = m_vGunBase.y - vPosition.y;
				// Row closest to the current position. At y = 336, fValue is -210 and -210 / -70
				// gives row 3.
				int iCurrent = Mathf.RoundToInt(fValue / MAX_HEIGHT);
                if (m_iTouchStartRow != iCurrent)
                {
                    // Any row change since Began marks this touch as a drag, which later stops the
                    // release from selecting a gun.
                    m_bTouchMove = true;
                }
                
                if (0 > iCurrent)
                {
                    // Below-zero clamp: dragging above the first row snaps back to row 0.
                    iCurrent = 0;
                }
                // The clamp runs after the 0 check. If there are fewer than VIEW_CONTAINER guns, the
                // upper bound is negative, and that bound wins.
                if (m_iMaxCount < iCurrent)
                {
                    iCurrent = m_iMaxCount;
                }

                // Only the snap target is clamped. The container can be dragged past either end
                // and eases back to the clamped row after release.
                m_vTatget.y = iCurrent * MAX_HEIGHT;
            }
			
			else if(touch.phase == TouchPhase.Began)
            {
                // Clears the drag flag at the start of each touch.
                m_bTouchMove = false; 
                Vector3 vPosition = m_objGunPosition.transform.localPosition;
                float fValue = m_vGunBase.y - vPosition.y;
                // Same row formula as the drag branch, so a touch that never crosses a row keeps
                // m_bTouchMove false.
                m_iTouchStartRow = Mathf.RoundToInt(fValue / MAX_HEIGHT);
            }
		}
		
        // AutoScroll runs before UpdateScroll so the bar reflects this frame's final container
        // position.
        AutoScroll(bTouch);
        UpdateScroll();
	}

    /// <summary>
    /// Set when a drag crosses into another row; read when the touch ends.
    /// </summary>
    bool m_bTouchMove;
    /// <summary>
    /// Row at the top when the current touch began.
    /// </summary>
    int m_iTouchStartRow;
    /// <summary>
    /// When not dragging, moves the container at most 30 units per frame toward m_vGunBase -
    /// m_vTatget. The step is per frame, not time-scaled, so a 100 unit gap takes four frames: 30,
    /// 30, 30, then 10.
    /// </summary>
    void AutoScroll(bool bTouch)
    {
        if (!bTouch)
        {
            Vector3 vPosition = m_objGunPosition.transform.localPosition;
            vPosition = Vector3.MoveTowards(vPosition, m_vGunBase - m_vTatget, 30.0f);
            m_objGunPosition.transform.localPosition = vPosition;
        }
    }
    /// <summary>
    /// Maps the container's y linearly from the UP_LINE to DN_LINE range onto the bar's 104 to -104
    /// range. For example, y = 126 puts the bar at 104, and y = 1123 gives (1123 - 126) / 1994 =
    /// 0.5, which puts it at 0. No clamp is applied, so positions outside that range move the bar
    /// past its ends.
    /// </summary>
    void UpdateScroll()
    {
        // 스크롤 라인
        Vector3 vPosition = m_objGunPosition.transform.localPosition;
        float position_y = vPosition.y - UP_LINE;
        position_y /= (DN_LINE - UP_LINE);

        Vector3 vScrollBar = m_objScrollBar.transform.localPosition;
        vScrollBar.y = SCROLLBAR_UP_LINE - (position_y * (SCROLLBAR_UP_LINE - SCROLLBAR_DN_LINE));
        m_objScrollBar.transform.localPosition = vScrollBar;
    }
}
