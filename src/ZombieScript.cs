/*
 * Drives one sprite-based enemy through its whole life. It starts hidden and transparent, and
 * becomes active when ViewOrganic matches its organic id and ViewProcess switches it on. Update
 * then waits until the manager's zombie clock passes m_fViewTime and calls Show, after which
 * Appearance fades the alpha in and LateUpdate applies the queued colour and the hit-recoil
 * offset. Movement is handled by a component that SetMove adds by name, and the zombie drives it
 * and sibling components through SendMessage calls such as OnStart, SetDir, SetSpeed, SetScript
 * and ChangeSpeed. After SetMoveEnd, Update calls Attack on a timer, while Damage and HeadShot
 * subtract from Energy; once Energy drops below zero, ProcessDie starts DeadZombie, which reports
 * to the manager and destroys the object.
 */
using System.Collections;
using UnityEngine;

public class ZombieScript : MonoBehaviour
{
    /// <summary>
    /// Seconds over which Appearance ramps alpha from 0 to 1 after the zombie is shown; for
    /// example, at m_fTime 0.075 the alpha is 0.075 / 0.15 = 0.5.
    /// </summary>
    public const float ALPHA_TIME = 0.15f;
    //플레이어가 극복해야 할 좀비의 에너지이다. 이 에너지가 0보다 작아지면 좀비가 죽는다.
    public float Energy;

    #region public변수
	
    protected GameObject m_objUser;
    /// <summary>
    /// Cached from m_objUser in SetUser, and AttackUser calls Damage on it, so SetUser must run
    /// before any attack lands.
    /// </summary>
    protected FpsManagerScript m_sUser;
    /// <summary>
    /// Assigned by SetManager; Update, UpgradeEnergy and DeadZombie all dereference it, so it must
    /// be set before the zombie is switched on.
    /// </summary>
    protected ZombieManagerScript m_sZombieManager;
    
    /// <summary>
    /// Overwritten by SetEndZombieLine and SetEndLine, and in the throwing subclass by SetPosZ.
    /// </summary>
    public float END_ZOMBIE_LINE = 4.0f;
    /// <summary>
    /// Multiplier applied in HeadShot; a 100-damage headshot removes 130 Energy.
    /// </summary>
    public float PERCENT_HEADSHOT = 1.3f;
	
    public AudioClip  sndHitHeadShot;
    public AudioClip sndHitBody;
    public AudioClip sndDie;
    /// <summary>
    /// One clip is picked at random by JumpSound; an empty array plays nothing.
    /// </summary>
    public AudioClip[] m_arrSndJump;

    /// <summary>
    /// Passed to the user's Damage in AttackUser; ZOMBIE_DEFENSE2 also makes Damage ignore hits
    /// unless the iron bullet item is equipped.
    /// </summary>
    protected ZOMBIEGROUP m_iGroup;
    protected int m_iId;
    /// <summary>
    /// Compared against the ViewOrganic argument to decide whether this zombie activates; the
    /// throwing subclass copies it to the zombies it spawns.
    /// </summary>
    protected int m_iOrganic;
    /// <summary>
    /// Starting tint that ChangeStageColor adds a stage colour to before writing it to every child
    /// material.
    /// </summary>
    public Color  m_cBaseColor = new Color(0.5f, 0.5f, 0.5f, 0.5f );
    /// <summary>
    /// Chooses the movement component in SetMove, the clip in DefaultAnimation, whether Show plays
    /// a jump sound, and whether hits send ChangeSpeed.
    /// </summary>
    protected ZOMBIE_MOVE m_zMove;

    /// <summary>
    /// Scaled by the set factor in UpgradeEnergy and then floored to a whole number.
    /// </summary>
    public float m_fAttackDamage;
	
    public string m_strAniDefault;
    public string m_strAniAttack;
    public string m_strAniMove;
    public string m_strAniHeadShotDie;
    public string [] m_strAniJump;
    public string [] m_strAniDie;
    /// <summary>
    /// Set by SetMoveEnd; it switches Update into attacking and DefaultAnimation to the default
    /// clip, and when true DeadZombie skips sending SetScript(false).
    /// </summary>
    protected bool m_bMoveEnd;

