/*
 * A ranged zombie that, once its movement ends, replays the attack clip every m_fTargetAttackTime
 * seconds. Throw either spawns a projectile from m_objWeapon aimed at the user, or, when
 * m_bThrowZombie is set, spawns and configures a one-jump zombie under the manager and counts it.
 * Timed attacks stop after the count passes MAX_THROW_ZOMBIE.
 */
using UnityEngine;

public class ZombieThrowScript : ZombieScript 
{
    public const int MAX_THROW_ZOMBIE = 10;
    public float m_fTargetAttackTime;
    public GameObject m_objWeapon;
    public bool m_bThrowZombie;
    public AudioClip m_sndThrow;
    private int m_iThrowZombie;

    public override void Start()
    {
        // Here m_fAttackTime is the elapsed-time accumulator, not the interval, and the empty
        // SetAttackTime override keeps outside callers from changing it.
        m_fAttackTime = 0.0f;
    }

    public override void SetMoveEnd()
    {
        m_bMoveEnd = true;
        // Attacks at once on arrival instead of waiting for the first interval.
        Attack();
    }

    public override void Show()
    {
        base.Show();
        audio.PlayOneShot(m_sndThrow);
    }

    public override void SetAttackTime(float fTime)
    {
    }

    public override void SetPosZ( float fPosZ )
    {
        END_ZOMBIE_LINE = fPosZ;
    }

    public override void Attack()
    {
        if(m_bDie)
            return;
        
        animation.Play(m_strAniAttack);
    }

    protected void Throw()
    {
        if(m_bThrowZombie)
        {
            AttackZombie();
            m_iThrowZombie++;
        }
        else
        {
            GameObject objCreate = (GameObject)GameObject.Instantiate( m_objWeapon, transform.position, m_objWeapon.transform.rotation);
            objCreate.SendMessage("SetTarget", m_objUser);
            objCreate.SendMessage("SetAttack", m_fAttackDamage);
            // The projectile's renderer is disabled when View(true) was requested.
            objCreate.renderer.enabled = !m_bView;
        }
    }

    /// <summary>
    /// Spawns a zombie at the weapon prefab's position but with this zombie's x, parented to the
    /// manager. It configures the new zombie through the same setter messages, with zero wait and
    /// view time and no hiding, and then sends RespawnZombie with 1 to the manager.
    /// </summary>
    protected void AttackZombie()
    {
        Vector3 vSpawnPos = m_objWeapon.transform.position;
        vSpawnPos.x = transform.position.x;

        GameObject objCreate = (GameObject)GameObject.Instantiate(m_objWeapon, vSpawnPos, m_objWeapon.transform.rotation);
        objCreate.transform.parent = m_sZombieManager.gameObject.transform;
        objCreate.SendMessage("SetManager", m_sZombieManager);
        objCreate.SendMessage("SetiD", 1);
        objCreate.SendMessage("SetMove", ZOMBIE_MOVE.MOVE_ONEJUMP);
        objCreate.SendMessage("SetOrganic", m_iOrganic);
        objCreate.SendMessage("SetUser", m_objUser);
        objCreate.SendMessage("SetSpeed", 8.0f);
        objCreate.SendMessage("SetWaitTime", (object)0.0f);
        objCreate.SendMessage("ViewTime", (object)0.0f);
        objCreate.SendMessage("ViewOrganic", m_iOrganic);
        objCreate.SendMessage("SetHide", false);
        objCreate.SendMessage("View", m_bView);
        m_sZombieManager.SendMessage("RespawnZombie", 1);
    }

    public override void Update()
    {
        if(m_bOn == false )
            return;

        if (m_bHide)
        {
            if ( m_sZombieManager.GetZombieTiem() > m_fViewTime )
            {
                Show();
            }
            return;
        }

        m_fTime += Time.deltaTime;
        Appearance();

        if(m_bMoveEnd)
        {
            // The count is checked with a strict greater-than, so timed attacks continue through a
            // count of 10 and stop once it reaches 11.
            if(MAX_THROW_ZOMBIE < m_iThrowZombie)
                return;

            m_fAttackTime += Time.deltaTime;
            if( m_fTargetAttackTime < m_fAttackTime)
            {
                m_fAttackTime = 0.0f;
                Attack();
            }

            return;
        }
    }
}
