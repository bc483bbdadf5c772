// Stand-in for the Google Analytics V3 plugin: prints one line per screen or event logged.
using System;

public class GoogleAnalyticsV3 : UnityEngine.MonoBehaviour {
	public void LogScreen(string name) {
		Console.WriteLine("[analytics] screen " + name);
	}

	public void LogEvent(string category, string action, string label, long value) {
		Console.WriteLine("[analytics] event " + category + " " + action + " " + label + " " + value);
	}
}