    /// <summary>
    /// Interval in seconds between attack clips in Attack; m_fWaitTimeAttack accumulates frame time
    /// against it.
    /// </summary>
    public float m_fAttackTime;
    protected float m_fWaitTimeAttack;
    /// <summary>
    /// Type name of the movement component that SetMove or SetMoveResPawn added to this object.
    /// </summary>
    protected string m_strScript;
    protected bool m_bDie;
    /// <summary>
    /// Last speed sent to the movement component with SetSpeed, after any Hellgate reduction.
    /// </summary>
    public float m_fTempSpeed;
    /// <summary>
    /// Movement type cast to ZOMBIE_MOVE by SetMoveResPawn.
    /// </summary>
    public int m_iTempMove;
    /// <summary>
    /// Read from the iron bullet item's Equip flag in Awake; Damage checks it for ZOMBIE_DEFENSE2
    /// zombies.
    /// </summary>
    protected bool m_bIronBullet;

    /// <summary>
    /// Seconds since the zombie became visible; it only advances in Update while not hidden, and it
    /// drives the fade in Appearance.
    /// </summary>
    protected float m_fTime;
    /// <summary>
    /// Stays true until Appearance has finished fading in.
    /// </summary>
    protected bool m_bAppearance;
    /// <summary>
    /// True while a hit recoil is running; ViewDamage animates it and EndDamageView clears it.
    /// </summary>
    protected bool m_bDamage;
    /// <summary>
    /// Sprite offset captured in Awake, which EndDamageView restores after a recoil.
    /// </summary>
    protected Vector3 m_vOffSetBase;
    public float m_fDamageMove;   //데미지 입었을때의 이동 설정 
    public float m_fDamageMoveDecrease;   //데미지 입었을때의 이동 설정 
    public float m_fDamageMoveEnd;  //데미지 입었을때의 이동종료 설정
    /// <summary>
    /// Update shows the zombie once the manager's zombie time exceeds this value, and ViewProcess
    /// waits half of it before enabling animation.
    /// </summary>
    protected float m_fViewTime;
    /// <summary>
    /// While true, ChangeColor writes m_cColor to the sprite every LateUpdate; Appearance clears it
    /// once the fade is done.
    /// </summary>
    protected bool m_bChangeColor;
    protected Color m_cColor;
    public Sprite m_sprite;
    protected bool m_bHide;
    /// <summary>
    /// Gate for Update, LateUpdate and View; only ViewProcess sets it true.
    /// </summary>
    protected bool m_bOn;
    /// <summary>
    /// Passed to ProcessDie by the base Damage, so a killing body hit plays the headshot death when
    /// SetHeadShot(true) was called beforehand.
    /// </summary>
    protected bool m_bHeadShot;
    /// <summary>
    /// Last value given to View; Show calls Hide(false) on child sprites only when it is false, and
    /// the throwing subclass disables projectile renderers when it is true.
    /// </summary>
    protected bool m_bView;

    #endregion

    public static float UP_ENERGY = 0.3f;

    /// <summary>
    /// Resets per-spawn state, starts the move or default clip, and records the sprite's base
    /// offset. It also queues a fully transparent colour and marks the zombie hidden, so it stays
    /// invisible until Show and Appearance run.
    /// </summary>
    public virtual void Awake()
    {   
        m_bMoveEnd = false;
        m_fTime = 0.0f;
        m_fViewTime = 0.0f;
        m_bAppearance = true;
        m_bOn = false;
        m_bHeadShot = false;
        m_iOrganic = 0;
        
        // Indexes the global item table by the iron bullet item id.
        SItem stItem = GameManager.instance.ItemData[(int)ITEM.ITEM_IRON_BULLET];
        m_bIronBullet = stItem.Equip;
        m_fWaitTimeAttack = 0.0f;

        DefaultAnimation();

        m_bDamage = false;
        m_bChangeColor = false;
	    // The base offset is recorded only when a sprite is assigned.
	    if(m_sprite)
            m_vOffSetBase = m_sprite.offset;

        m_bHide = true;
        // The zero-alpha colour is only queued here; ChangeColor applies it in LateUpdate, which
        // does nothing until m_bOn is set.
        Color cColor = m_sprite.color;
        cColor.a = 0;
        SetColor(cColor);

        SetAniTime();
    }

