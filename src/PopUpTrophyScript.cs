/*
 * Shows an earned trophy and the current hell gate score, with Facebook and Twitter share buttons.
 * Start finds the camera and buttons, hands the share-button objects to GameManager, and plays the
 * popup animation with the inherited m_sndSns clip. SetTrophy chooses the trophy texture and fills
 * in the score. Update closes the popup on Escape or Ok. Facebook or Twitter builds a localized
 * message from the kill count and the score and posts it; when GameManager.Test() is true, the
 * matching completion method is called straight away.
 */
using UnityEngine;

public class PopUpTrophyScript : CommonSocialFeedScript {
	
	public AudioClip m_sndSelect;
	
	Camera m_cCamera;
	
	GameObject m_objControl;
	
	GameObject m_objBtnOk;
	
	int m_iTrophy;
	
	// Use this for initialization
	void Start () 
	{
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
		m_objBtnOk = transform.FindChild("Ok").gameObject;
		// Assigns the share-button fields declared in the base class; the nested lookup reaches
		// the child of the same name inside each group.
		m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("Facebook").gameObject;
		m_objTwitter = transform.FindChild("Twitter").transform.FindChild("Twitter").gameObject;

		GameManager.instance.SetFaceBook(m_objFaceBook);
		GameManager.instance.SetTwitter(m_objTwitter, false);
		
		animation.Play();
		audio.clip = m_sndSns;
		audio.Play();
	}
	
	/// <summary>
	/// iTrophy is zero-based; SetTitle adds 1 for the texture name.
	/// </summary>
	void SetTrophy(int iTrophy)
	{
		m_iTrophy = iTrophy;
		
		SetTitle();
	}
	
	// update is called once per frame
	// 매 프레임 마다 호출된다.
	void Update() 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
			
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch =  iPhoneToMouse.GetTouch(0);
			if(touch.phase == TouchPhase.Ended)
			{		
				RaycastHit hit;

				Ray ray = m_cCamera.ScreenPointToRay(touch.position);
				if(Physics.Raycast(ray, out hit)) 
				{
					if("Ok" == hit.collider.gameObject.name)
					{
						Quit();							
					}
					
					if("Facebook" == hit.collider.gameObject.name)
					{
						audio.clip = m_sndSelect;
						audio.Play();	

						string strTitle = "Achieved Trophy";
						
						// The message is joined in this order: feed1, kill count with separators,
						// feed2, score, feed3, feed4, score name, feed5.
						string strMessage = Language.Get("popup_trophy_feed1")
										  + GameSetting.instance.CommaCount(ZombieManagerScript.ResultGameData.iCountZombieKill)
										  + Language.Get("popup_trophy_feed2")
						                  + GameSetting.instance.CommaCount(GameManager.instance.CurrentHellGateScore)
										  + Language.Get("popup_trophy_feed3")
						                  + Language.Get("popup_trophy_feed4")
										  + GameSetting.instance.GetScoreName(GameManager.instance.CurrentHellGateScore) 
										  + Language.Get("popup_trophy_feed5");
						
						
						// The score name is also passed to FacebookFeed as a separate argument.
						string strScoreName = GameSetting.instance.GetScoreName(GameManager.instance.CurrentHellGateScore);
						
						GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_TROPHY,strTitle, strMessage, string.Empty,strScoreName);
						
						// When Test() is true, completion runs immediately instead of waiting for
						// a response.
						if(GameManager.instance.Test())
						{
							CompleteFaceBookFeed();
						}						
					}

					if("Twitter" == hit.collider.gameObject.name)
					{
						audio.clip = m_sndSelect;
						audio.Play();	

						string strMessage = Language.Get("popup_trophy_feed1")
										  + GameSetting.instance.CommaCount(ZombieManagerScript.ResultGameData.iCountZombieKill)										 
						                  + Language.Get("popup_trophy_feed2")
						                  + GameSetting.instance.CommaCount(GameManager.instance.CurrentHellGateScore)
						                  + Language.Get("popup_trophy_feed3")
						                  + Language.Get("popup_trophy_feed4")
										  + GameSetting.instance.GetScoreName(GameManager.instance.CurrentHellGateScore)
										  + Language.Get("popup_trophy_feed5");
						
						GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_TROPHY,strMessage);
						
						if(GameManager.instance.Test())
						{
							CompleteTwitterFeed();
						}
					}
				}
			}
		}
	}
	
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;		
	}

	void SetTitle()
	{		
		// Example: trophy index 0 loads "Textures/Trophy/Trophy_1".
		transform.FindChild("Trophy").renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Trophy/Trophy_"+(m_iTrophy +1).ToString());
		
		transform.FindChild("Text_HellGateOver").GetComponent<TextMesh>().text = GameSetting.instance.CommaCount(GameManager.instance.CurrentHellGateScore);
	}
	
	void Quit()
    {
		audio.clip = m_sndSelect; 
        audio.Play();

		// Needs SetControl to have been called; otherwise m_objControl is null here.
		m_objControl.SendMessage("Resume");
        Destroy(this.gameObject);
    }
}
