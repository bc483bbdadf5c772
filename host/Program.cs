// The start: does the engine's part for the game. It builds the named scene (default StoryScene)
// and runs the frame loop on typed commands, one a line, until the end of input:
//   wait SECONDS | press X Y | release | click NAME | show [NAME]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static float mouseX, mouseY;

	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Engine.LoadScene(args.Length > 0 ? args[0] : "StoryScene");
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim().Length > 0) { Command(line.Trim()); }
		}
		return 0;
	}

	public static void Command(string line)
	{
		Console.WriteLine("> " + line);
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string name = line.Substring(w[0].Length).Trim();
		switch (w[0]) {
			case "wait":
				Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "press":
				mouseX = float.Parse(w[1], CultureInfo.InvariantCulture);
				mouseY = float.Parse(w[2], CultureInfo.InvariantCulture);
				Engine.SetMouse(true, mouseX, mouseY);
				break;
			case "release":
				Engine.SetMouse(false, mouseX, mouseY);
				break;
			case "click":
				Button b = All().Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<Button>()).FirstOrDefault(x => x != null);
				if (b == null) { Console.WriteLine("no active button " + name); } else {
					try { b.onClick.Invoke(); }
					catch (Exception e) { Console.WriteLine("Exception in click " + name + ": " + e); }
				}
				break;
			case "show":
				foreach (GameObject g in All().Where(g => g.activeInHierarchy && (name.Length == 0 || g.name == name))) { Console.WriteLine(Describe(g)); }
				break;
			default:
				Console.WriteLine("unknown command " + w[0]);
				break;
		}
	}

	/// <summary>Every object of the scene, parents before children.</summary>
	public static IEnumerable<GameObject> All()
	{
		foreach (GameObject root in Engine.Roots) {
			foreach (GameObject g in Tree(root)) { yield return g; }
		}
	}

	static IEnumerable<GameObject> Tree(GameObject g)
	{
		yield return g;
		foreach (Transform c in g.transform) {
			foreach (GameObject d in Tree(c.gameObject)) { yield return d; }
		}
	}

	public static string Describe(GameObject g)
	{
		string path = g.name;
		for (Transform t = g.transform.parent; t != null; t = t.parent) { path = t.gameObject.name + "/" + path; }
		string s = path + " " + g.transform.position;
		Text text = g.GetComponent<Text>();
		if (text != null) { s += " text=\"" + text.text + "\""; }
		CanvasGroup group = g.GetComponent<CanvasGroup>();
		if (group != null) { s += " alpha=" + group.alpha.ToString("0.00"); }
		BoxCollider2D box = g.GetComponent<BoxCollider2D>();
		if (box != null) { s += " collider=" + box.size + (box.isTrigger ? " trigger" : ""); }
		float z = g.transform.localRotation.eulerAngles.z;
		if (z != 0) { s += " rotation=" + z.ToString("0.00"); }
		AudioSource audio = g.GetComponent<AudioSource>();
		if (audio != null && audio.lastPlayed != null) { s += " sound=" + audio.lastPlayed.name; }
		LineRenderer line = g.GetComponent<LineRenderer>();
		if (line != null) { s += " line=" + string.Join("-", line.positions.Select(p => p.ToString())); }
		return s;
	}
}
