using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestEnv
{
	// A fresh start: an empty scene at time zero and PlayerPrefs in a new temporary folder.
	public static string Fresh()
	{
		string folder = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		PlayerPrefs.Folder = folder;
		Engine.Reset();
		return folder;
	}

	// The game-server stand-in on a free port, with the scripts' requests pointed at it.
	public static GameServer Server(string folder)
	{
		GameServer server = new GameServer(Path.Combine(folder, "server"));
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Start(0));
		return server;
	}

	public static void FramesUntil(Func<bool> done, int max)
	{
		for (int i = 0; i < max && !done(); i++) Engine.Step();
		Assert.True(done(), "not reached in " + max + " frames");
	}
}
