/*
 * A boss driven by a state machine held in the UpdateMove delegate. It wanders between random
 * points and idles, then opens its weak point for a timed window during which minions stop
 * spawning. Headshots in the window cost Energy and count down AttackCount; using them all knocks
 * the boss back, otherwise the window ends in a dash to END_ZOMBIE_LINE and an attack, and
 * wandering resumes. Stage 10, 20 or 30 selects the per-stage values, and the BossGuage object
 * shows the remaining Energy.
 */
using UnityEngine;

public class ZombieBossBigScript : ZombieScript
{
	public struct Stemp
	{
		public float a;
		public float b;		
	}
	
	private delegate void ProcessMove( );
	
	public int 			AttackCount			= 10;
	
	private float		m_fDamageTime		= 0.5f;
	private bool		m_bBossDamage		= false;
	private GameObject	m_obtTarget			= null;
	private float		m_fCalulateTime		= 0f;
	
	//-----------------------------------공격 패턴 시간---------------------------------------
	public float[]			ArrRespawnTime		= { 1f, 1f, 1f };
	private float			m_fRespawnTime		= 0f;
	public float[]			ArrEnergy			= { 1000f, 1300f, 1600f };
	public float[]			ArrAttckWaitTime	= { 3f, 2.5f, 2f };
	public float[]			ArrMovingTime		= { 6f, 6f, 6f };
	public float[]			ArrAttckDamage		= { 35f, 45f, 55f };
	
	public string			m_strAniFail		= null;
	public float[] 			ArrMoveSpeed_Width	= { 0.3f, 0.5f, 0.7f };
	public float[]			ArrMoveSpeed_Deep	= { 3f, 4f, 5f };
	public float			m_fMoveSpeed_Dash	= 15f;
	
	public float			m_fFailDistance				= 2f;
	public float			m_fFailMoveTime				= 0.5f;
	public float			m_fFailMoveDecreaseRate		= 0.8f;
	
	private float			m_fFailSpeed_Fail			= 0f;
	private float			m_fTargetRespawnTime	= 0f;
	
	private int				m_iAttackCount			= 0;
	private float			m_fAttackWaitTime		= 0f;
	private float			m_fMovingTime			= 0f;
	
	private int				m_iMoveCount			= 0;
	
	public GameObject[]			m_arrRespawn10			= null;
	public GameObject[]			m_arrRespawn20			= null;
	public GameObject[]			m_arrRespawn30			= null;
	private GameObject[]		m_arrRespawn			= null;
	
	public bool					m_bTimeEnd				= true;
	
	private float				m_fDefaultTime				= 0f;
	
	private GameObject			m_objHpGage				= null;
	private float				m_fGaugeSize			= 0f;
	private float				m_fTotalHp				= 0f;
	
	public AudioClip[]			m_arrBossIn				= null;
	public AudioClip[]			m_arrBossOut			= null;
	
	private float				m_fDirX					= 0f;
	private float				m_fDirZ					= 0f;
	
	public GameObject			m_objWeakPoint			= null;
	private Vector3				m_vecFirstPos			= Vector3.zero;
	private Vector3				m_vMoveTarget			= Vector3.zero;
	private float				m_fMoveSpeed_Width		= .0f;
	private float				m_fMoveSpeed_Deep		= .0f;
	
	private bool				m_bRespawn			= false;
	
	private Renderer[]			m_arrTargetTimer 	= null;
	
	private ProcessMove 		UpdateMove			= null;
	
	private bool 				m_bBossMoveEnd		= false;

