/// <summary>
/// Walks toward the player; the first hit (ChangeSpeed, sent on every hit) makes it CHANGE_RATE
/// times faster.
/// </summary>
public class MoveSpeedChangeScript : MoveDirectScript
{
    public const float CHANGE_RATE = 2.0f;
    private bool m_bChange;

    protected void ChangeSpeed()
    {
        if (m_bChange)
            return;

        m_bChange = true;
        m_fSpeed *= CHANGE_RATE;
    }
}
