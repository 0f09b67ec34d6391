// Stand-in for the BuildParameters namespace of the build pipeline: GameSetting imports it and uses
// nothing of it.
namespace BuildParameters
{
	internal static class Imported { }
}
