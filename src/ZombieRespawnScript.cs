/*
 * A zombie that, once it has walked past m_fRespawnZ, spawns m_iCount weaker copies of another
 * zombie around itself and pauses until CompleteRespawn runs. Otherwise it appears and attacks
 * like the base zombie, but it overrides Start without calling the base version.
 */
using UnityEngine;
using System.Collections;

public class ZombieRespawnScript : ZombieScript {

	public GameObject		m_objRespawnZombie	= null;
	public AudioClip		m_sndRespawn		= null;
	
	public int				m_iCount		= 0;
	public float			m_fRespawnZ		= 0f;
	
	public string			m_strTargetRespawn	= null;
	public string			m_strRespawn		= null;
	
	private bool			m_bRespawn			= false;
	
	public override void Start () 
	{
		m_bMoveEnd			= false;
		m_fWaitTimeAttack	= 0f;
	
		m_bRespawn			= false;
	}
	
	/// <summary>
	/// Spawns one minion per frame, each within 0.3 units on x and z and set up through messages
	/// with half its Energy. The manager is told the total afterwards; with m_iCount 3 the loop
	/// spans three frames before the sound plays.
	/// </summary>
	protected IEnumerator Respawn()
	{
		animation.Play ( m_strRespawn );
		
		Vector3	vPos = transform.position;
		for( int i = 0; i < m_iCount; ++i )
		{
			Vector3 vSpawnPos = vPos;
			
			vSpawnPos.x += Random.RandomRange ( -0.3f, 0.3f );
			vSpawnPos.z += Random.RandomRange ( -0.3f, 0.3f );
			
			GameSet.instance.CheckZombieSide( ref vSpawnPos );
			
			//spanw zombie
			GameObject objZombie = ( GameObject ) Instantiate ( m_objRespawnZombie, vSpawnPos, m_objRespawnZombie.transform.rotation );
			objZombie.SendMessage ( "SetManager", m_sZombieManager );
			objZombie.SendMessage ( "SetiD", 1 );
			objZombie.SendMessage ( "SetMove", m_zMove );
			objZombie.SendMessage ( "SetOrganic", m_iOrganic );
			objZombie.SendMessage ( "SetUser", m_objUser );
			
			objZombie.SendMessage ( "ViewTime", (object)0f );
			objZombie.SendMessage ( "ViewOrganic", m_iOrganic );
			
			objZombie.transform.parent = m_sZombieManager.transform;
			
			objZombie.animation.Play ( m_strTargetRespawn );
			
			objZombie.SendMessage ( "SetMoveSpeedRespawn", 1 );
			
			ZombieScript zombieScript = ( ZombieScript ) objZombie.GetComponent ( "ZombieScript" );
			zombieScript.Energy /= 2f;
			
			yield return null;
		}
		
		audio.clip = m_sndRespawn;
		audio.Play();
		
		m_sZombieManager.SendMessage ( "RespawnZombie", m_iCount );
		
		SendMessage ( "SetPause" , true );
	}
	
	/// <summary>
	/// Undoes the pause that Respawn sets when it finishes.
	/// </summary>
	private void CompleteRespawn()
	{
		SendMessage ( "SetPause" , false );
	}
	
	public override void Update () 
	{
		if(false == m_bOn)
		{
			return;
		}
		
		if(m_bHide)
		{
			if( m_sZombieManager.GetZombieTiem() > m_fViewTime )
			{
				Show();
			}
			return;
		}
		
		m_fTime += Time.deltaTime;
		
		Appearance();
		
		// m_bRespawn latches after the first crossing, so respawning happens only once for each
		// zombie.
		if(false == m_bRespawn)
		{
			if( m_fRespawnZ > transform.position.z )
			{
				m_bRespawn = true;
				
				StartCoroutine( Respawn( ) );
			}
		}
		
		if(m_bMoveEnd)
		{
			Attack();
		}
	}	
}
