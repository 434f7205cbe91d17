using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine player's part: loads the first scene, then reads commands, one a line, from
/// standard input until it ends or the activity's exit is called.
/// </summary>
public class Player {
	public Player (bool flash, bool gameCenter) {
		Scenes.Register(flash);
		// Set before Engine.Start, so it is in place whenever mobilecomm starts.
		AndroidJavaObject.gameCenterInstalled = gameCenter;
		Engine.Start("start");
	}

	public static void Main (string[] args) {
		Player player = new Player(args.Contains("--flash"), args.Contains("--gamecenter"));
		string line;
		while (!Engine.Exited && (line = Console.ReadLine()) != null) player.Command(line);
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under any machine locale.
	/// </summary>
	static float F (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public void Command (string line) {
		// Empty entries are dropped, so repeated spaces do no harm. A missing argument throws
		// IndexOutOfRangeException.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0]) {
			case "run":
				// Stops early once the engine has exited.
				for (int i = int.Parse(w[1]); i > 0 && !Engine.Exited; i--) Engine.Frame();
				break;
			case "touch": Input.TouchDown(F(w[1]), F(w[2])); break;
			case "drag": Input.Drag(F(w[1]), F(w[2])); break;
			case "lift": Input.Lift(); break;
			case "click": Input.Click(F(w[1]), F(w[2])); break;
			// The axis name may be two words, as in "axis Mouse X 0.3". The value is always the
			// last word.
			case "axis": Input.SetAxis(w[1] + (w.Length > 3 ? " " + w[2] : ""), F(w[w.Length - 1])); break;
			case "key": Input.Hold(w[1]); break;
			case "release": Input.Release(w[1]); break;
			case "send":
				// At most four parts, so the message argument may contain spaces. Without one,
				// SendMessage gets null.
				string[] s = line.Split(new[] { ' ' }, 4);
				Engine.Run(() => GameObject.Find(s[1]).SendMessage(s[2], s.Length > 3 ? s[3] : null));
				break;
			case "host":
				string[] h = line.Split(new[] { ' ' }, 3);
				// Keeps the rest of the line, spaces included. A bare key stores an empty string.
				Flash.ActionScript.page[h[1]] = h.Length > 2 ? h[2] : "";
				break;
			case "screen":
				foreach (string shown in Engine.Shown()) Console.WriteLine(shown);
				Console.WriteLine("level " + Engine.Level);
				// The player comes first, then the enemies. Where drops a missing player.
				foreach (GameObject o in GameObject.FindGameObjectsWithTag("mumus").Prepend(GameObject.Find("player")).Where(o => o))
					Console.WriteLine(o.name + " at " + o.transform.position);
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}
}
