/*
 * Shows the weekly survival score ranking with a countdown, a scrollable list and a Facebook share
 * button. Start fills in the best score and remaining time, starts a coroutine that refreshes the
 * countdown every second, and either builds the list from data NetworkManager already holds or
 * requests it. When it is requested, the reply reaches SetRank through the event subscribed in
 * OnEnable. SetRank builds a top list and a main list from RANK prefab rows and scrolls to the
 * player's row. Update drags the main list with the finger and picks a row to snap to, and
 * AutoScroll moves the list there once the finger is up.
 */
using UnityEngine;
using System;
using System.Collections;

public class RankSurvivalScript : MonoBehaviour {
    GameObject m_objControl;

    Camera m_cCamera;

	TextMesh m_tDay;
	TextMesh m_tHour;
	
	public GameObject RANK;

	Color COLOR_TOP_NAME = new Color (1f, 1f, 1f); 
	Color COLOR_NAME = new Color(180f/255f, 180f/255f, 180f/255f);

	const float HEIGHT = 50f; 
	const int VIEW_CONTAINER = 4;

	/// <summary>
	/// Holds the row count minus VIEW_CONTAINER for the last list built, which is the main list
	/// because SetRank builds it second. With 20 rows this is 16.
	/// </summary>
	int m_iMaxCount;	
	GameObject m_oControlRank;
    GameObject m_oMyScore;

	Vector3 m_vTatget = new Vector3();

    bool bTest = false;

	int m_iMyRank;
	int m_iFeedRank;
	int m_iFeedScore;

	// Use this for initialization
	void Start () {
		m_cCamera = transform.FindChild ("Camera").GetComponent<Camera> ();
        TextMesh tUpper = transform.FindChild("Num_BestScore").GetComponent<TextMesh>();
		tUpper.text = GameManager.instance.HellGateBestScore.ToString ();
		
		GameObject oBarUpper = transform.FindChild ("Bar_Upper").gameObject;
		GameObject oSelectTime = oBarUpper.transform.FindChild ("Time").gameObject;
        m_oMyScore = transform.FindChild ("Bar_Myscore").gameObject;
        GameManager.instance.SetView (m_oMyScore, false);

		m_tDay = oSelectTime.transform.FindChild ("Num_Day").GetComponent<TextMesh> ();
		m_tHour = oSelectTime.transform.FindChild ("Num_Hour").GetComponent<TextMesh> ();
		
		m_oControlRank = transform.FindChild ("ControlRank").gameObject;
		
		SetTime ();
		StartCoroutine (ViewTime ());
        if (NetworkManager.instance.HasWeeklyData ()) {
            SetRank();
        }
        else {
            NetworkManager.instance.SelectWeeklyHellGateScoreRanking();
        }
	}

	IEnumerator ViewTime()
    {	
		while (true) {
			SetTime ();
			yield return new WaitForSeconds (1f);
		}
	}

    void SetTime()
    {	
		TimeSpan timeSpan = NetworkManager.instance.ViewTime;
		m_tDay.text = String.Format ("{0:00}", timeSpan.Days);
		m_tHour.text = String.Format ("{0:00}", timeSpan.Hours);
    }

    void OnEnable()
    {
        NetworkManager.SelectHellGateScoreRank += SetRank;

        //Facebook
        FacebookManager.facebookComposerCompletedEvent += CompleteFaceBookFeed;
        FacebookManager.dialogCompletedWithUrlEvent += RequestDialogSucceededFacebook;
    }

    void OnDisable()
    {
        NetworkManager.SelectHellGateScoreRank -= SetRank;

        //Facebook
        FacebookManager.facebookComposerCompletedEvent -= CompleteFaceBookFeed;
        FacebookManager.dialogCompletedWithUrlEvent -= RequestDialogSucceededFacebook;
    }

    void RequestSucceededFacebook(bool response)
    {
	    SuccccesFacebook ();
    }

    void RequestDialogSucceededFacebook(string respoense)
    {
	    SuccccesFacebook ();
    }

    void CompleteFaceBookFeed(bool response)
    {
        SuccccesFacebook();
    }

	/// <summary>
	/// All three Facebook completion handlers just add one to GameManager's FacebookFeedCount.
	/// </summary>
	void SuccccesFacebook()
	{
		GameManager.instance.FacebookFeedCount++;
	}

