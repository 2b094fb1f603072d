using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one global player, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh host for one test, with its own PlayerPrefs file.</summary>
class TestHost
{
	public readonly HostPlayer player;
	public readonly StringWriter output = new StringWriter();

	public TestHost(string build = "game", string prefs = null)
	{
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		if (prefs != null) File.WriteAllText(file, prefs.Replace("=", "\t"));
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
		UnityEngine.Random.InitState(1);
		player = new HostPlayer(output);
		player.Start(build);
	}

	/// <summary>Typed lines, one per string or separated by newlines.</summary>
	public TestHost Type(params string[] lines)
	{
		foreach (string block in lines)
		{
			foreach (string line in block.Split('\n')) player.Execute(line);
		}
		return this;
	}

	public string Screen() => player.Screen();

	public static T Find<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();
	public static string Label(string name) => Find<UILabel>(name)?.text;
}
