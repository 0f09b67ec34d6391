// Stand-in for the Unity player: the host's part. It registers the scene and prefab tables, starts the
// game-server stand-in and points the scripts at it, loads the first scene, and carries out the commands
// a user types: frames N, tap NAME, aim NAME, touch X Y [FRAMES], drag X Y DX DY [STEPS],
// drag NAME DX DY [STEPS], key NAME, pause, resume (the app going to the background and back),
// gui LABEL (press an OnGUI button), answer BUTTON (answer the open alert, Facebook dialog or Twitter
// sign-in), scene [NAME], dump, quit. NAME is an object's name or a path of names,
// ancestors first, split at '/' (Slot6/Store_Buy); NAME#N is the N-th such object in dump order.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Player
{
	public sealed class Host : IDisposable
	{
		global::GameServer m_server;
		bool m_bAccountSent;

		// dataFolder keeps PlayerPrefs and the server's state; null makes a fresh one.
		public Host(string dataFolder)
		{
			if (dataFolder != null) PlayerPrefs.Folder = dataFolder;
			m_server = new global::GameServer(System.IO.Path.Combine(PlayerPrefs.Folder, "server"));
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", m_server.Start(0));
			Engine.Reset();
			Tables.Register();
			Engine.LoadFirstScene(Tables.FIRST_SCENE);
		}

		public bool quit { get { return Engine.s_bQuit; } }

		// Runs one command and gives what it prints.
		public string Run(string line)
		{
			string[] parts = line.Trim().Split(new[] { ' ' }, 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			switch (parts[0])
			{
				case "frames":
					Frames(int.Parse(arg));
					return Application.loadedLevelName;
				case "tap":
					GameObject target = Touched(arg);
					if (target == null) return "no active object named " + arg;
					Input.Tap(target);
					Frames(2);
					return "tapped " + arg;
				case "aim":
					GameObject aimed = Touched(arg);
					if (aimed == null) return "no active object named " + arg;
					Input.Aim(aimed);
					return "aiming at " + arg;
				case "touch":
					string[] t = arg.Split(' ');
					int held = t.Length > 2 ? int.Parse(t[2]) : 1;
					Input.Hold(new Vector2(float.Parse(t[0]), float.Parse(t[1])), held);
					Frames(held + 1);
					return "touched " + t[0] + " " + t[1];
				case "drag":
					string[] d = arg.Split(' ');
					// From a point (X Y) or from the object NAME, which the drag then keeps hitting.
					float fX;
					int iAt = float.TryParse(d[0], out fX) ? 2 : 1;
					int steps = d.Length > iAt + 2 ? int.Parse(d[iAt + 2]) : 10;
					Vector2 delta = new Vector2(float.Parse(d[iAt]), float.Parse(d[iAt + 1]));
					GameObject dragged = iAt == 2 ? null : Touched(d[0]);
					if (iAt == 2) Input.Drag(new Vector2(fX, float.Parse(d[1])), delta, steps);
					else if (dragged == null) return "no active object named " + d[0];
					else Input.Drag(dragged, delta, steps);
					Frames(steps + 2);
					return "dragged";
				case "key":
					Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
					Frames(2);
					return "pressed " + arg;
				case "pause":
				case "resume":
					Engine.Pause(parts[0] == "pause");
					return parts[0] == "pause" ? "paused" : "resumed";
				case "gui":
					if (!GUI.s_listLabel.Contains(arg)) return "no GUI button " + arg;
					GUI.s_strPress = arg;
					Frames(2);
					return "pressed " + arg;
				case "answer":
					if (!EtceteraAndroidManager.Answer(arg) && !FacebookAndroid.Answer(arg) && !TwitterAndroid.Answer(arg)) return "no open dialog has the button " + arg;
					Frames(2);
					return "answered " + arg;
				case "scene":
					// With a name, that scene loads (Application.LoadLevel) at the end of a frame.
					if (arg != string.Empty)
					{
						Application.LoadLevel(arg);
						Frames(1);
					}
					return Application.loadedLevelName;
				case "dump":
					return Dump();
				case "quit":
					Engine.Quit();
					return "bye";
				case "":
					return string.Empty;
				default:
					return "commands: frames N, tap NAME, aim NAME, touch X Y [FRAMES], drag X Y DX DY [STEPS], drag NAME DX DY [STEPS], key NAME, pause, resume, gui LABEL, answer BUTTON, scene [NAME], dump, quit";
			}
		}

		// What a ray on the object arg names hits: with #N the N-th object the path names in dump order,
		// else the first active one whose collider is on; null when the ray would miss it.
		static GameObject Touched(string arg)
		{
			string[] parts = arg.Split('#');
			string[] path = parts[0].Split('/');
			int n = parts.Length > 1 ? int.Parse(parts[1]) : 0;
			foreach (GameObject go in Engine.SceneObjects())
			{
				Transform t = go.transform;
				int i = path.Length;
				while (i > 0 && t != null && t.name == path[i - 1]) { t = t.parent; i--; }
				if (i > 0) continue;
				bool bHit = go.activeInHierarchy && go.collider.enabled;
				if (n == 0 ? bHit : --n == 0) return bHit ? go : null;
			}
			return null;
		}

		public void Frames(int count)
		{
			for (int i = 0; i < count && !Engine.s_bQuit; i++)
			{
				Engine.Step();
				// The Android activity hands the device's account to Orientation once it runs, as
				// the device does at start-up (GAME_ACCOUNT, or a local one), and whether the other
				// game's app is installed (GAME_BUBBLE_APP, "True" or "False").
				GameObject orientation = m_bAccountSent ? null : Engine.FindActive("Orientation");
				if (orientation != null)
				{
					m_bAccountSent = true;
					orientation.SendMessage("SetAccountName", Environment.GetEnvironmentVariable("GAME_ACCOUNT") ?? "player@localhost");
					orientation.SendMessage("isAvailableIntent", Environment.GetEnvironmentVariable("GAME_BUBBLE_APP") ?? "False");
				}
			}
		}

		// The screen, in words: every object of the scene with its state and the text it shows, the labels
		// of the last OnGUI pass, and the notifications scheduled.
		public static string Dump()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("scene " + Application.loadedLevelName);
			foreach (GameObject go in Engine.SceneObjects())
				if (go.transform.parent == null) Dump(sb, go.transform, 0);
			foreach (string label in GUI.s_listLabel) sb.AppendLine("gui \"" + label.Replace("\n", "\\n") + "\"");
			foreach (string alarm in AndroidJavaObject.s_listAlarm) sb.AppendLine("notification " + alarm);
			return sb.ToString();
		}

		static void Dump(StringBuilder sb, Transform t, int depth)
		{
			GameObject go = t.gameObject;
			sb.Append(' ', depth * 2).Append(go.name).Append(go.activeInHierarchy ? "" : " (inactive)");
			// A renderer switched off (GameManager.SetView) leaves the object unseen.
			if (Array.Exists(go.GetComponents(typeof(Renderer)), c => !((Renderer)c).enabled)) sb.Append(" (hidden)");
			string text = Text(go);
			if (!string.IsNullOrEmpty(text)) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
			sb.AppendLine();
			foreach (Transform child in t) Dump(sb, child, depth + 1);
		}

		public static string Text(GameObject go)
		{
			foreach (Component c in go.GetComponents(typeof(Component)))
			{
				if (c is ExText && ((ExText)c).text != null) return ((ExText)c).text;
				if (c is TextMesh && ((TextMesh)c).text != string.Empty) return ((TextMesh)c).text;
			}
			return null;
		}

		public void Dispose() { m_server.Stop(); }
	}

	public static class Program
	{
		public static int Main(string[] args)
		{
			using (Host host = new Host(Environment.GetEnvironmentVariable("GAME_DATA_DIR")))
			{
				string line;
				while (!host.quit && (line = Console.ReadLine()) != null)
					Console.WriteLine(host.Run(line));
			}
			return 0;
		}
	}
}
