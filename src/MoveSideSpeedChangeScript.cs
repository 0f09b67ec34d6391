/// <summary>
/// Side mover whose first hit (ChangeSpeed, sent on every hit) makes it CHANGE_RATE times faster
/// toward the player.
/// </summary>
public class MoveSideSpeedChangeScript : MoveSideScript
{
    private bool m_bChange;

    protected void ChangeSpeed()
    {
        if (m_bChange)
            return;

        m_bChange = true;
        m_fSpeed *= MoveSpeedChangeScript.CHANGE_RATE;
    }
}
