/*
 * Moves a thrown object from where it spawns toward a target, arcing up one unit and back down
 * over a fixed flight time. When it lands, it deals m_fAttack to the target's FpsManagerScript;
 * enough hits destroy it before that. SetTarget must run before Start, because Start calls
 * SetSpeed, which reads the target's position.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour
{
	private GameObject				m_objTarget = null;
	private FpsManagerScript		m_sFpsManager = null;
	
	private float					m_fSpeed = 0f;
	private float					m_fDistanceUp = 0f;
	private bool					m_bUp = false;
	private float					m_fUpY = 0f;
	private float					m_fUpSpeed = 0f;
	private float					m_fSideSpeed = 0f;
	
	private Vector3					m_vecFirstPos = Vector3.zero;
	public AudioClip				m_sndDestroy = null;
	private float					m_fAttack = 0f;
	
	public int						m_iEnergy = 0;
	
	void Start()
	{
		m_fDistanceUp = 1f;
		
		if(animation)
		{
			animation.Play();
		}
		
		m_vecFirstPos = transform.position;
		m_fUpY = m_vecFirstPos.y + m_fDistanceUp;
		m_bUp = false;
		
		SetSpeed ( 2f );
	}
	
	void SetAttack( float fAttack )
	{
		m_fAttack = fAttack;
	}
	
	void SetTarget( GameObject objTarget )
	{
		m_objTarget			= objTarget;
		m_sFpsManager		= m_objTarget.GetComponent<FpsManagerScript>( );
	}
	
	/// <summary>
	/// Turns a flight time into per-second speeds: z closes the gap to the target, x reaches 0, and
	/// y rises and falls m_fDistanceUp. With time 2, z 10 and target z 0, that is 5 units/s forward
	/// and 1 unit/s up, peaking after 1 s and landing after 2 s.
	/// </summary>
	void SetSpeed( float fSpeed )
	{
		m_fSpeed		= ( transform.position.z - m_objTarget.transform.position.z ) / fSpeed;
		
		m_fSideSpeed	= transform.position.x / fSpeed;
		m_fUpSpeed		= m_fDistanceUp * 2f / fSpeed;
	}
	
	void SetScript( bool bOn )
	{
		WeaponScript sWeapon = GetComponent ( "WeaponScript" ) as WeaponScript;
		sWeapon.enabled = bOn;
	}
	
	void Damage( )
	{
		m_iEnergy--;

		audio.clip = m_sndDestroy;
		audio.Play( );
		
		if( 0 >= m_iEnergy )
		{
			Destroy( );
		}
	}
	
	void Destroy( )
	{
		SetScript ( false );
		
		renderer.enabled = false;

		// Layer 2 is Unity's Ignore Raycast layer. The object stays for one more second with its
		// renderer off, so the sound keeps playing until removal.
		gameObject.layer = 2;
		
		Destroy(gameObject, 1f);
	}
	
	void Update( )
	{
		Vector3 vecPos = transform.position;
		vecPos.z -= m_fSpeed * Time.deltaTime;
		vecPos.x -= m_fSideSpeed * Time.deltaTime;
		
		if( false == m_bUp )
		{
			vecPos.y += m_fUpSpeed * Time.deltaTime;
			
			if( m_fUpY < vecPos.y )
			{
				m_bUp = true;
			}
		}
		else
		{
			vecPos.y -= m_fUpSpeed * Time.deltaTime;
			
			if( m_vecFirstPos.y > vecPos.y )
			{
				vecPos.y = m_vecFirstPos.y;
				
				m_sFpsManager.Damage ( m_fAttack, transform.position, ZOMBIEGROUP.ZOMBIE_BASE );
				
				audio.clip = m_sndDestroy;
				audio.Play( );

				Destroy();
			}
		}
		
		transform.position = vecPos;
	}
}
