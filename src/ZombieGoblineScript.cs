/*
 * A zombie variant whose hits send ChangeSpeed for the two changing-speed move types. It dies only
 * when Energy goes below zero and passes true as the combo flag to DeadZombie.
 */
using UnityEngine;

public class ZombieGoblineScript : ZombieScript 
{
	public override bool Damage(float fDamage)
	{
		if(m_bDie)
		{
			return false;
		}
		
		if(m_bHide)
		{
			return false;
		}
		
		if( ZOMBIE_MOVE.MOVE_CHANGESPEED == m_zMove || ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE == m_zMove )
		{
			SendMessage("ChangeSpeed");
		}
		
		Energy -= fDamage;
				
		if( 0 > Energy )
		{
			ProcessDie ( true );
		}
		else
		{
			StartDamage( );
		
			audio.clip = sndHitBody;
			audio.Play( );
		}
		
		return true;
	}
	
	public override void ProcessDie( bool bHead )
	{
		if( 0 > Energy && false == m_bDie )
		{
			m_bDie = true;
			
			audio.clip = sndDie;
			audio.Play( );

			EndDamageView();
			
			StartCoroutine ( DeadZombie ( bHead, true ) );	
		}
	}
}
