using UnityEngine;

/// <summary>
/// Walks toward the player while drifting sideways, turning back at GameSet.MAX_SIDE. SetDir picks
/// the first way: false for left, true for right.
/// </summary>
public class MoveSideScript : MoveDirectScript
{
    public const float SIDE_SPEED = 0.5f;
    protected float m_fDirX = 1.0f;

    protected void SetDir(bool bRight)
    {
        m_fDirX = bRight ? 1.0f : -1.0f;
    }

    protected override void Move(ref Vector3 vPos, float fTime)
    {
        base.Move(ref vPos, fTime);

        vPos.x += m_fDirX * SIDE_SPEED * fTime;
        if (GameSet.MAX_SIDE < Mathf.Abs(vPos.x))
        {
            GameSet.instance.CheckZombieSide(ref vPos);
            m_fDirX *= -1.0f;
        }
    }
}
