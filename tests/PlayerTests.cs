using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// Runs the player as a user does: a process of its own, commands on standard input.
public class PlayerTests
{
	public static string Play(string folder, params string[] commands)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"));
		info.RedirectStandardInput = info.RedirectStandardOutput = info.RedirectStandardError = true;
		info.Environment["GAME_DATA_DIR"] = folder;
		info.Environment["GAME_QUIET"] = "1";
		info.Environment.Remove("GAME_SERVER_URL");
		info.Environment.Remove("GAME_DEVICE_ID");
		using (Process p = Process.Start(info))
		{
			// The scripts' errors (stderr) come back with the screen's output.
			System.Threading.Tasks.Task<string> errors = p.StandardError.ReadToEndAsync();
			p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			Assert.True(p.WaitForExit(120000));
			return output + errors.Result;
		}
	}

	public static string NewFolder() { return Path.Combine(Path.GetTempPath(), "gameplay-" + Guid.NewGuid().ToString("N")); }

	[Fact]
	public void PlayerStartsTheGameAtTheTitleAndLogsIn()
	{
		string folder = NewFolder();
		string output = Play(folder, "frames 400", "scene", "dump");
		Assert.Contains("scene Title", output);
		Assert.Contains("btnCampaignMode", output);
		Assert.DoesNotContain("Error:", output);
		string state = File.ReadAllText(Path.Combine(folder, "server", "GameServerState.json"));
		Assert.Contains("standin-device-0001", state);
		// The run ends with quit, which logs the player out.
		Assert.Contains("\"m_bLoggedIn\":false", state);
	}
}