    /// <summary>
    /// Adds cCol's red, green and blue to m_cBaseColor while keeping the base alpha, then writes
    /// the result to _TintColor on the material of each child renderer that has one; for example,
    /// cCol (0.1, 0, 0) gives (0.6, 0.5, 0.5, 0.5).
    /// </summary>
    protected void ChangeStageColor(Color cCol)
    {
        Color cChangeCol = m_cBaseColor;
        cChangeCol.r += cCol.r;
        cChangeCol.g += cCol.g;
        cChangeCol.b += cCol.b;

        Renderer [] arrRenderer = GetComponentsInChildren<Renderer>();
        foreach(Renderer childRenderer in arrRenderer)
        {
            if(childRenderer.material)
                childRenderer.material.SetColor("_TintColor", cChangeCol);
        }
    }

    /// <summary>
    /// Always records the flag, but only pushes it to the child sprites when the zombie is on and
    /// not hidden; otherwise Show later reads m_bView.
    /// </summary>
    protected virtual void View(bool bView)
    {
        m_bView = bView;
        if (m_bOn == false)
            return;

        if (m_bHide)
            return;

        Sprite[] arrSprite = GetComponentsInChildren<Sprite>();
        foreach(Sprite sSprite in arrSprite)
            sSprite.Hide(bView);
    }

