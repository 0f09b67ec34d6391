/*
 * Slides this object vertically between its starting local y and m_fUp above it, at m_fMoveSpeed
 * units per second. SetMove picks the direction, and Update takes one step per frame.
 */
using UnityEngine;

public class UiBarUpDownScript : MonoBehaviour {
	
	public float m_fUp = 72;
	public float m_fMoveSpeed = 400;
	
	private Vector3 m_vecFirstPos;
	private GameObject m_objAdmob;
	private bool m_bMoveUp;
	// Use this for initialization
	void Awake () {
		// Rest position is captured once and used as the lower limit.
		m_vecFirstPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if (m_bMoveUp)
			MoveUp ();
		else
			MoveDown ();
	}
	
	void SetMove(bool bUp){
		m_bMoveUp = bUp;
	}
	
	void MoveUp(){
		
		//set position
		if (m_vecFirstPos.y + m_fUp >= transform.localPosition.y) {
			Vector3 vecMoveBar = transform.localPosition;
			
			vecMoveBar.y += Time.deltaTime * m_fMoveSpeed;
			
			// Snaps to the upper limit; for example, start 0, y 70, speed 400 and delta 0.016 give
			// 76.4, which becomes 72.
			if(m_vecFirstPos.y + m_fUp < vecMoveBar.y)
				vecMoveBar.y = m_vecFirstPos.y + m_fUp;
			
			transform.localPosition = vecMoveBar;
		}
	}
	
	void MoveDown(){
		if (m_vecFirstPos.y <= transform.localPosition.y) {
			Vector3 vecMoveBar = transform.localPosition;
			
			vecMoveBar.y -= Time.deltaTime * m_fMoveSpeed;
			
			if(m_vecFirstPos.y > vecMoveBar.y)
				vecMoveBar.y = m_vecFirstPos.y;
			
			transform.localPosition = vecMoveBar;
		}
	}
}
