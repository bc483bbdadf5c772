using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the host does: builds a scene with the host's own builders and types
/// the player's commands. Tests in one process share the game's statics, like one long session.</summary>
static class Play
{
	static bool registered;

	/// <summary>Builds a scene over fresh saved data (or the given key=value lines), ads filling.</summary>
	public static void Scene(string name, string prefs = "")
	{
		if (!registered) { Scenes.Register(); registered = true; }
		string file = Path.GetTempFileName();
		File.WriteAllText(file, prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS", file);
		Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
		Engine.SetMouse(false, 0, 0);
		FreshSession();
		Engine.LoadScene(name);
	}

	/// <summary>Each test is a new start of the program: the session state the game and the ad and
	/// sign-in services keep in statics goes back to its first values.</summary>
	static void FreshSession()
	{
		Type[] kept = { typeof(ScoreScript), typeof(AdmobLorsaVik), typeof(ChartboostLorsaVik), typeof(SpawnScript),
			typeof(ChartboostSDK.Chartboost), typeof(GooglePlayGames.PlayGamesPlatform) };
		foreach (Type t in kept) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) { continue; }
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
		}
		typeof(ScoreScript).GetField("firstTimeOfSession", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
	}

	/// <summary>Types the commands; returns what the game printed.</summary>
	public static string Do(params string[] commands)
	{
		return Printed(() => { foreach (string c in commands) { Program.Command(c); } });
	}

	/// <summary>What the game printed while the action ran.</summary>
	public static string Printed(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { action(); }
		finally { Console.SetOut(old); }
		return w.ToString();
	}

	public static string Tap(float x) { return Do("press " + x + " 300", "wait 0.02", "release"); }

	/// <summary>Runs steps until the condition holds, at most the given seconds; true if it held.</summary>
	public static bool Until(Func<bool> condition, float seconds = 20)
	{
		for (float t = 0; t < seconds; t += Engine.Step) {
			if (condition()) { return true; }
			Engine.StepOnce();
		}
		return condition();
	}

	public static GameObject Find(string name) { return Program.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
	public static T Get<T>(string name) where T : class { return Program.All().Where(g => g.name == name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null); }
	public static string Text(string name) { return Get<Text>(name).text; }
	public static float Alpha(string name) { return Get<CanvasGroup>(name).alpha; }
	public static ScoreScript Score { get { return ScoreScript.getInstance(); } }
	public static Vector3 Hero1 { get { return Score.hero1.transform.position; } }

	/// <summary>From the home screen to a running game: start, and tap through the tutorial when
	/// this session shows it; returns once the hero has landed.</summary>
	public static string StartRun()
	{
		string o = Do("wait 0.1", "click Start", "wait 0.1");
		if (!Score.isGameStarted) { o += Do("wait 2.1") + Tap(300); }
		Until(() => Score.hero1.GetComponent<HeroScript>().grounded, 5);
		return o;
	}

	/// <summary>Taps jump as the running hero comes up to an obstacle at x.</summary>
	public static void JumpOver(float x)
	{
		Assert.True(Until(() => Hero1.x >= x - 3.2f));
		Tap(300);
		Until(() => Hero1.x > x + 1.5f, 3);
	}

	/// <summary>Jumps the nearest placed otc27, the first obstacle of a run.</summary>
	public static void JumpFirstObstacle()
	{
		Assert.True(Until(() => Find("otc27(Clone)") != null, 5));
		JumpOver(Program.All().Where(g => g.name == "otc27(Clone)" && g.activeInHierarchy).Min(g => g.transform.position.x));
	}

	/// <summary>Runs the host as its own process (a fresh session), typing the commands; noFill is
	/// the ADS_NO_FILL setting (null: every ad fills).</summary>
	public static string Process(string scene, string prefs, string noFill, params string[] commands)
	{
		string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "prefs.txt"), prefs);
		ProcessStartInfo p = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" " + scene);
		p.WorkingDirectory = dir;
		p.RedirectStandardInput = true;
		p.RedirectStandardOutput = true;
		p.Environment["PLAYERPREFS"] = Path.Combine(dir, "prefs.txt");
		if (noFill != null) { p.Environment["ADS_NO_FILL"] = noFill; } else { p.Environment.Remove("ADS_NO_FILL"); }
		using (System.Diagnostics.Process host = System.Diagnostics.Process.Start(p)) {
			host.StandardInput.Write(string.Join("\n", commands) + "\n");
			host.StandardInput.Close();
			string output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			return output + "\n[prefs] " + File.ReadAllText(Path.Combine(dir, "prefs.txt")).Replace("\n", " ");
		}
	}
}
