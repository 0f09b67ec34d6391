/*
 * After a 1.5-second wait, adds one mission play and loads the next scene. Normal stages go to
 * "Result". The tutorial stage goes to "Game1" on first completion, resetting set and stage to 1,
 * and to "mission" after that. Pause and Resume stop and restart the timer through enabled.
 */
using UnityEngine;

public class EndScript : MonoBehaviour {

	private const float m_fTargetTime		= 1.5f;

	private GameObject m_objControl;
	
	private float m_fWaitTime;
	
	bool m_bEnd;		// end scene -> one time
	

	// Use this for initialization
	void Start () {
		m_bEnd = false;
		
		m_fWaitTime = 0.0f;
		
		GameSetting.instance.DestoryAd ();
	}
	
	void SetControl(GameObject objControl){
		m_objControl = objControl;
	}
	
	void Resume()
	{
		enabled = true;
	}
	
	void Pause()
	{
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_bEnd)
			return;
		
		// next level
		m_fWaitTime += Time.deltaTime;
		if(m_fWaitTime > m_fTargetTime)
		{			
			//Play Count
			GameManager.instance.MissionPlayCount ++;
					
			//Normal
			if(GameManager.instance.Stage != GameSetting.TUTORIAL_GAMESTAGE)
			{					
				GameSetting.instance.FastNextLevel(Camera.main.gameObject,"Result",gameObject);
			}
			//Tutorial
			else
			{
				// First completion marks the tutorial done and sets m_bEnd, so later frames return
				// at once while the NextLevel coroutine runs.
				if(false == GameManager.instance.CompleteTutorial)
				{
					GameManager.instance.CompleteTutorial = true;
					
					GameManager.instance.Set = 1;					
					GameManager.instance.Stage = 1;
					
					StartCoroutine(GameSetting.instance.NextLevel(Camera.main.gameObject,"Game1",gameObject));
					
					m_bEnd = true;
				}
				else
				{
					GameSetting.instance.FastNextLevel(Camera.main.gameObject,"mission",gameObject);
				}
			}
			
		}
	}
	
	
	

	
}
