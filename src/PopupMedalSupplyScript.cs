/*
 * Shows a supply-reward popup that grants items and lets the player share the reward.
 * SetMedalSupply must run before Start: it stores the ObjectiveData and adds its amounts to
 * GameManager, and Start then reads that data in SetTitleLevel to pick the item picture, title and
 * benefit text. Start also plays the popup's animation and sound, wires the Facebook and Twitter
 * buttons through the base class fields, and shows an ad. Update closes the popup on Escape or
 * "Ok" and posts feeds from the share buttons. Quit removes the ad, resumes the control object and
 * destroys the popup.
 */
using UnityEngine;

public class PopupMedalSupplyScript : CommonSocialFeedScript {
    /// <summary>
    /// These values match ObjectiveData.iGroup, which SetTitleLevel casts to this enum to choose a
    /// case.
    /// </summary>
    enum eMedalType
    {
        BULLETTIME = 1,    // 5. 불릿타임
        GREDNADE = 2,      // 6. 수류탄
        STAMINA_1 = 3,     // 7.1회 복구
        STAMINA_2 = 4      // 8. 2회복구
    };

    GameObject m_objControl;

    Camera m_cCamera;

    public AudioClip m_sndSupplyUp;

    public AudioClip m_sndSelect;

    ObjectiveData m_oData;

    GameObject m_objBtnOk;

    string m_strMent;

    string m_strBenefit;

    /// <summary>
    /// Set as soon as Quit begins, so a second Escape or Ok before the deferred Destroy does not
    /// play the sound, remove the ad or send Resume a second time.
    /// </summary>
    bool m_bEnd;

    // Use this for initialization
    void Start () {
        m_cCamera = transform.FindChild ("Camera").GetComponent<Camera> ();

        m_objBtnOk = transform.FindChild ("Ok").gameObject;

        // m_objFaceBook and m_objTwitter are fields of CommonSocialFeedScript. Each button is the
        // child of a holder object that has the same name.
        m_objFaceBook = transform.FindChild ("Facebook").transform.FindChild ("Facebook").gameObject;
        m_objTwitter = transform.FindChild ("Twitter").transform.FindChild ("Twitter").gameObject;
        
        animation.Play ();
        
        audio.clip = m_sndSupplyUp;
        audio.Play ();
        
        m_bEnd = false;

        SetTitleLevel ();

        GameManager.instance.SetFaceBook (m_objFaceBook);
        GameManager.instance.SetTwitter (m_objTwitter, false);
        GameSetting.instance.Ad (0f, true);
    }
    
    void SetMedalSupply(ObjectiveData oData)
    {
        m_oData = oData;
        
        // The amounts are added to the existing totals, so each call grants the reward again, and
        // two calls give it twice.
        GameManager.instance.BlitTime += oData.iBlitTime;
        
        GameManager.instance.Grenade += oData.iGrenade;
        
        GameManager.instance.PurchaseStamina (oData.iStamina);
    }

