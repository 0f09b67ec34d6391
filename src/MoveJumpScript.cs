using UnityEngine;

/// <summary>
/// Hops toward the player: each hop lasts JUMP_TIME and rises JUMP_HEIGHT above the start height.
/// Every new hop plays the zombie's jump clip and sound.
/// </summary>
public class MoveJumpScript : MoveDirectScript
{
    public const float JUMP_TIME = 0.6f;
    public const float JUMP_HEIGHT = 0.5f;
    private float m_fJump;

    protected override void Move(ref Vector3 vPos, float fTime)
    {
        base.Move(ref vPos, fTime);

        m_fJump += fTime;
        if (JUMP_TIME < m_fJump)
        {
            m_fJump -= JUMP_TIME;
            m_sZombie.SetJumpAni(0);
            m_sZombie.JumpSound();
        }
        vPos.y = JumpY(m_fJump / JUMP_TIME);
    }

    /// <summary>
    /// Height on the arc for a rate from 0 (take-off) to 1 (landing).
    /// </summary>
    protected float JumpY(float fRate)
    {
        return m_fBaseY + JUMP_HEIGHT * 4.0f * fRate * (1.0f - fRate);
    }
}
