using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one global player, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh host for one test, with its own PlayerPrefs file.</summary>
class TestHost
{
	public readonly HostPlayer player;
	public readonly StringWriter output = new StringWriter();
	// what the pilot has answered, where and until when (pieces come round again, soon where a
	// level has few of them: a piece laid again elsewhere is answered again)
	readonly Dictionary<UnityEngine.Object, (float until, Vector3 at)> handled = new Dictionary<UnityEngine.Object, (float, Vector3)>();

	/// <summary>What a player who has been through the first run has saved.</summary>
	public static readonly (string, object)[] Returning =
	{
		("Language", "English"), ("Sting", 1), ("ActivePlayer", "Sting"), ("Level_Sting", 1), ("Tutorial", 1),
		("CurrentArmor_Sting", 0), ("CurrentWeapon_Sting", 0), ("Damage_Sting", 1), ("Life_Sting", 1),
		("RageMultiplier_Sting", 1), ("Thievery_Sting", 0),
	};

	public TestHost(string build = "game", params (string key, object value)[] prefs)
	{
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		StringBuilder b = new StringBuilder();
		foreach (var (key, value) in prefs)
		{
			string type = value is int ? "i" : value is float ? "f" : "s";
			b.Append(key).Append('\t').Append(type).Append('\t').Append(Convert.ToString(value, CultureInfo.InvariantCulture)).Append('\n');
		}
		File.WriteAllText(file, b.ToString());
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
		UnityEngine.Random.InitState(1);
		player = new HostPlayer(output);
		player.Start(build);
	}

	/// <summary>The game scene (build index 1) as the story scene leaves it, one frame in.</summary>
	public static TestHost Game(params (string, object)[] prefs)
	{
		TestHost host = new TestHost("game", prefs);
		SceneManager.LoadSceneNow(1);
		host.player.Frame();
		return host;
	}

	/// <summary>A returning Sting at the title screen, with extra or changed keys.</summary>
	public static TestHost Title(params (string, object)[] extra)
	{
		Dictionary<string, object> prefs = new Dictionary<string, object>();
		foreach (var (k, v) in Returning) prefs[k] = v;
		// a null value leaves the key out
		foreach (var (k, v) in extra) if (v == null) prefs.Remove(k); else prefs[k] = v;
		List<(string, object)> list = new List<(string, object)>();
		foreach (var kv in prefs) list.Add((kv.Key, kv.Value));
		return Game(list.ToArray()).Type("tap", "wait 0.5");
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

	/// <summary>
	/// Runs for that long; with the pilot on, it plays as a careful player would: a swipe at each
	/// turn, a jump or slide before each barrier, a tap before each enemy.
	/// </summary>
	public TestHost Run(float seconds, bool pilot = true)
	{
		for (float t = 0; t < seconds; t += HostPlayer.FrameTime)
		{
			Player_Controller pc = Player_Controller.instance;
			string line = pilot && pc.state == "Running" ? Pilot(pc, handled) : null;
			if (line != null) Type(line); else player.Frame();
		}
		return this;
	}

	static string Pilot(Player_Controller pc, Dictionary<UnityEngine.Object, (float until, Vector3 at)> handled)
	{
		bool Answer(UnityEngine.Object thing, Vector3 at)
		{
			if (handled.TryGetValue(thing, out var h) && Time.time < h.until && Vector3.Distance(h.at, at) < 10) return false;
			handled[thing] = (Time.time + 3, at);
			return true;
		}
		// the boss is struck whenever he can be hit
		if (pc.canHitNimus && NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().vulnerable) return "tap";
		PiecePrefab piece = pc.current_piece;
		if (piece == null) return null;
		if ((piece.type == TriggerState.turnLeft || piece.type == TriggerState.turnRight || piece.type == TriggerState.turnLeftOrRight) && Answer(piece, piece.transform.position))
		{
			return piece.type == TriggerState.turnRight ? "swipe right" : "swipe left";
		}
		foreach (PiecePrefab p in new[] { piece, piece.NextPath?.GetComponent<PiecePrefab>() })
		{
			if (p == null) continue;
			// the boss's bombs fall free of the pieces
			foreach (Collider c in Hazards(p))
			{
				DeathObstacle bar = c.GetComponent<DeathObstacle>();
				bool hazard = bar != null || c.GetComponent<KillTrigger>() != null || c.GetComponent<Laser>() != null || c.name == "FireBreath";
				if (hazard && c.enabled && Ahead(pc, c.transform.position, 13) && Answer(c, c.transform.position)) return bar != null && bar.dot == DeathObstacleType.Dazed ? "swipe down" : "swipe up";
			}
			foreach (Enemy e in p.GetComponentsInChildren<Enemy>())
			{
				if (e.Alive && Ahead(pc, e.transform.position, 14) && Answer(e, p.transform.position)) return "tap";
			}
		}
		return null;
	}

	static IEnumerable<Collider> Hazards(PiecePrefab piece)
	{
		foreach (Collider c in piece.GetComponentsInChildren<Collider>()) yield return c;
		foreach (GameObject bomb in NimusBattleManager.instance.bombs)
		{
			foreach (Collider c in bomb.GetComponentsInChildren<Collider>()) if (c.isTrigger) yield return c;
		}
	}

	static bool Ahead(Player_Controller pc, Vector3 at, float within)
	{
		Vector3 d = at - pc.transform.position;
		float ahead = Vector3.Dot(d, pc.transform.forward);
		return ahead > 0 && ahead < within && Mathf.Abs(Vector3.Dot(d, pc.transform.right)) < 6;
	}

	/// <summary>A returning Sting in the menu hub.</summary>
	public static TestHost Menu(params (string, object)[] prefs) => Title(prefs).Type("click Button_Menu");

	public static int Pref(string key) => PlayerPrefs.GetInt(key);

	/// <summary>Plays on (with the pilot unless told not to) until the condition holds; fails after that long.</summary>
	public static void RunUntil(TestHost host, Func<bool> done, bool pilot = true, float seconds = 150)
	{
		for (float t = 0; t < seconds && !done(); t += HostPlayer.FrameTime) host.Run(HostPlayer.FrameTime, pilot);
		Assert.True(done());
	}

	/// <summary>Runs on without swiping or tapping until the runner dies, then lets the death play out.</summary>
	public static TestHost Die(TestHost host)
	{
		RunUntil(host, () => Player_Controller.instance.state == "Dead", pilot: false);
		return host.Type("wait 2.5");
	}

	/// <summary>
	/// Plays on until the runner is on that piece: a run that reaches the boss without it, or ends
	/// before, ends in a death, and the next run tries again (each run lays its levels afresh).
	/// </summary>
	public static void UntilOn(TestHost host, Transform piece)
	{
		bool On() => Player_Controller.instance.current_piece?.transform == piece;
		for (int run = 0; run < 5 && !On(); run++)
		{
			if (run > 0) GameOver(Die(host)).Type("click Button_RunAgain", "wait 5");
			RunUntil(host, () => On() || TrackPool.instance.RealLevel == 5 || Player_Controller.instance.state == "Dead");
		}
		Assert.True(On());
	}

	/// <summary>Past the save-me offer to the game-over buttons (a level-up in the run shows its panel first).</summary>
	public static TestHost GameOver(TestHost host)
	{
		host.Type("click Button_SkipSaveMe", "wait 1.5");
		if (Shown("Button_BackFromLevelUp")) host.Type("click Button_BackFromLevelUp");
		return host;
	}

	public static T Find<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();
	public static string Label(string name) => Find<UILabel>(name)?.text;
	public static bool Shown(string name) => GameObject.Find(name) != null;
}