	public override void Awake ()
	{
		base.Awake ();
		
		// Creates the weak point as a child at the boss's origin. Its child renderers are the
		// countdown pieces that TargetView switches off, and their render queues are raised by one
		// so they draw after objects on the original queue.
		m_obtTarget = ( GameObject ) Instantiate ( m_objWeakPoint );
		m_obtTarget.transform.parent		= transform;
		m_obtTarget.transform.localPosition = new Vector3( 0f, 0f, 0f );
		
		m_obtTarget.renderer.material.renderQueue += 1;
		
		m_arrTargetTimer = m_obtTarget.GetComponentsInChildren<Renderer>();
	
		for( int i = 0; i < m_arrTargetTimer.Length; ++i )
		{
			m_arrTargetTimer[ i ].sharedMaterial = m_obtTarget.renderer.material;
			
			m_arrTargetTimer[ i ].material.renderQueue += 1;
		}
		
		TargetHide();
	}
	
	private void SetScript(bool bOn)
	{
	}
	
	/// <summary>
	/// Overrides the base Start without calling it. m_vecFirstPos must be set before MoveRand,
	/// whose z range starts there, and m_fTotalHp is read only after SetElement has set and scaled
	/// Energy, so the gauge starts full.
	/// </summary>
	public override void Start ()
	{
		m_vecFirstPos = transform.position;
		
		m_cColor = m_sprite.color;
	
		DefaultAnimation();
				
		m_bRespawn = true;
		SetDamage( false );
		
		SetElement();
		
		TargetHide();
		
		MoveRand();
		
		SetUpdateBase();
		
		m_objHpGage = GameObject.Find("BossGuage").gameObject;
		
		//set gauge
		m_fGaugeSize	= m_objHpGage.transform.localScale.x;
		
		m_fTotalHp		= Energy;
	}
	
	/// <summary>
	/// Stages 10, 20 and 30 select index 0, 1 and 2 of every Arr array and the matching respawn
	/// list. Any other stage keeps index 0 and leaves m_arrRespawn as it was.
	/// </summary>
	private void SetElement()
	{
		m_iAttackCount	= AttackCount;
		
		int iStageIndex = 0;
		
		if( 10 == GameManager.instance.Stage )
		{
			m_arrRespawn = m_arrRespawn10;
			iStageIndex = 0;
		}
		else if( 20 == GameManager.instance.Stage )
		{
			m_arrRespawn = m_arrRespawn20;
			iStageIndex = 1;
		}
		else if( 30 == GameManager.instance.Stage )
		{
			m_arrRespawn = m_arrRespawn30;
			iStageIndex = 2;
		}
		
		m_fAttackWaitTime		= ArrAttckWaitTime [ iStageIndex ];
		m_fMovingTime			= ArrMovingTime [ iStageIndex ];
		Energy					= ArrEnergy [ iStageIndex ];
		
		//보스 에너지 맥스
		UpgradeBossEnergy();
		
		m_fTargetRespawnTime	= ArrRespawnTime[ iStageIndex ];
		m_fAttackDamage			= ArrAttckDamage[ iStageIndex ];
		
		m_fMoveSpeed_Width		= ArrMoveSpeed_Width[ iStageIndex ];
		m_fMoveSpeed_Deep		= ArrMoveSpeed_Deep[ iStageIndex ];
		
	}
	
	/// <summary>
	/// Scales Energy by one plus the difficulty factor; a factor of 0.5 turns 1300 into 1950.
	/// </summary>
	protected void UpgradeBossEnergy( ) 
	{
		Energy *= ( 1.0f + GameSet.instance.DifficultyEnergy( ) );
		
		float fEnergy = Mathf.Floor( Energy );
	}
	
	/// <summary>
	/// Resetting m_fTime makes ArrMovingTime count from this point.
	/// </summary>
	private void SetUpdateBase()
	{
		m_iMoveCount			= 0;
		
		m_fTime					= 0f;
		
		MoveRand();
		
		UpdateMove = new ProcessMove ( UpdateBase );
	}
	
