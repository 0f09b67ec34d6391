using UnityEngine;

public class BackGroundScript : MonoBehaviour {
	
	private GameObject m_objControl;
	// Use this for initialization
	void Start () {
		m_objControl = GameObject.Find ("ZombieManager").gameObject;
	}
	
	/// <summary>
	/// View hides zombies and NotView shows them: the flag passed is the inverse of the method
	/// name.
	/// </summary>
	void View ()
	{
		m_objControl.SendMessage ("ZombieView", false);
	}
	
	void NotView ()
	{
		m_objControl.SendMessage ("ZombieView", true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
