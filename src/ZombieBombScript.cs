/*
 * A zombie that explodes instead of attacking. Reaching the end line or dying starts DeadZombie,
 * which reports the death and plays a death animation. It then damages the user by
 * ZOMBIEBOMB_DAMAGE if they are within 8 units, starts the manager's blast and removes the object
 * after half a second.
 */
using UnityEngine;
using System.Collections;

public class ZombieBombScript : ZombieScript 
{
	public new const float 	ZOMBIEBOMB_DAMAGE = 50f;
	public AudioClip		m_sndBomb = null;
	
	public override void SetMoveEnd()
	{
		m_bMoveEnd = true;
		
		StartCoroutine ( DeadZombie( false ) );
	}
	
	public override void ProcessDie( bool bHead )
	{
		if( 0 > Energy && false == m_bDie )
		{
			m_bDie = true;
			
			EndDamageView();
			
			StartCoroutine ( DeadZombie ( bHead, false ) );	
		}
	}
	
	public override IEnumerator DeadZombie( bool bHeadShot, bool bComboShot = false ) 
	{
		//layer for touch down second
		gameObject.layer = 2;
		if( 0 < transform.GetChildCount() ) 
		{
			transform.GetChild( 0).gameObject.layer = 2;
		}
		
		// The yields spread the work over frames: the death is reported one frame after the layer
		// change, and the animation and blast come one frame later.
		yield return null;
		
		m_sZombieManager.ZombieDead ( bHeadShot, false );
		
		yield return null;
		
		animation.Play("Zombie_ghost_die");
		
		if( bHeadShot )
		{
			animation.Play( m_strAniHeadShotDie );
		}
		else
		{
			int iRandDie			= Random.RandomRange( 0, m_strAniDie.Length );
			animation.Play( m_strAniDie[ iRandDie ] );
		}
		
		if( 8f > Vector3.Distance( transform.position, m_objUser.transform.position ) )
		{
			m_sUser.Damage( ZOMBIEBOMB_DAMAGE, transform.position, ZOMBIEGROUP.ZOMBIE_BASE );
		}
		
		StartCoroutine ( m_sZombieManager.ZombieBomb( transform.position, bHeadShot ) );
		
		audio.clip = m_sndBomb;
		audio.Play();
		
		Destroy( gameObject, 0.5f );
		
		yield return null;
	}
}