	/// <summary>
	/// The renderers are turned off and the weak point moves to layer 2, Unity's Ignore Raycast
	/// layer, so it can be neither seen nor hit until TargetShow restores layer 0.
	/// </summary>
	public void TargetHide()
	{
		m_obtTarget.renderer.enabled		= false;
		m_obtTarget.layer					= 2;
		
		for( int i = 0; i < m_arrTargetTimer.Length; ++i )
		{
			m_arrTargetTimer[ i ].enabled = false;
		}
	}
	
	/// <summary>
	/// Resetting m_fTime and m_iAttackCount starts the attack wait and TargetView's countdown when
	/// the weak point opens.
	/// </summary>
	public void TargetShow()
	{
		animation.Play ( m_strAniDefault );
		
		m_obtTarget.renderer.enabled		= true;
		m_obtTarget.layer					= 0;
		
		m_fTime		= 0f;
		
		m_iAttackCount	= AttackCount;
		
		for( int i = 0; i < m_arrTargetTimer.Length; ++i )
		{
			m_arrTargetTimer[ i ].enabled = true;
		}
	}
	
	/// <summary>
	/// Copies a random minion from the stage list, keeping the template's height and depth but
	/// taking the boss's x, adjusted by CheckZombieSide. The minion gets the manager, move type and
	/// user, and the manager is told that one zombie was added.
	/// </summary>
	private void Respawn()
	{
		if( GameSetting.HELLGATE_GAMESTAGE == GameManager.instance.Stage )
		{
    		return;
		}
		
		GameObject objGhost = m_arrRespawn[ Random.RandomRange( 0, m_arrRespawn.Length ) ];
		
		Vector3 vPos = objGhost.transform.position;
		vPos.x = transform.position.x;
		
		GameSet.instance.CheckZombieSide( ref vPos );
		
		GameObject objMinion = ( GameObject ) Instantiate ( objGhost, vPos, objGhost.transform.rotation );
		objMinion.transform.parent = m_sZombieManager.transform;
		
		objMinion.SendMessage ( "SetManager", m_sZombieManager );
		objMinion.SendMessage ( "SetiD", 1 );
		objMinion.SendMessage ( "SetMoveResPawn", m_zMove );
		objMinion.SendMessage ( "SetMoveSpeedRespawn", 1 );
		objMinion.SendMessage ( "SetUser", m_objUser );
		objMinion.SendMessage ( "ViewProcess" );
		
		m_sZombieManager.SendMessage ( "RespawnZombie", 1 );
	}
	
	public override void Show ()
	{
		base.Show ();
		
		//Sound
		int iRand = Random.RandomRange(0, m_arrBossIn.Length);
		audio.clip = m_arrBossIn[iRand];
		audio.Play();
		
		//target hide
		TargetHide();
	}
	
	/// <summary>
	/// Scales the gauge width by the share of Energy left, clamped at zero: 650 of 1300 on a gauge
	/// of width 2 gives 1.
	/// </summary>
	private void SetGauge()
	{
		//boss hp view
		float fPersent = Energy / m_fTotalHp;
		
		if( 0 > fPersent )
			fPersent = 0;
		
		Vector3 vScale		= m_objHpGage.transform.localScale;
		vScale.x			= m_fGaugeSize * fPersent;
		m_objHpGage.transform.localScale = vScale;
	}
	
	public override void LateUpdate ()
	{
		base.LateUpdate ();
		
		// The timer keeps counting while m_bRespawn is false, so the first spawn after an attack
		// window can come on the next frame.
		m_fRespawnTime += Time.deltaTime;; 
		
		if( true == m_bRespawn	&& m_fTargetRespawnTime < m_fRespawnTime )
		{
			Respawn();
			
		 	m_fRespawnTime = 0f;
		}
	}
	
	protected void SetDamage( bool bDamage )
	{
		m_bBossDamage	= bDamage;
		m_bRespawn		= false == bDamage ? true: false;
		
		if( true == m_bBossDamage )
		{
		 	TargetShow( );
		}
		else
		{
			TargetHide();
		}
	}
	
	private void SetSpeed( float fSpeed )
	{
	}
	
