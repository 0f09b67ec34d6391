/*
 * Drops an item until it reaches y = -0.5 once it is switched on. On Damage it removes itself and
 * sends "UpHp" to the object passed in. Awake starts it fully off: the component is disabled, it
 * is not falling and its collider is off.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour {
	
	private bool m_bDown = false;
	
	private float m_fHeight = -0.5f;
	
	// Use this for initialization
	private void Awake()
	{
		SetScript(false);
	}
	
	private void SetScript(bool bOn)
	{
		ItemScript itemScript = GetComponent("ItemScript") as ItemScript;
		
		itemScript.enabled = bOn;
		
		m_bDown = bOn;
		
		collider.enabled = bOn;
	}
	
	private void Damage(GameObject objTarget)
	{
		// Unity defers Destroy to the end of the frame, so sending the message after it still
		// works.
		Destroy(gameObject);
		
		objTarget.SendMessage("UpHp");
	}
	
	private void DownMove()
	{
		if(m_bDown == true)
		{
			Vector3 vPos = transform.position;
			// Falls at one world unit per second, whatever the frame rate.
			vPos.y -= Time.deltaTime;
			
			// Once it passes the floor it is clamped there and stops falling.
			if(m_fHeight > vPos.y)
			{
				vPos.y = m_fHeight;
				m_bDown = false;
			}
			
			transform.position = vPos;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		DownMove();
	}
}
