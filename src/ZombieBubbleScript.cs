/*
 * A zombie that, after dying, pops, falls to m_fFirstPosY, then bounces and runs sideways until
 * destroyed. DeadZombie plays the pop and drop animations on short waits and sets the drop state;
 * Update applies the fall. Landing starts DropWait, which picks a direction and sets the run
 * state, and Update accelerates the zombie until its x leaves the range -2 to 2.
 */
using UnityEngine;
using System.Collections;

public class ZombieBubbleScript : ZombieScript {
	
	private float GRAVITY		= 10f;
	private float GRAVITY_RUN	= 3.5f;
	
	private float m_fVerticalDropSpeed = 0f;
	private float m_fVerticalRunSpeed = 0f;
	
	public float m_fFirstPosY = -0.5f;
	
	public string m_strAniPop = null;
	public string m_strAniDrop = null;
	public string m_strAniRun = null;
	public string m_strAniBounce = null;
	
	private bool m_bDropState = false;
	private bool m_bRunstate = false;
	
	private bool m_bRand = false;
	
	/// <summary>
	/// The shake flips the offset's sign each frame while shrinking it. It ends once the offset is
	/// within m_fDamageMoveEnd of zero rather than after a fixed time.
	/// </summary>
	public override void ViewDamage()
	{
		if(true == m_bDamage)
		{
			Vector3 vOffset = m_sprite.offset;
			
			float fX = Mathf.Abs( vOffset.x );
			
			fX -= Time.deltaTime * m_fDamageMoveDecrease;
			
			if(vOffset.x > 0)
			{
				fX *= -1;
			}
			
			vOffset.x = fX;
			
			m_sprite.SetOffset ( vOffset );
			
			if(m_fDamageMoveEnd > vOffset.x && -m_fDamageMoveEnd < vOffset.x )
			{
				EndDamageView();
			}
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
		
		if( false == m_bMoveEnd )
		{
			SendMessage ( "SetScript", false );
		}
		
		yield return new WaitForSeconds ( 0.1f );
		
		//die ico
		m_sZombieManager.ZombieDead ( bHeadShot, bComboShot );
		
		yield return new WaitForSeconds ( 0.1f );
		
		animation.Stop();
		animation.Play( m_strAniPop );
		
		yield return new WaitForSeconds ( 0.2f );

		animation.Stop();
		animation.Play( m_strAniDrop );
		
		m_bDropState = true;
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
		
		if( m_bMoveEnd )
		{
			Attack();
		}
		
		if( m_bDropState )
		{
			m_fVerticalDropSpeed -= GRAVITY * Time.deltaTime;
			transform.Translate ( new Vector3 ( 0f, m_fVerticalDropSpeed ) * Time.deltaTime );
			if( m_fFirstPosY > transform.position.y )
			{
				m_bDropState = false;
				StartCoroutine ( DropWait () );
			}
		}
		
		if( m_bRunstate )
		{
			m_fVerticalRunSpeed -= GRAVITY_RUN * Time.deltaTime;
			// Translate works in local space, so after DropWait's 180° turn the same negative
			// speed carries the zombie the other way.
			transform.Translate ( new Vector3 ( m_fVerticalRunSpeed, 0f ) * Time.deltaTime );
			
			if( transform.position.x < - 2 || transform.position.x > 2 )
			{
				Destroy ( gameObject, 0.5f );
			}
		}
	}
	
	public IEnumerator DropWait()
	{
		bool[]	arrayRand = { true, false  };
		
		// Picks true or false with equal odds; false turns the zombie around.
		m_bRand = arrayRand [ Random.RandomRange ( 0, 2 ) ];
		
		if( false == m_bRand )
		{
			transform.Rotate ( new Vector3 ( 0f, 180f, 0f ) );
		}
		
		animation.Stop();
		animation.Play ( m_strAniBounce );
		
		m_bRunstate = true;
		
		yield return new WaitForSeconds ( ALPHA_TIME );
		
		animation.Stop();
		animation.Play ( m_strAniRun );
	}
}