	/// <summary>
	/// Pins Energy to zero so the gauge empties, closes the weak point and passes the position to
	/// SetHellgateBossPosition before calling DeadBoss.
	/// </summary>
	public override void ProcessDie( bool bHead )
	{
		if( 0 >= Energy && false == m_bDie )
		{
			Energy = 0f;

			SetGauge();
			
			//Sound
			int iRand = Random.RandomRange(0, m_arrBossOut.Length);
			audio.clip = m_arrBossOut[iRand];
			audio.Play();
			
			EndDamageView();
			
			//target hide
			TargetHide();
			
			animation.Play( m_strAniHeadShotDie );
			
			m_bRespawn	= false;
			
			m_sZombieManager.SetHellgateBossPosition ( transform.position );
			
			DeadBoss();
		}
	}
	
	/// <summary>
	/// Outside the hellgate stage, this halves game speed when m_bTimeEnd is set and moves the boss
	/// and its first child to layer 2. It then marks the boss dead so that Update runs UpdateDie,
	/// which restores timeScale to 1, and tells the manager to kill all zombies.
	/// </summary>
	public void DeadBoss()
	{
		if( GameSetting.HELLGATE_GAMESTAGE != GameManager.instance.Stage )
		{
			if(m_bTimeEnd)
			{
				Time.timeScale = 0.5f;
			}
			
			gameObject.layer = 2;
			if( 0 < transform.GetChildCount() )
			{
				transform.GetChild( 0).gameObject.layer = 2;
			}
			
			m_bDie = true;

			m_sZombieManager.SendMessage( "AllKill" );
		}
	}
	
	/// <summary>
	/// Each frame the x offset flips sign and shrinks while the sprite is tinted red. After
	/// m_fDamageTime seconds the view ends and the colour saved in Start returns.
	/// </summary>
	public override void ViewDamage()
	{
		if( true == m_bDamage )
		{
			m_fCalulateTime += Time.deltaTime;
			
			Vector3 vOffset = m_sprite.offset;
			
			float fX = Mathf.Abs( vOffset.x );
			
			fX -= Time.deltaTime * m_fDamageMoveDecrease;
			
			if( vOffset.x > 0 )
			{
				fX *= -1;	
			}
			
			vOffset.x = fX;
			
			m_sprite.SetOffset ( vOffset );
			
			m_sprite.SetColor ( Color.red );
			
			if( m_fDamageTime < m_fCalulateTime )
			{
				m_fCalulateTime = 0f;
				
				EndDamageView();
				
				m_sprite.SetColor ( m_cColor );
			}
		}
	}
	
	/// <summary>
	/// The checks run in order: inactive, dead, hidden until the manager's time passes m_fViewTime,
	/// then appearance. The state delegate runs only after the appearance phase.
	/// </summary>
	public override void Update()
	{
		if(false == m_bOn)
		{
			return;
		}
		
		if(m_bDie)
		{
			UpdateDie();
			return;
		}
		
		//숨겨져 있다면 리턴
		if( m_bHide )
		{
			//보스 그림자 오면 나옴
			if( m_sZombieManager.GetZombieTiem() > m_fViewTime )
			{
				Show();
			}
			return;
		}

		Appearance();
		
		m_fTime += Time.deltaTime;
		
		//공격 준비창 아닐 시에만
		if( false == m_bAppearance )
		{
			UpdateMove( );
		}
	}
	
	/// <summary>
	/// Picks a new point at each arrival until m_fMovingTime has passed. After that, the next
	/// arrival opens the attack window.
	/// </summary>
	private void UpdateBase( )
	{
		if( true == m_bBossMoveEnd )
		{
			if( m_fMovingTime < m_fTime  )
			{
				SetAttack();
			}
			else
			{
				MoveRand();
			}
		}
		else
		{
			Move();
		}
	}
	
