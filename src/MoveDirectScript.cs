using UnityEngine;

/// <summary>
/// Zombie mover that ZombieScript adds by name (SetMove, SetMoveResPawn): walks straight toward the
/// player, z falling at the speed SetSpeed gives, and calls the zombie's SetMoveEnd once it reaches
/// the zombie's END_ZOMBIE_LINE, then stops. The other movers derive from it and change Move.
/// </summary>
public class MoveDirectScript : MonoBehaviour
{
    protected ZombieScript m_sZombie;
    protected float m_fSpeed;
    protected float m_fWaitTime;
    protected float m_fTime;
    protected float m_fBaseY;
    protected bool m_bPause;
    protected bool m_bMoveEnd;

    protected virtual void OnStart()
    {
        m_sZombie = GetComponent<ZombieScript>();
        m_fBaseY = transform.position.y;
    }

    /// <summary>
    /// The zombie's Hide, Show and DeadZombie switch the mover off and on through this.
    /// </summary>
    protected void SetScript(bool bOn)
    {
        enabled = bOn;
    }

    protected void SetSpeed(float fSpeed)
    {
        m_fSpeed = fSpeed;
    }

    protected void SetWaitTime(float fWaitTime)
    {
        m_fWaitTime = fWaitTime;
    }

    protected void SetPause(bool bPause)
    {
        m_bPause = bPause;
    }

    protected void Update()
    {
        if (m_bPause || m_bMoveEnd)
            return;

        // In the hell gate zombies speed up with HELLGATE_ADDSPEED, as the manager's zombie clock.
        float fTime = Time.deltaTime;
        if (GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
            fTime *= GameSet.instance.HELLGATE_ADDSPEED;

        // Stands still for the wait time first.
        m_fTime += fTime;
        if (m_fWaitTime > m_fTime)
            return;

        Vector3 vPos = transform.position;
        Move(ref vPos, fTime);
        if (m_sZombie.END_ZOMBIE_LINE >= vPos.z)
        {
            vPos.z = m_sZombie.END_ZOMBIE_LINE;
            vPos.y = m_fBaseY;
            m_bMoveEnd = true;
        }
        transform.position = vPos;

        if (m_bMoveEnd)
            m_sZombie.SetMoveEnd();
    }

    protected virtual void Move(ref Vector3 vPos, float fTime)
    {
        vPos.z -= m_fSpeed * fTime;
    }
}