    /// <summary>
    /// Turns a base energy into the stage-scaled value. Stages past MAX_GAMESTAGE multiply by
    /// HELL_ENERGY, while other stages scale by the set table and then add the difficulty fraction;
    /// Hellgate mode then removes 30% and the result is floored.
    /// </summary>
    protected void UpgradeEnergy(int iEnergy)
    {
        Energy = iEnergy;
        int iSet = 0;
        if(GameManager.instance.Stage > GameSetting.MAX_GAMESTAGE)
        {
            iSet = m_sZombieManager.HellGateSet - 1;
        }
        else
        { 
            // Set is treated as 1-based: Set 1 to 5 index the five table entries, and any other
            // value would fall outside the table.
            iSet = GameManager.instance.Set - 1;
        }
        if(GameManager.instance.Stage > GameSetting.MAX_GAMESTAGE)
        {
            Energy *= ZombieManagerScript.HELL_ENERGY;
        }
        else
        {
            // Bonus fractions by set; for example, Set 3 gives 1 + 1.25 = 2.25, turning 100 energy
            // into 225.
            float[] arrEnergyPercent = {0.0f, 0.5f, 1.25f, 2.375f, 4.0625f};
            Energy *= (1.0f + arrEnergyPercent[iSet]);
            // Attack damage gets the same set factor, but only outside the hell stages.
            m_fAttackDamage *= (1.0f + arrEnergyPercent[iSet]);

            // Adds a difficulty-dependent fraction of the scaled energy; with 225 and a fraction
            // of 0.2, energy becomes 270.
            Energy = Energy + (Energy * GameSet.instance.DifficultyStageEnergy());
        }

        if(GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
        {
            // Each of the four listed Hellgate modes removes 30%, so 100 becomes 70.
            if(ZombieManagerScript.HellgateMode == HELLGATEMODE.NORMAL)
                Energy -= (Energy * 0.3f);
            else if(ZombieManagerScript.HellgateMode == HELLGATEMODE.NIGHTMARE)
                Energy -= (Energy * 0.3f);
            else if(ZombieManagerScript.HellgateMode == HELLGATEMODE.HELL)
                Energy -= (Energy * 0.3f);
            else if(ZombieManagerScript.HellgateMode == HELLGATEMODE.INFERNO)
                Energy -= (Energy * 0.3f);
        }
        
        // Floors both values, so 70.7 energy becomes 70.
        Energy = Mathf.Floor(Energy);
        m_fAttackDamage = Mathf.Floor(m_fAttackDamage);
    }

    public bool OnHide()
    {
        return m_bHide;
    }

    protected void SetHide(bool bHide)
    {
        m_bHide = bHide;
    }

    public virtual void Start()
    {
    }

    public int GetOrgan()
    {
        return m_iOrganic;
    }

    /// <summary>
    /// In Hellgate mode, sets every animation state's speed to HELLGATE_ADDSPEED; in other modes
    /// the speeds are left as they are. Show calls it after resetting speeds to 1.
    /// </summary>
    public void SetAniTime()
    {
        if(GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
        { 
            foreach(AnimationState state in animation)
            {
                state.speed = GameSet.instance.HELLGATE_ADDSPEED;
            }
        }
    }

    protected void ViewTime(float fViewTime)
    {
        m_fViewTime = fViewTime;
    }
    
    protected void SetOrganic(int iOrganic)
    {
        m_iOrganic = iOrganic;
    }

    /// <summary>
    /// Switches the zombie on and enables its script, then waits half of m_fViewTime before
    /// enabling Animation; with a view time of 2, animation starts after 1 second.
    /// </summary>
    protected IEnumerator ViewProcess()
    {
        m_bOn = true;
        SetManagerScript(true);
        yield return new WaitForSeconds(m_fViewTime / 2.0f);

        animation.enabled = true;
        yield return null;
    }

    protected void ViewOrganic(int iViewOrganic)
    {
        // Zombies whose m_iOrganic differs from the argument ignore the call.
        if(iViewOrganic == m_iOrganic)
            StartCoroutine(ViewProcess());
    }

    protected void SetManagerScript(bool bOn)
    {
        // Looks up the component by type name and toggles its enabled flag; disabling it stops
        // Update and LateUpdate.
        ZombieScript zScript = GetComponent("ZombieScript") as ZombieScript;
        zScript.enabled = bOn;
    }

    /// <summary>
    /// Freezes the zombie and removes it from play. Animation is disabled with every speed set to
    /// 0, and SetScript(false) goes to sibling components. Every collider is disabled and moved,
    /// with this object, to layer 2, which is Unity's built-in Ignore Raycast layer.
    /// </summary>
    public virtual void Hide()
    {
        animation.enabled = false;

		foreach(AnimationState state in animation)
		{
			state.speed = 0.0f;
		}
		SendMessage("SetScript", false);

        gameObject.layer = 2;
        SetManagerScript(false);

        Sprite [] arrSprite = GetComponentsInChildren<Sprite>();
        foreach(Sprite sSprite in arrSprite)
        {
            sSprite.Hide(true);
            sSprite.enabled = false;
            if(sSprite.collider)
            {
                sSprite.collider.enabled = false;
                sSprite.gameObject.layer = 2;
            }
        }

        // The second pass covers colliders on any child transform, including this object itself
        // and children without a Sprite.
        Transform [] arrTransform = GetComponentsInChildren<Transform>();
        foreach(Transform t in arrTransform)
        {
            if(t.collider)
            {
                t.collider.enabled = false;
                t.gameObject.layer = 2;
            }
        }

        m_bHide = true;
    }

    public bool GetDead()
    {
        return m_bDie;
    }

    /// <summary>
    /// Reverses Hide. It restores animation speed 1 and reapplies the Hellgate speed, re-enables
    /// scripts, sprites and colliders on layer 0, plays a jump sound for jumping movers, and clears
    /// m_bHide so Update moves on to the fade-in.
    /// </summary>
    public virtual void Show()
    {
		foreach(AnimationState state in animation)
		{
			state.speed = 1.0f;
		}
		SetAniTime();

		SendMessage("SetScript", true);

        gameObject.layer = 0;
        if(m_zMove == ZOMBIE_MOVE.MOVE_JUMP || m_zMove == ZOMBIE_MOVE.MOVE_ONEJUMP)
        {
            JumpSound();
        }

        Sprite [] arrSprite = GetComponentsInChildren<Sprite>();
        foreach(Sprite sSprite in arrSprite)
        {
            // Sprites are unhidden only if View(true) was not requested earlier.
            if(m_bView == false)
                sSprite.Hide(false);

            sSprite.enabled = true;
            if(sSprite.collider)
            {
                sSprite.collider.enabled = true;
                sSprite.gameObject.layer = 0;
            }
        }

        Transform [] arrTransform = GetComponentsInChildren<Transform>();
        foreach(Transform t in arrTransform)
        {
            if(t.collider)
            {
                t.collider.enabled = true;
                t.gameObject.layer = 0;
            }
        }

        m_bHide = false;
    }

    /// <summary>
    /// Marks the end of movement and switches to the attack clip unless the zombie is dead; from
    /// then on, Update calls Attack every frame.
    /// </summary>
    public virtual void SetMoveEnd()
    {
        m_bMoveEnd = true;
        if(m_bDie == false)
            animation.Play(m_strAniAttack);
    }

    protected virtual void SetMoveResPawn( ZOMBIE_MOVE MoveType )
    {
        // The movement type comes from m_iTempMove; the mapping from type to component below is
        // the same as in SetMove.
        m_zMove = (ZOMBIE_MOVE)m_iTempMove;
        DefaultAnimation();

        // Each case adds the movement component by name and sends it OnStart; the side movers also
        // receive SetDir, false for left and true for right.
        switch(m_zMove)
        {
            case ZOMBIE_MOVE.MOVE_BASE:
            case ZOMBIE_MOVE.MOVE_WARP:
                m_strScript = "MoveDirectScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_LEFTSIDE:
                m_strScript = "MoveSideScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                gameObject.SendMessage("SetDir", false);
                break;
            case ZOMBIE_MOVE.MOVE_RIGHTSIDE:
                m_strScript = "MoveSideScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                gameObject.SendMessage("SetDir", true);
                break;
            case ZOMBIE_MOVE.MOVE_JUMP:
                m_strScript = "MoveJumpScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_ONEJUMP:
                m_strScript = "MoveOneShotScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_FLY:
                m_strScript = "MoveFlyScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_DOWN:
                m_strScript = "MoveDownScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_CHANGESPEED:
                m_strScript = "MoveSpeedChangeScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE:
                m_strScript = "MoveSideSpeedChangeScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                gameObject.SendMessage("SetDir", false);
                break;
            case ZOMBIE_MOVE.MOVE_ZOOZOOBUBBLESIDE:
                m_strScript = "MoveBubbleSideScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_ZOOZOOBUBBLEWAIT:
                m_strScript = "MoveBubbleWaitScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
        }
    }
    
    /// <summary>
    /// Records the movement type before calling DefaultAnimation, which reads m_zMove, so flying
    /// movers start on the default clip. It then adds the matching movement component and starts
    /// it; a type not listed here adds no component.
    /// </summary>
    protected virtual void SetMove( ZOMBIE_MOVE zMove )
    {
        m_zMove = zMove;
        DefaultAnimation();

        switch(m_zMove)
        {
            case ZOMBIE_MOVE.MOVE_BASE:
            case ZOMBIE_MOVE.MOVE_WARP:
                m_strScript = "MoveDirectScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_LEFTSIDE:
                m_strScript = "MoveSideScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                gameObject.SendMessage("SetDir", false);
                break;
            case ZOMBIE_MOVE.MOVE_RIGHTSIDE:
                m_strScript = "MoveSideScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                gameObject.SendMessage("SetDir", true);
                break;
            case ZOMBIE_MOVE.MOVE_JUMP:
                m_strScript = "MoveJumpScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_ONEJUMP:
                m_strScript = "MoveOneShotScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_FLY:
                m_strScript = "MoveFlyScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_DOWN:
                m_strScript = "MoveDownScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_CHANGESPEED:
                m_strScript = "MoveSpeedChangeScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE:
                m_strScript = "MoveSideSpeedChangeScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                // The speed-changing side mover is always started with SetDir(false).
                gameObject.SendMessage("SetDir", false);
                break;
            case ZOMBIE_MOVE.MOVE_ZOOZOOBUBBLESIDE:
                m_strScript = "MoveBubbleSideScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            case ZOMBIE_MOVE.MOVE_ZOOZOOBUBBLEWAIT:
                m_strScript = "MoveBubbleWaitScript";
                gameObject.AddComponent(m_strScript);
                gameObject.SendMessage("OnStart");
                break;
            
        }
    }

    public virtual void SetAttackTime(float fTime)
    {
        m_fAttackTime = fTime;
    }

    public virtual void SetAttackDamage(int iAttackDamage)
    {
        m_fAttackDamage = iAttackDamage;
    }

    /// <summary>
    /// Applies the Hellgate reduction again to the stored m_fTempSpeed and resends it. For example,
    /// 10 in HELL mode becomes 8 after SetMoveSpeed and 6.4 after this call.
    /// </summary>
    public virtual void SetMoveSpeedRespawn(float fMoveSpeed)
    {
        if(GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
        {
            if(ZombieManagerScript.HellgateMode == HELLGATEMODE.NORMAL)
            {
            }
            else if(ZombieManagerScript.HellgateMode == HELLGATEMODE.NIGHTMARE)
            {
                m_fTempSpeed = m_fTempSpeed - (m_fTempSpeed * 0.1f);
            }
            else if(ZombieManagerScript.HellgateMode == HELLGATEMODE.HELL)
            {
                m_fTempSpeed = m_fTempSpeed - (m_fTempSpeed * 0.2f);
            }
            else if(ZombieManagerScript.HellgateMode == HELLGATEMODE.INFERNO)
            {
                m_fTempSpeed = m_fTempSpeed - (m_fTempSpeed * 0.3f); 
            }
        }

        SendMessage("SetSpeed", m_fTempSpeed);
    }

    /// <summary>
    /// Stores the speed and cuts it by 10%, 20% or 30% in the NIGHTMARE, HELL and INFERNO Hellgate
    /// modes, so 10 becomes 7 in INFERNO. NORMAL and non-Hellgate modes keep it unchanged, and the
    /// result is sent to the movement component with SetSpeed.
    /// </summary>
    public virtual void SetMoveSpeed(float fMoveSpeed)
    {
        m_fTempSpeed = fMoveSpeed;

        if(GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
        {
            if(ZombieManagerScript.HellgateMode == HELLGATEMODE.NORMAL)
            {
            }
            else if(ZombieManagerScript.HellgateMode == HELLGATEMODE.NIGHTMARE)
            {
                m_fTempSpeed = m_fTempSpeed - (m_fTempSpeed * 0.1f);
            }
            else if(ZombieManagerScript.HellgateMode == HELLGATEMODE.HELL)
            {
                m_fTempSpeed = m_fTempSpeed - (m_fTempSpeed * 0.2f);
            }
            else if(ZombieManagerScript.HellgateMode == HELLGATEMODE.INFERNO)
            {
                m_fTempSpeed = m_fTempSpeed - (m_fTempSpeed * 0.3f); 
            }
        }

        SendMessage("SetSpeed", m_fTempSpeed);
    }

    public virtual void SetEndZombieLine( float fEndZombieLine )
    {
        END_ZOMBIE_LINE = fEndZombieLine;
    }

    public virtual void SetPosZ( float fPosZ )
    {
    }

    /// <summary>
    /// Only queues the colour; ChangeColor writes it to the sprite in LateUpdate.
    /// </summary>
    protected void SetColor(Color cColor)
    {
		m_bChangeColor = true;
        m_cColor = cColor;
    }

    /// <summary>
    /// Copies the sprite's current colour so that only the alpha changes.
    /// </summary>
    protected void SetAlpha(float fAlpha)
    {
		m_bChangeColor = true;
        m_cColor = m_sprite.color;
        m_cColor.a = fAlpha;
    }

    protected void SetEndLine(float fEnd)
    {
        END_ZOMBIE_LINE = fEnd;
    }
 
    protected void SetiD(int iId)
    {
        m_iId = iId;
    }

    protected void SetGroup(ZOMBIEGROUP eGroup)
    {
        m_iGroup = eGroup;
    }

    protected void SetManager(ZombieManagerScript objManager)
    {
        m_sZombieManager = objManager;
    }
    
    /// <summary>
    /// Plays the death and removes the zombie. The object and its first child move to layer 2 so
    /// they take no further hits, and a headshot clip or a random death clip plays. If the zombie
    /// was still moving, SetScript(false) stops the movement script. The manager is told 0.1 s
    /// later, and the object is destroyed 1 s after that.
    /// </summary>
    public virtual IEnumerator DeadZombie( bool bHeadShot, bool bComboShot = false)
    {
        gameObject.layer = 2;
        if(transform.GetChildCount() > 0)
            transform.GetChild(0).gameObject.layer = 2;

        animation.Stop();
        if(bHeadShot)
        {
            animation.Play(m_strAniHeadShotDie);
        }
        else
        {
			// The integer RandomRange excludes its maximum, so any index of m_strAniDie can be
			// picked; body deaths need at least one entry.
			int iRandDie = Random.RandomRange(0, m_strAniDie.Length);
            animation.Play(m_strAniDie[iRandDie]);
        }

        if(m_bMoveEnd == false)
            SendMessage("SetScript", false);

		yield return new WaitForSeconds(0.1f);
        m_sZombieManager.ZombieDead(bHeadShot, bComboShot);

		yield return new WaitForSeconds(1.0f);
        Destroy (gameObject);
    }

    protected void SetUser(GameObject objUser)
    {
        m_objUser = objUser;
        m_sUser = m_objUser.GetComponent<FpsManagerScript>();
    }
    /// <summary>
    /// Hands the damage, the current position and the group to the user's Damage.
    /// </summary>
    protected void AttackUser()
    {
        m_sUser.Damage(m_fAttackDamage, transform.position, m_iGroup);
    }

    public void JumpSound()
    {
        if(0 < m_arrSndJump.Length)
        {
            int iRand = Random.RandomRange(0, m_arrSndJump.Length);
            audio.clip = m_arrSndJump[iRand];
            audio.Play();
        }
    }

    /// <summary>
    /// Does nothing once dead and tells speed-changing movers to change speed. It then removes
    /// fDamage × PERCENT_HEADSHOT; strictly below zero kills with a headshot death, while exactly
    /// zero still leaves the zombie alive with a recoil and the headshot sound.
    /// </summary>
    public virtual void HeadShot(float fDamage)
    {
        if(m_bDie)
            return;

        if(m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEED || m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE)
            SendMessage("ChangeSpeed");

        Energy -= fDamage * PERCENT_HEADSHOT;
        if(0 > Energy)
        {
            ProcessDie(true);
        }
        else
        {
            StartDamage();
            audio.clip = sndHitHeadShot;
            audio.Play();
        }
    }

    public void SetHeadShot(bool bHeadShot)
    {
        m_bHeadShot = bHeadShot;
    }

    /// <summary>
    /// Returns false without touching Energy when the zombie is dead, hidden, or a ZOMBIE_DEFENSE2
    /// zombie hit without the iron bullet. Otherwise it subtracts the damage and returns true,
    /// including when the hit kills.
    /// </summary>
    public virtual bool Damage(float fDamage)
    {
        if(m_bDie)
            return false;

        if(m_bHide)
            return false;

        if(m_iGroup == ZOMBIEGROUP.ZOMBIE_DEFENSE2)
        {
            if(m_bIronBullet == false)
                return false;
        }
       
        if(m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEED || m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE)
            SendMessage("ChangeSpeed");

        Energy -= fDamage;
        if(0 > Energy)
        {
            // The death animation type comes from the m_bHeadShot flag set through SetHeadShot.
            ProcessDie(m_bHeadShot);
        }
        else
        {
            StartDamage();
            audio.clip = sndHitBody;
            audio.Play();
        }

        return true;
    }

    public virtual void ProcessDie( bool bHead )
    {
        // The m_bDie guard makes the death sound and coroutine run only once, even if several hits
        // land below zero.
        if( 0 > Energy && m_bDie == false )
        {
            m_bDie = true;
            audio.clip = sndDie;
            audio.Play();
            EndDamageView();

            StartCoroutine(DeadZombie(bHead));
        }
    }

    protected void ChangeColor()
    {
        if(m_bChangeColor == true)
        {
            m_sprite.SetColor(m_cColor);
        }
    }

    /// <summary>
    /// Restarts the hit recoil. Without a sprite it returns early, so a hit has no visual effect.
    /// Any running recoil is reset first, then the sprite's x offset is set to m_fDamageMove
    /// outright rather than added to the base.
    /// </summary>
    protected void StartDamage()
    {
        if(m_sprite == false)
            return;

        EndDamageView();

        m_bDamage = true;
        Vector3 vOffset = m_vOffSetBase;
        vOffset.x = m_fDamageMove;
        m_sprite.SetOffset(vOffset);
    }

    /// <summary>
    /// Runs the hit recoil. Each frame the offset's distance from zero shrinks by
    /// m_fDamageMoveDecrease × deltaTime, its sign flips whenever it was positive, and the sprite
    /// is tinted red. For example, x = 0.1 with a decrease of 1 and a frame of 0.02 gives -0.08,
    /// then 0.06, so the sprite shakes as it settles.
    /// </summary>
    public virtual void ViewDamage()
    {
        if(m_bDamage == true)
        {
            Vector3 vOffSet = m_sprite.offset;
            float fDistX = Mathf.Abs(vOffSet.x);
            fDistX -= Time.deltaTime * m_fDamageMoveDecrease;
            if(0 < vOffSet.x)
                fDistX *= -1;

            vOffSet.x = fDistX;
            m_sprite.SetOffset(vOffSet);
			m_sprite.SetColor(Color.red);
			
            // Once the offset lies strictly inside ±m_fDamageMoveEnd, the recoil ends; the single
            // & evaluates both comparisons and gives the same result as &&.
            if(m_fDamageMoveEnd > vOffSet.x & -m_fDamageMoveEnd < vOffSet.x)
            {
                EndDamageView();
            }
        }
    }

    /// <summary>
    /// Resets the base offset and rewrites m_cColor, which removes the red hit tint.
    /// </summary>
    protected void EndDamageView()
    {
        m_bDamage = false;
        if(m_sprite)
        {
            m_sprite.SetOffset(m_vOffSetBase);
            m_sprite.SetColor(m_cColor);
        }
    }

    /// <summary>
    /// Fades the zombie in. Until ALPHA_TIME the alpha is m_fTime / ALPHA_TIME; on a later frame it
    /// is set to exactly 1 once; after that the colour queue is cleared and the fade stops for
    /// good.
    /// </summary>
    protected void Appearance()
    {
        if( m_bAppearance == false)
            return;

        Color cColor = m_sprite.color;
        if(ALPHA_TIME > m_fTime )
        {
            cColor.a = m_fTime / ALPHA_TIME;
            SetColor(cColor);           
        }
        else if( 1 > cColor.a)
        {
            cColor.a = 1;
            SetColor(cColor);
        }
        else
        {
			m_bChangeColor = false;
            m_bAppearance = false;
        }
    }

    /// <summary>
    /// Runs after Update. ChangeColor comes after ViewDamage, so while a colour is queued it
    /// replaces the red hit tint in the same frame.
    /// </summary>
    public virtual void LateUpdate()
    {
        if(m_bOn == false)
            return;

        if(m_sprite)
            m_sprite.SetLeftPixel();
        
        ViewDamage();
        ChangeColor();
    }

    /// <summary>
    /// While hidden, the zombie only waits for the manager's clock and calls Show. Once visible, it
    /// advances the fade timer and attacks after movement has ended.
    /// </summary>
    public virtual void Update()
    {
        if(m_bOn == false )
            return;

        if (m_bHide)
        {
            if( m_sZombieManager.GetZombieTiem() > m_fViewTime )
            {
                Show();
            }
            return;
        }

        m_fTime += Time.deltaTime;
        Appearance();

        if(m_bMoveEnd)
            Attack();
    }

    /// <summary>
    /// Adds frame time and restarts the attack clip each time the total passes m_fAttackTime; with
    /// 2 s, the clip replays roughly every 2 seconds.
    /// </summary>
    public virtual void Attack()
    {
        if(m_bDie)
            return;

        m_fWaitTimeAttack += Time.deltaTime;
        if( m_fAttackTime < m_fWaitTimeAttack)
        {
            animation.Stop();
            animation.Play(m_strAniAttack);
            m_fWaitTimeAttack = 0.0f;
        }
    }

    public void SetJumpAni(int iId)
    {
        // Ids at or above the number of jump clips are ignored.
        if(m_strAniJump.Length > iId)
            animation.Play(m_strAniJump[iId]);
    }

    /// <summary>
    /// Damage of 50000 or more is divided by 100 in place, so 80000 becomes 800; smaller values
    /// pass through unchanged.
    /// </summary>
    public void SetBossBombDamage(ref float fDamage)
    {
        if(fDamage >= 50000.0f)
            fDamage /= 100.0f;
    }

    /// <summary>
    /// Flying movers, and zombies whose movement has ended, play the default clip; all others play
    /// the move clip.
    /// </summary>
    public void DefaultAnimation()
    {
        if(m_zMove == ZOMBIE_MOVE.MOVE_FLY)
        {
            animation.Play(m_strAniDefault);
        }
        else if(m_bMoveEnd)
        {
            animation.Play(m_strAniDefault);
        }
        else
        {
            animation.Play(m_strAniMove);
        }
    }
}