	private void UpdateDefault( )
	{
		if( m_fDefaultTime < m_fTime )
		{
			UpdateMove = new ProcessMove ( UpdateBase );
			
			m_bBossMoveEnd = true;
			
			DefaultAnimation();
		}
	}
	
	private void SetAttack( )
	{
		m_fTime = 0f;
		
		UpdateMove = new ProcessMove ( UpdateWait );
		
		SetDamage( true );
	}
	
	/// <summary>
	/// Both checks run in the same call. If the wait has also run out, the dash assignment comes
	/// last and replaces UpdateFail.
	/// </summary>
	private void UpdateWait( )
	{
		TargetView();
		
		if( 0 >= m_iAttackCount  )
		{
			animation.Play ( m_strAniFail );

			SetDamage( false );
			
			UpdateMove = new ProcessMove ( UpdateFail );
			
			// Knock-back starts at distance over time, 2 / 0.5 = 4 units/s by default, and never
			// passes the starting z.
			m_fFailSpeed_Fail = m_fFailDistance / m_fFailMoveTime;
			
			m_vMoveTarget.z = transform.position.z + m_fFailDistance;
			
			if( m_vecFirstPos.z < m_vMoveTarget.z )
			{
				m_vMoveTarget.z = m_vecFirstPos.z;
			}
		}

		if( m_fAttackWaitTime < m_fTime )
		{
			SetDamage( false );
			
			DefaultAnimation();

			UpdateMove = new ProcessMove ( UpdateDash );
		}
	}
	
	/// <summary>
	/// Speed falls by m_fFailMoveDecreaseRate per second and stops at zero. The state ends when the
	/// fail animation stops, not when the target z is reached.
	/// </summary>
	private void UpdateFail()
	{
		Vector3 vPos = transform.position;
		
		vPos.z		+= m_fFailSpeed_Fail * Time.deltaTime;
		m_fFailSpeed_Fail	-= m_fFailMoveDecreaseRate * Time.deltaTime;
		
		if( 0f > m_fFailSpeed_Fail ) 
			m_fFailSpeed_Fail = 0f;

		if( m_vMoveTarget.z < vPos.z )
			vPos.z = m_vMoveTarget.z;
		
		transform.position = vPos;
		
		if( false == animation.IsPlaying( m_strAniFail ) )
		{
			SetUpdateBase();
		}
	}
	
	private void UpdateDie()
	{
		//die end
		if( false == animation.IsPlaying( m_strAniHeadShotDie ) )
		{
			m_sZombieManager.ZombieDead( true , false );
			
			Time.timeScale = 1f;
			
			Destroy ( gameObject );
		}
	}
	
	private void UpdateDash( )
	{
		Vector3 vPos = transform.position;
		
		if( vPos.z == END_ZOMBIE_LINE )
		{
			return;
		}
		
		vPos.z -= m_fMoveSpeed_Dash * Time.deltaTime;
		
		if( END_ZOMBIE_LINE >= vPos.z )
		{
			vPos.z = END_ZOMBIE_LINE;
			
			animation.Play ( m_strAniAttack );

			UpdateMove = new ProcessMove ( UpdateAttack );
		}
		
		transform.position = vPos;
	}
	
	private void UpdateAttack( )
	{
		if( false == animation.IsPlaying( m_strAniAttack ) )
		{
			SetUpdateBase();
		}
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

		// Body hits count for one hundredth, so 100 damage removes 1 Energy, and they leave
		// m_iAttackCount alone.
		Energy -= ( fDamage * 0.01f );
		
		SetGauge();
		
		if( 0f > Energy )
		{
			ProcessDie ( false );
		}
		else
		{
 			StartDamage( );
			
			audio.clip = sndHitBody;
			audio.Play();
		}
		
		return true;
	}
	
