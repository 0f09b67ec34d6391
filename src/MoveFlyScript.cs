using UnityEngine;

/// <summary>
/// Flies toward the player at the height (world y) SetFlyHeight gives.
/// </summary>
public class MoveFlyScript : MoveDirectScript
{
    protected void SetFlyHeight(float fFlyHeight)
    {
        m_fBaseY = fFlyHeight;
    }

    protected override void Move(ref Vector3 vPos, float fTime)
    {
        base.Move(ref vPos, fTime);
        vPos.y = m_fBaseY;
    }
}
