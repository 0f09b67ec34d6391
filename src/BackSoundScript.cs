/*
 * Chooses background audio by stage: stages 10, 20 and 30 play m_sndBack, and the hell-gate stage
 * loops its own clip. SetAlertSound plays m_sndBack once.
 */
using UnityEngine;

public class BackSoundScript : MonoBehaviour {

	public AudioClip m_sndHellGateBack;
	public AudioClip m_sndBack;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void StartBackSound(){
		if (GameManager.instance.Stage == 10 ||
			GameManager.instance.Stage == 20 ||
			GameManager.instance.Stage == 30) {
			audio.clip = m_sndBack;
			audio.Play ();
			
		} else if(GameManager.instance.Stage == GameSetting.HELLGATE_GAMESTAGE){
			// Only this branch sets loop, so the first branch plays with whatever loop setting the
			// source already has.
			audio.loop = true;
			audio.clip = m_sndHellGateBack;
			audio.Play ();
		}
	}
	
	void SetAlertSound(){
		

		audio.clip = m_sndBack;
		audio.loop = false;
		audio.Play ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