    // 上のobjControlには自分のオブジェクトを入れておく
    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }
	void SetRankObject(ArrayList arrRank, GameObject oControl, bool bTop)
	{
		float heigt = 0f;
        // With 3 rows this is -1. Update's upper clamp then overrides the clamp at zero, so the
        // target row becomes -2 and the target y becomes -100.
        m_iMaxCount = arrRank.Count - VIEW_CONTAINER;
		for(int i = 0; i < arrRank.Count; i++) {
			RANKHELLGATE rankRecode = (RANKHELLGATE)arrRank[i];

			GameObject oRank = (GameObject)Instantiate (RANK);

			oRank.transform.parent = oControl.transform;
			
			// Rows stack downward from the container's origin, HEIGHT apart: row 0 sits at y 0,
			// row 1 at -50 and row 2 at -100.
			oRank.transform.localPosition = new Vector3(0f, heigt);

			string strRank = rankRecode.m_iRank.ToString () + " " + GameSetting.instance.GetRankString (rankRecode.m_iRank);
			TextMesh tNumRank = oRank.transform.FindChild ("Num_rank").GetComponent<TextMesh>();
			tNumRank.text = strRank;

			TextMesh tNumScore = oRank.transform.FindChild ("Num_Score").GetComponent<TextMesh>();
			tNumScore.text = rankRecode.m_iMaxScore.ToString();

			GameObject medal1 = oRank.transform.FindChild ("Medal_1st").gameObject;
			GameObject medal2 = oRank.transform.FindChild ("Medal_2nd").gameObject;
			GameObject medal3 = oRank.transform.FindChild ("Medal_3rd").gameObject;

			GameManager.instance.SetView (medal1, false);
			GameManager.instance.SetView (medal2, false);
			GameManager.instance.SetView (medal3, false);

			TextMesh tText = oRank.transform.FindChild ("Text_name").GetComponent<TextMesh>();
			tText.text = rankRecode.m_strNick.ToString ();

			// The white name colour and medals apply only to the top list, and only ranks 1 to 3
			// get a medal; all medals start hidden.
			if(bTop) {
				tText.renderer.material.color = COLOR_TOP_NAME;
				if(rankRecode.m_iRank == 1) {
					GameManager.instance.SetView (medal1, true);
				}
				else if(rankRecode.m_iRank == 2) {
					GameManager.instance.SetView (medal2, true);
				}
				else if(rankRecode.m_iRank == 3) {
					GameManager.instance.SetView (medal3, true);
				}
			}
			else {
				tText.renderer.material.color = COLOR_NAME;
			}	
			heigt -= HEIGHT;
		
            // 나의 점수 위치
            if(rankRecode.m_iRankType == (int)Packet.eRankType.eRankType_ME)
            {
                m_iMyRank = i;
                m_iFeedRank = rankRecode.m_iRank;
                m_iFeedScore = rankRecode.m_iMaxScore;
                m_oMyScore.transform.parent = oRank.transform;
                m_oMyScore.transform.localPosition = new Vector3(-280f, 10f, -2f);
            }
        }
    }

    void SetRank()
    {
        ArrayList arrTop = NetworkManager.instance.ArrHellTopRank;
        GameObject oControlTop = transform.FindChild("ControlRankTop").gameObject;
        SetRankObject (arrTop, oControlTop, true);
 
        ArrayList arrRank = NetworkManager.instance.ArrHellRank;
        SetRankObject (arrRank, m_oControlRank, false);

        GameManager.instance.SetView (m_oMyScore, true);

        // Row i sits at -i*50 inside the container and the container moves to (i-4)*50, so the
        // player's row lands 200 units below the container's parent origin. For example, at index
        // 10 the container is at 300 and the row at -500.
        m_vTatget.y = (m_iMyRank - VIEW_CONTAINER) * HEIGHT;
        m_oControlRank.transform.localPosition = m_vTatget;
    }

    void Quit()
    {
        m_objControl.SendMessage("Resume");
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update () {
		// bTouch is true for a touch in any phase, so AutoScroll does nothing while a finger is
		// down.
		bool bTouch = false;
		if (0 < iPhoneToMouse.touchCount ) {
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			if(touch.phase == TouchPhase.Ended) {
				RaycastHit hit;
				// タッチした位置からRayを飛ばす  
				Ray ray = m_cCamera.ScreenPointToRay(touch.position);
				if (Physics.Raycast (ray, out hit)) {
					if("Quit" == hit.collider.gameObject.name) {
                        Quit();
					}

                    if(string.Equals("Btn_ShowOff", hit.collider.gameObject.name))
                    {
                        string strText = "My rank & Score on GUN ZOMBIE:HALLOWEEN";
                        string strBestScore = Language.Get("facebook_feed_rank01") +
                                   Language.Get("facebook_feed_rank02") +
                                   " " + m_iFeedScore.ToString() +
                                   Language.Get("facebook_feed_rank03") +
                                   " " + m_iFeedRank.ToString() +
                                   Language.Get("facebook_feed_rank04");
                        GameManager.instance.FacebookFeed (FEEDMESSAGE.FEED_HELLGATE, strText, strBestScore, string.Empty, "1");
                    }
				}
			}
			bTouch = true;
			
			Vector3 vPos = m_oControlRank.transform.localPosition;
			// The list follows this frame's vertical finger movement. The nearest row, clamped to
			// the range 0 to m_iMaxCount - 1, then becomes the snap target. For example, y 130
			// gives 2.6, which rounds to row 3, so the target y is 150.
			vPos += new Vector3 (0f, touch.deltaPosition.y);
			
			m_oControlRank.transform.localPosition = vPos;
			
			int iTargetRow = Mathf.RoundToInt(vPos.y / HEIGHT);
			if(0 > iTargetRow) {
				iTargetRow = 0;
			}
			if(m_iMaxCount - 1 < iTargetRow) {
				iTargetRow = m_iMaxCount - 1;
			}
			m_vTatget.y = iTargetRow * HEIGHT;
		}
		AutoScroll (bTouch);
    }

    void AutoScroll(bool bTouch)
    {
        if (!bTouch) {

            Vector3 v = m_oControlRank.transform.localPosition;

            // The list moves at most 30 units per frame, so a 150-unit gap closes in five frames.
            v = Vector3.MoveTowards (v, m_vTatget, 30f);

            m_oControlRank.transform.localPosition = v;
        }
    }
}
