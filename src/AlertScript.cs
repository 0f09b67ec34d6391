/*
 * Plays one randomly chosen alert clip. After three seconds it sends "Resume" to the object given
 * by SetControl and destroys itself.
 */
using UnityEngine;

public class AlertScript : MonoBehaviour {

	private const float m_fTargetTime		= 3.0f;

	private GameObject m_objControl;
		
	private float m_fTime;
	
	public AudioClip[] m_sndAlert;
	
	// Use this for initialization
	void Start () {
		// The integer overload excludes the upper bound, so the index always lies within
		// m_sndAlert.
		int iRand = Random.RandomRange (0, m_sndAlert.Length);
		
		audio.clip = m_sndAlert [iRand];
		audio.Play ();
	}
	
	void SetControl(GameObject objControl){
		m_objControl = objControl;
	}
	
	void Quit(){
		m_objControl.SendMessage ("Resume");
		
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		m_fTime += Time.deltaTime;
		
		if(m_fTargetTime < m_fTime)
			Quit ();
	}
}
