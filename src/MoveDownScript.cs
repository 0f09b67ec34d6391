using UnityEngine;

/// <summary>
/// Comes down from DOWN_HEIGHT above its start point at its speed, then walks toward the player.
/// </summary>
public class MoveDownScript : MoveDirectScript
{
    public const float DOWN_HEIGHT = 2.0f;
    private float m_fDown = DOWN_HEIGHT;

    protected override void Move(ref Vector3 vPos, float fTime)
    {
        if (0.0f < m_fDown)
        {
            m_fDown = Mathf.Max(0.0f, m_fDown - m_fSpeed * fTime);
            vPos.y = m_fBaseY + m_fDown;
            return;
        }

        base.Move(ref vPos, fTime);
    }
}
