/*
 * A bat variant that plays an extra sound when it appears and mirrors both its sprites every late
 * update. It dies only once Energy drops below zero, and it passes true as the combo flag to
 * DeadZombie.
 */
using UnityEngine;

public class ZombieBatScript : ZombieScript
{
	public Sprite		m_SubSprite	= null;
	public AudioClip	m_sndBat	= null;
	
	public override void Show()
	{
		base.Show();
		
		audio.PlayOneShot(m_sndBat);
	}
	
	/// <summary>
	/// Replaces the base late update without calling it, so only these sprite, damage-view and
	/// colour steps run.
	/// </summary>
	public override void LateUpdate() 
	{
		if(m_sprite)
		{
			m_sprite.SetLeftPixel();
		}
		
		if(m_SubSprite)
		{
			m_SubSprite.SetLeftPixel();
		}
		
  		ViewDamage ();
		ChangeColor();
	}
	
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
