using UnityEngine;

public class MissionScript : MonoBehaviour {

	// Use this for initialization
	int m_iStage;
	void Start () {
	
	}
	
	void SetStage(int iStage)
	{
		m_iStage = iStage;
	}
	
	/// <summary>
	/// Stores the stage both as the one to play and as the one to return to, so the select screen
	/// opens on its page.
	/// </summary>
	public void Pressed()
	{
		GameManager.instance.Stage = m_iStage;
		GameManager.instance.LastStage = m_iStage;
	}
	
	public int GetStage()
	{
		return m_iStage;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
