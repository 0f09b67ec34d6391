using UnityEngine;

/// <summary>
/// After the wait time (SetWaitTime) makes one jump from where it starts to the end line.
/// </summary>
public class MoveOneShotScript : MoveJumpScript
{
    private float m_fStartZ;

    protected override void OnStart()
    {
        base.OnStart();
        m_fStartZ = transform.position.z;
    }

    protected override void Move(ref Vector3 vPos, float fTime)
    {
        vPos.z -= m_fSpeed * fTime;
        vPos.y = JumpY((m_fStartZ - vPos.z) / (m_fStartZ - m_sZombie.END_ZOMBIE_LINE));
    }
}
