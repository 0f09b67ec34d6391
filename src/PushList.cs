
/// <summary>
/// Ids of the local notifications the game schedules (GameSetting.SetPush, SetPushDaily).
/// </summary>
public static class PushList
{
	public const int STAMINA = 0;
	public const int DAILYREWARD = 1;
}
