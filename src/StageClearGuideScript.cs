/*
 * Shows the guide popup after an act is cleared, with an unlock tip chosen from GameManager's
 * current set, and on "Ok" leaves for the Title scene. For a set below GameSetting.MAX_SET, Stage
 * is set to 30 and PopUpActSelectScript.AutoOpen is turned on before the scene change. The final
 * set skips both.
 */
using UnityEngine;

public class StageClearGuideScript : MonoBehaviour {
    GameObject m_objControl;

    Camera m_cCamera;

    enum ACT
	{
		ACT_1 = 1,	
		ACT_2,
		ACT_3,
		ACT_4,
        ACT_5
	};
	
	// Use this for initialization
    void Start () {
		m_cCamera = transform.FindChild ("Camera").GetComponent<Camera> ();

		SetObject();
    }

	void SetObject()
	{
		// Set values 1 to 5 map to the five tips. Any other value leaves Text_Tip1 unchanged and
		// keeps the default next-act line.
		ACT act = (ACT)GameManager.instance.Set;
	
		ExText txtTip = transform.FindChild("Text_Tip1").GetComponent<ExText>();
		ExText txtNext = transform.FindChild("Text_Tip2").GetComponent<ExText>();

		txtNext.SetText(Language.Get("halloween_actunlock_next"));

		switch(act) 
			{
			case ACT.ACT_1:
				txtTip.SetText(Language.Get("halloween_actunlock_01"));
				break;
			case ACT.ACT_2:
				txtTip.SetText(Language.Get("halloween_actunlock_02"));
				break;
			case ACT.ACT_3:
				txtTip.SetText(Language.Get("halloween_actunlock_03"));
				break;
			case ACT.ACT_4:
				txtTip.SetText(Language.Get("halloween_actunlock_04"));
				break;	
			case ACT.ACT_5:
				txtTip.SetText(Language.Get("halloween_actunlock_05"));
				// For the fifth act, the second line is switched from the next-act text to the
				// survival unlock text.
				txtNext.SetText(Language.Get("halloween_actunlock_survival"));
				break;	
		}
    }

	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}


	void StarNextLevel(string strNextScene)
	{
        if (GameManager.instance.Set != GameSetting.MAX_SET)
        {
            PopUpActSelectScript.AutoOpen = true;
        }
        GameSetting.instance.DestoryAd();

        // NextLevel runs as a coroutine on this component, so it continues only while this object
        // stays alive and active.
        StartCoroutine (GameSetting.instance.NextLevel (Camera.main.gameObject, strNextScene, null));
    }

    // Update is called once per frame
    void Update () {
        if (0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch (0);
			if (touch.phase == TouchPhase.Ended) {
				RaycastHit hit;
				// タッチした位置からRayを飛ばす  
				Vector3 vPos = touch.position;
				Ray ray = m_cCamera.ScreenPointToRay (vPos);
				if (Physics.Raycast (ray, out hit)) {
					if ("Ok" == hit.collider.gameObject.name) {

						if(GameManager.instance.Set == GameSetting.MAX_SET)
						{
							StarNextLevel("Title");
							return;
						}

                        GameManager.instance.Stage = 30;

                        StarNextLevel ("Title");

                    }
                }
			}
		} 
	}
}
