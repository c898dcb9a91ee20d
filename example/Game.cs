// The start: plays the game in a console. It does the engine's part (the scenes, the frames, the
// input) and reads commands, one a line, from the file named on its command line or from standard
// input: wait S, touch X Y, drag X Y, release, send OBJECT MESSAGE, type OBJECT TEXT, show [NAME].
// RANKING_URL points the game at the ranking server stand-in (default http://127.0.0.1:8088/).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Game {
	static void Main(string[] args) {
		Start();
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		for (string line; (line = input.ReadLine()) != null; ) Run(line);
	}

	public static void Start() {
		DataBaseAccesser.SERVER = Environment.GetEnvironmentVariable("RANKING_URL") ?? "http://127.0.0.1:8088/";
		Engine.build = Scenes.Build;
		Engine.Load("opening");
	}

	public static void Run(string line) {
		string[] w = line.Trim().Split(' ', 3);
		Console.WriteLine("> " + line);
		switch (w[0]) {
		case "wait":
			for (int i = (int)Math.Round(Number(w[1]) * 30); i > 0; i--) Engine.Frame();
			return;
		case "touch":
		case "drag":
		case "release":
			if (w.Length > 2) Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
			Input.down = w[0] == "touch";
			Input.up = w[0] == "release";
			break;
		case "send":
		case "type":
			GameObject g = GameObject.Find(w[1]);
			if (g == null) Console.WriteLine("no active object " + w[1]);
			else if (w[0] == "send") g.SendMessage(w[2]);
			else g.GetComponent<UIInput>().value = w.Length > 2 ? w[2] : "";
			break;
		case "show":
			Console.WriteLine("scene " + Engine.scene);
			foreach (GameObject o in Engine.Walk()) {
				if (w.Length > 1 && o.name != w[1] && !Under(o.transform, w[1])) continue;
				string indent = "";
				for (Transform t = o.transform.parent; t != null; t = t.parent) indent += "  ";
				UILabel label = o.GetComponent<UILabel>();
				HUDText hud = o.GetComponent<HUDText>();
				string text = label != null ? label.text : hud != null ? hud.text : null;
				Console.WriteLine(indent + o.name + " " + o.transform.position + (text != null ? " \"" + text + "\"" : ""));
			}
			return;
		default:
			if (w[0] != "") Console.WriteLine("unknown command " + w[0]);
			return;
		}
		// Each input takes effect in a frame of its own.
		Engine.Frame();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static bool Under(Transform t, string name) {
		for (t = t.parent; t != null; t = t.parent) if (t.gameObject.name == name) return true;
		return false;
	}
}
