/// <summary>
/// Bubble zombie that hovers where it appears for WAIT_TIME, then floats toward the player.
/// </summary>
public class MoveBubbleWaitScript : MoveDirectScript
{
    public const float WAIT_TIME = 2.0f;

    protected override void OnStart()
    {
        base.OnStart();
        m_fWaitTime = WAIT_TIME;
    }
}
