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
}
