using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class GameClassTests
{
	readonly ITestOutputHelper m_out;
	public GameClassTests(ITestOutputHelper o) { m_out = o; }

	[Fact]
	public void Explore()
	{
		TestEnv.Fresh();
		Player.Tables.Register();
		var sw = System.Diagnostics.Stopwatch.StartNew();
		int frames = 0;
		for (int st = 1; st <= 2; st++) {
		Engine.Reset();
		GameManager.instance.Set = 2; GameManager.instance.Stage = st;
		int n = Regex.Matches(((TextAsset)Resources.Load("Scripts/Game/Set2/Stage" + st)).text, "<Zombie>").Count;
		Engine.LoadFirstScene("Game1");
		GameObject zm = Engine.FindActive("ZombieManager");
		int i = 0;
		for (; i < 600 && zm.GetComponentsInChildren<ZombieScript>().Length < n; i++) Engine.Step();
		frames += i;
		m_out.WriteLine(string.Join(", ", Engine.SceneObjects().Where(g => g.GetComponents(typeof(MonoBehaviour)).Length > 0).Select(g => g.name + ":" + string.Join("/", g.GetComponents(typeof(MonoBehaviour)).Select(c => c.GetType().Name + (((Behaviour)c).enabled ? "" : "(off)"))))));
		m_out.WriteLine(st + " zombies " + zm.GetComponentsInChildren<ZombieScript>().Length + " of " + n + " after " + i + " exc " + Engine.s_listException.Count);
		foreach (Exception e in Engine.s_listException.Take(2)) m_out.WriteLine(e.ToString());
		}
		m_out.WriteLine("ms " + sw.ElapsedMilliseconds + " frames " + frames);
	}
}
