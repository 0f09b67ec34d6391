/*
 * Moves the object back and forth along x between two bounds, reversing at each one, and starts by
 * moving left. Each bound is taken from the object's position when its setter is called. SetMove
 * has to come after both setters, because it derives the speed from their span.
 */
using UnityEngine;

public class ObjectScript : MonoBehaviour {

	private float m_fLeftX;
	private float m_fRightX;
	private float m_fSpeed;
	private int m_iDir;
	
	// Use this for initialization
	void Start () {
	
		m_iDir = -1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 vPos = transform.position;
		
		vPos.x += m_fSpeed * m_iDir * Time.deltaTime;
		
		if(m_fLeftX > vPos.x)
		{
			vPos.x = m_fLeftX;
			// Flipping the sign reverses direction for the next frame; the position is clamped
			// first, so it never leaves the range.
			m_iDir *= -1;
		}
		else if(m_fRightX < vPos.x)
		{
			vPos.x = m_fRightX;
			m_iDir *= -1;
		}
		
		transform.position = vPos;
	}
	
	private void SetLeft(float fLeft)
	{
		m_fLeftX = transform.position.x - fLeft;
	}
	
	private void SetRight(float fRight)
	{
		m_fRightX = transform.position.x + fRight;
	}
	
	private void SetMove(float fTime)
	{
		float fDis = m_fRightX - m_fLeftX;
		// Speed is chosen so that one full pass takes fTime seconds; for example, left 2 and right
		// 3 give a span of 5, and fTime 2.5 gives 2 units per second.
		m_fSpeed = fDis / fTime;
	}
}
