/// <summary>
/// Bubble zombie floating toward the player from side to side; it gets no SetDir, so it starts to
/// the right.
/// </summary>
public class MoveBubbleSideScript : MoveSideScript
{
}