	/// <summary>
	/// Accepted only while the weak point is open. Each accepted hit counts down m_iAttackCount,
	/// after SetBossBombDamage has had the chance to change the damage.
	/// </summary>
	public override void HeadShot(float fDamage)
	{
		if(false == m_bBossDamage)
			return;
		
		SetBossBombDamage ( ref fDamage );
		
		--m_iAttackCount;
		
		Energy -= fDamage;
		
		SetGauge();

		StartDamage( );
		
		// Here zero energy already kills; ProcessDie acts at zero too.
		if( 0f >= Energy )
		{
		    ProcessDie( true );
		}
		else
		{
			audio.clip = sndHitHeadShot;
			audio.Play();
		}
		
		return;
	}
	
	/// <summary>
	/// Switches timer pieces off in order as the wait passes. With a 3 s wait and 4 pieces, iCnt is
	/// 2 at 1.5 s, so pieces 0 to 2 are off; piece 0 goes off on the first call because iCnt starts
	/// at 0.
	/// </summary>
	private void TargetView()
	{
		int iCnt = ( int ) ( m_fTime / m_fAttackWaitTime * m_arrTargetTimer.Length );
		
		for( int i = 0; i < m_arrTargetTimer.Length; ++i )
		{
			if( iCnt >= i &&  true == m_arrTargetTimer[ i ].enabled )
			{
				m_arrTargetTimer[ i ].enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Steps each axis toward m_vMoveTarget and clamps on overshoot. An axis that has arrived keeps
	/// clamping, so the move ends on the frame both axes are at the target.
	/// </summary>
	private void Move()
	{
		Vector3 vTarget = transform.position;
		vTarget.x += m_fMoveSpeed_Width * Time.deltaTime * m_fDirX;
		vTarget.z += m_fMoveSpeed_Deep * Time.deltaTime * m_fDirZ;
		
		bool bMoveX = false;
		bool bMoveZ = false;
		
		if( 1.0f == m_fDirX )
		{
			if( vTarget.x > m_vMoveTarget.x )
			{
				vTarget.x = m_vMoveTarget.x;
				bMoveX = true;
			}
		}
		else
		{
			if( vTarget.x < m_vMoveTarget.x )
			{
				vTarget.x = m_vMoveTarget.x;
				bMoveX = true;
			}	
		}
		
		if( 1.0f == m_fDirZ  )
		{
			if( vTarget.z > m_vMoveTarget.z )
			{
				vTarget.z = m_vMoveTarget.z;
				bMoveZ = true;
			}
		}
		else
		{
			if( vTarget.z < m_vMoveTarget.z )
			{
				vTarget.z = m_vMoveTarget.z;
				bMoveZ = true;
			}
		}
		
		transform.position = vTarget;
		
		if( true == bMoveX && true == bMoveZ )
		{
			++m_iMoveCount;

			// A threshold of 2 or 3 is drawn at each arrival. After the second arrival the boss
			// idles half the time, and after a third it always idles.
			int iMoveCount = Random.RandomRange( 2, 4 );
			
			if( iMoveCount <= m_iMoveCount )
			{
				m_iMoveCount		= 0;
				
				UpdateMove = new ProcessMove ( UpdateDefault );
				
				animation.Play ( m_strAniDefault  );
				// The integer overload excludes its upper bound, so (1, 2) always gives 1 and the
				// idle lasts one second.
				m_fDefaultTime = m_fTime + Random.RandomRange( 1, 2 );
			}
			else
			{
				m_bBossMoveEnd = true;
			}
		}
	}
	
	private void MoveRand()
	{
		m_bBossMoveEnd			= false;
		
		m_vMoveTarget.x			= Random.RandomRange( -0.75f, 0.75f );
		m_vMoveTarget.z			= Random.RandomRange( m_vecFirstPos.z, END_ZOMBIE_LINE );
		
		Vector3 vPos			= transform.position;
		
		m_fDirX				= vPos.x > m_vMoveTarget.x ? -1.0f : 1.0f;
		m_fDirZ				= vPos.z > m_vMoveTarget.z ? -1.0f : 1.0f;
	}
}