    // 上のobjControlには自分のオブジェクトを入れておく
    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    void SetTitleLevel()
    {
        ExText tTitle = transform.FindChild ("Text_Subtitle").GetComponent<ExText>();
        ExText tBenefit = transform.FindChild ("Text_Benefit").GetComponent<ExText>();

        // Each case hides UI_Item1 and UI_Item2, shows UI_Item3 and loads its texture from
        // Resources. A group outside 1 to 4 matches no case and leaves m_strMent and m_strBenefit
        // unassigned before they are passed to SetText.
        eMedalType eType = (eMedalType)m_oData.iGroup;
        switch(eType)
        {
            case eMedalType.BULLETTIME:
            {
                transform.FindChild ("UI_Item1").renderer.enabled = false;
                transform.FindChild ("UI_Item2").renderer.enabled = false;
                Renderer renderer = transform.FindChild ("UI_Item3").renderer;
                renderer.enabled = true;
                string strTexturePath = "Textures/Supply/UI_supplies_02";
                Texture2D itemTexture = (Texture2D)Resources.Load (strTexturePath);
                renderer.material.mainTexture = itemTexture;

                m_strMent = Language.Get ("hobjective1_1_0");
                m_strBenefit = Language.Get ("ingame_bullettime") + " x1";
            }
            break;

            case eMedalType.GREDNADE:
            {
                transform.FindChild ("UI_Item1").renderer.enabled = false;
                transform.FindChild ("UI_Item2").renderer.enabled = false;
                Renderer renderer = transform.FindChild ("UI_Item3").renderer;
                renderer.enabled = true;
                string strTexturePath = "Textures/Supply/UI_supplies_01";
                Texture2D itemTexture = (Texture2D)Resources.Load (strTexturePath);
                renderer.material.mainTexture = itemTexture; 

                m_strMent = Language.Get ("hobjective1_2_0");
                m_strBenefit = Language.Get ("ingame_grenade") + " x1";
            }
            break;

            case eMedalType.STAMINA_1:
            {
                transform.FindChild ("UI_Item1").renderer.enabled = false;
                transform.FindChild ("UI_Item2").renderer.enabled = false;
                Renderer renderer = transform.FindChild ("UI_Item3").renderer;
                renderer.enabled = true;
                string strTexturePath = "Textures/Supply/UI_supplies_03";
                Texture2D itemTexture = (Texture2D)Resources.Load (strTexturePath);
                renderer.material.mainTexture = itemTexture; 

                m_strMent = Language.Get ("hobjective1_3_0");
                m_strBenefit = Language.Get ("store_itemname11_1") + " x1";

                break;
            }

            case eMedalType.STAMINA_2:
            {
                transform.FindChild ("UI_Item1").renderer.enabled = false;
                transform.FindChild ("UI_Item2").renderer.enabled = false;
                Renderer renderer = transform.FindChild ("UI_Item3").renderer;
                renderer.enabled = true;
                // Both stamina cases use the same texture; only the benefit count differs, x1
                // against x2.
                string strTexturePath = "Textures/Supply/UI_supplies_03";
                Texture2D itemTexture = (Texture2D)Resources.Load (strTexturePath);
                renderer.material.mainTexture = itemTexture; 

                // Unlike the other cases, this title key is built from the data. For example, iSet
                // 2, iGroup 4 and iId 1 give "hobjective2_4_1".
                m_strMent = Language.Get ("hobjective" + m_oData.iSet.ToString() + "_" + m_oData.iGroup.ToString() + "_" + m_oData.iId.ToString());
                m_strBenefit = Language.Get ("store_itemname11_1") + " x2";

                break;
            }
        }

        tTitle.SetText (m_strMent);
        tBenefit.SetText (m_strBenefit);
    }

    void Quit()
    {
        if (m_bEnd)
            return;

        m_bEnd = true;

        AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);

        GameSetting.instance.DestoryAd ();

        m_objControl.SendMessage ("Resume");
        Destroy (gameObject);
    }

    // Update is called once per frame
    void Update () {
        // Androidの場合戻る。
        if (Input.GetKeyDown (KeyCode.Escape)) {
			Quit ();
			return;
		}
		if (0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch (0);
			if (touch.phase == TouchPhase.Ended) {
				RaycastHit hit;
				// タッチした位置からRayを飛ばす  
				Vector3 vPos = touch.position;
				Ray ray = m_cCamera.ScreenPointToRay (vPos);
				if (Physics.Raycast (ray, out hit)) {
					// ボタン
					if("Ok" == hit.collider.gameObject.name) {
						Quit ();
					}
					// Both share buttons reuse the texts built in SetTitleLevel. For Facebook, the
					// title fills the nickname argument and the benefit fills the rank argument.
					if ("Facebook" == hit.collider.gameObject.name) {
                        audio.clip = m_sndSelect;
                        audio.Play ();

                        string strText = "I've Got Supply" + GameSetting.instance.FACEBOOK_MENT;
                        string strNick = m_strMent;
                        string strRank = m_strBenefit;
                        GameManager.instance.FacebookFeed (FEEDMESSAGE.FEED_SUPPLY, strText, strNick, strRank, "1");
                        // When GameManager.instance.Test() returns true, the base class completion
                        // handler runs at once instead of waiting for the platform callback.
                        if(true == GameManager.instance.Test())
                        {
                            CompleteFaceBookFeed ();
                        }
					}
					if ("Twitter" == hit.collider.gameObject.name) {
                        audio.clip = m_sndSelect;
                        audio.Play ();

                        string strText = m_strMent;
                        GameManager.instance.TwitterFeed (FEEDMESSAGE.FEED_SUPPLY, strText);
                        if(true == GameManager.instance.Test())
                        {
                            CompleteTwitterFeed();
                        }
					}
				}
			}
		} 
	}
}
