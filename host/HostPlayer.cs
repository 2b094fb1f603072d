// Stands in for the Unity player: registers the build's scenes and its asset folders, loads
// scene 0, runs the frame loop and turns typed lines into taps, swipes, clicks and keys, and
// prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using AdColony;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HostPlayer
{
	/// <summary>
	/// One simulated frame is a thirtieth of a second, so each command that calls Frame moves game
	/// time on by this step and Wait(1) plays 30 frames.
	/// </summary>
	public const float FrameTime = 1f / 30f;
	/// <summary>
	/// Static, so the snapshot from the first Start outlives any one player, and every later Start
	/// restores those same first-launch values.
	/// </summary>
	static Dictionary<FieldInfo, object> launchStatics;
	readonly TextWriter output;
	// Touch frames still to play, one per frame (a swipe spans several).
	readonly Queue<Touch[]> touchFrames = new Queue<Touch[]>();

	public HostPlayer(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>A fresh player for the build ("game" or "cutscenes"), at build index 0.</summary>
	public void Start(string build)
	{
		// A new launch: the game's statics start over from their values at the first launch, as in
		// a fresh Unity player.
		if (launchStatics == null)
		{
			// Taken only on the first Start, so later launches return to these values rather than
			// to whatever a previous run left.
			launchStatics = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(GameManager).Assembly.GetTypes())
			{
				// Static fields of open generic types cannot be read, so those types are skipped.
				if (type.ContainsGenericParameters) continue;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					// Constants have no storage and readonly fields are left alone, so only
					// assignable statics are recorded and restored.
					if (!f.IsLiteral && !f.IsInitOnly) launchStatics[f] = f.GetValue(null);
				}
			}
		}
		// Statics are restored before the engine reset and the scene load, so scene 0's scripts
		// start from first-launch values.
		foreach (var kv in launchStatics) kv.Key.SetValue(null, kv.Value);
		EngineLoop.Reset();
		// Engine messages go to this player's output; store, alert and ad state is cleared
		// alongside.
		EngineLoop.output = output.WriteLine;
		GoogleIABManager.ResetState();
		EtceteraAndroidManager.ResetState();
		Ads.ResetState();
		// Cleared first because Start can run more than once; each folder prefix is then tied to
		// one asset type.
		Resources.folderTypes.Clear();
		Resources.folderTypes["Music/"] = typeof(AudioClip);
		Resources.folderTypes["Sound/"] = typeof(AudioClip);
		Resources.folderTypes["Cutscene/"] = typeof(Texture2D);
		Resources.folderTypes["Skyboxes/"] = typeof(Material);
		Resources.folderTypes["Backgrounds/"] = typeof(Material);
		Resources.folderTypes["Fonts/"] = typeof(Font);
		// Only the exact word cutscenes picks the cutscene scenes; any other build string gets the
		// game's.
		SceneManager.SetBuildScenes(build == "cutscenes" ? CutsceneScenes.Build() : GameScenes.Build());
		SceneManager.LoadSceneNow(0);
		// One frame right away, so the loaded scene gets its first step before any typed line.
		Frame();
	}

	public void Frame()
	{
		// Each frame takes at most one queued touch set; with none queued it sees an empty array,
		// not the previous touches.
		Input.touchList = touchFrames.Count > 0 ? touchFrames.Dequeue() : new Touch[0];
		EngineLoop.Step(FrameTime);
	}

	public void Wait(float seconds)
	{
		// The 1e-4 margin absorbs float drift: Wait(1) runs frames at t = 0, 1/30 … 29/30, then t
		// is about 1.0, which is not below 0.9999, so exactly 30 frames; Wait(0) runs none, and a
		// quit stops it early.
		for (float t = 0; t < seconds - 1e-4f && !EngineLoop.quitRequested; t += FrameTime) Frame();
	}

	/// <summary>Reads typed lines until quit or the end of the input.</summary>
	public void Run(TextReader input)
	{
		string line;
		// Stops at a quit request, at the end of the input, or when Execute returns false.
		while (!EngineLoop.quitRequested && (line = input.ReadLine()) != null)
		{
			if (!Execute(line)) break;
		}
	}

	/// <summary>Carries out one typed line; false when the program should end.</summary>
	public bool Execute(string line)
	{
		// Splitting into at most two parts keeps spaces in the argument: "click Play Button" gives
		// the command click and the argument Play Button.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # do nothing and keep the loop going.
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "click": Click(arg); break;
			case "tap": Tap(1); break;
			case "doubletap": Tap(2); break;
			case "swipe": Swipe(arg); break;
			case "slide": Slide(arg); break;
			case "tilt":
				// Only the x axis is set, and the value stays for later frames; text that is not a
				// number makes float.Parse throw.
				Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0);
				Frame();
				break;
			case "key":
				// Any argument other than home presses Escape; two frames then follow.
				Input.PressKey(arg == "home" ? KeyCode.Home : KeyCode.Escape);
				Frame();
				Frame();
				break;
			case "background":
			case "foreground":
				// background sends OnApplicationPause with true, foreground with false.
				EngineLoop.Broadcast("OnApplicationPause", words[0] == "background");
				Frame();
				break;
			case "answer":
				// A frame still runs when no alert was answered.
				if (!EtceteraAndroidManager.Answer(arg)) output.WriteLine("no alert is showing");
				Frame();
				break;
			case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			// screen and prefs only print; they advance no frames.
			case "screen": output.Write(Screen()); break;
			case "prefs":
				foreach (var kv in PlayerPrefs.All()) output.WriteLine($"{kv.Key} = {Convert.ToString(kv.Value, CultureInfo.InvariantCulture)}");
				break;
			case "quit": return false;
			default: output.WriteLine("unknown line: " + line); break;
		}
		// Other commands keep the loop going unless the game asked to quit during their frames.
		return !EngineLoop.quitRequested;
	}

	/// <summary>NGUI's click: OnClick to the active object of that name whose collider is on.</summary>
	public bool Click(string name)
	{
		// Iterates a copy, so the object list can change during OnClick and the following frame;
		// the first active match with an enabled collider wins, and later objects of the same name
		// are not tried.
		foreach (GameObject go in EngineLoop.objects.ToArray())
		{
			if (go.name != name || !go.activeInHierarchy) continue;
			Collider c = go.GetComponent<Collider>();
			if (c == null || !c.enabled) continue;
			go.SendMessage("OnClick");
			Frame();
			return true;
		}
		output.WriteLine("nothing named " + name + " can be clicked");
		return false;
	}

	/// <summary>NGUI's slider drag: sets sliderValue of the active slider of that name (the game listens for no change).</summary>
	void Slide(string arg)
	{
		// The last space splits name from value, so "Music Volume 0.5" sets the slider named Music
		// Volume to 0.5.
		int space = arg.LastIndexOf(' ');
		string name = space > 0 ? arg.Substring(0, space) : arg;
		foreach (GameObject go in EngineLoop.objects.ToArray())
		{
			UISlider s = go.GetComponent<UISlider>();
			if (go.name != name || !go.activeInHierarchy || s == null || !s.enabled) continue;
			s.sliderValue = float.Parse(arg.Substring(space + 1), CultureInfo.InvariantCulture);
			Frame();
			return;
		}
		output.WriteLine("nothing named " + name + " can be slid");
	}

	void Tap(int count)
	{
		// Taps land at the screen centre; the Began and Ended touches take one frame each, and
		// tapCount is 2 for doubletap.
		Vector2 at = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
		touchFrames.Enqueue(new[] { new Touch { position = at, tapCount = count, phase = TouchPhase.Began } });
		touchFrames.Enqueue(new[] { new Touch { position = at, tapCount = count, phase = TouchPhase.Ended } });
		Input.mouseDown = true;
		Frame();
		Frame();
	}

	void Swipe(string direction)
	{
		// Each step is 60 pixels; any word other than the four directions prints the usage and
		// queues nothing.
		Vector2 step = direction == "up" ? new Vector2(0, 60) : direction == "down" ? new Vector2(0, -60) :
			direction == "left" ? new Vector2(-60, 0) : direction == "right" ? new Vector2(60, 0) : Vector2.zero;
		if (step == Vector2.zero)
		{
			output.WriteLine("swipe up, down, left or right");
			return;
		}
		Vector2 at = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
		touchFrames.Enqueue(new[] { new Touch { position = at, phase = TouchPhase.Began, tapCount = 1 } });
		// After Began at the centre come Moved at 60, 120 and 180 pixels and Ended at 240, so an
		// up swipe ends 240 pixels above the centre after five frames.
		for (int i = 1; i <= 4; i++)
		{
			touchFrames.Enqueue(new[] { new Touch { position = at + step * i, phase = i < 4 ? TouchPhase.Moved : TouchPhase.Ended, tapCount = 1 } });
		}
		while (touchFrames.Count > 0) Frame();
	}

	/// <summary>What the screen shows: labels, sliders, sprites, clickable buttons, the player, the rivals and the camera.</summary>
	public string Screen()
	{
		StringBuilder labels = new StringBuilder(), sliders = new StringBuilder(), sprites = new StringBuilder(), buttons = new StringBuilder(),
			rivals = new StringBuilder();
		foreach (GameObject go in EngineLoop.objects)
		{
			if (!go.activeInHierarchy) continue;
			// The path shows only the direct parent, so objects with the same name and the same
			// parent name print alike.
			string path = (go.transform.parent != null ? go.transform.parent.name + "/" : "") + go.name;
			foreach (UILabel l in go.GetComponents<UILabel>())
			{
				if (l.enabled && !string.IsNullOrEmpty(l.text)) labels.AppendLine($"  {path}: {l.text}");
			}
			UISlider slider = go.GetComponent<UISlider>();
			if (slider != null && slider.enabled) sliders.AppendLine($"  {path}: {slider.sliderValue:0.##}");
			Nimus_Controller rival = go.GetComponent<Nimus_Controller>();
			// Any active object with a Nimus_Controller is listed as a rival; a null state prints
			// as null.
			if (rival != null) rivals.AppendLine($"rival {go.name}: {At(go.transform.position)} state {rival.state ?? "null"}");
			foreach (UISprite s in go.GetComponents<UISprite>())
			{
				// The plain button background that SceneKit.Button gives each button is left out,
				// so only other sprite names are listed.
				if (s.enabled && !string.IsNullOrEmpty(s.spriteName) && s.spriteName != "button") sprites.Append(' ').Append(s.spriteName);
			}
			Collider c = go.GetComponent<Collider>();
			// An object counts as a button only with an enabled collider and a component that
			// declares OnClick.
			if (c != null && c.enabled && go.GetComponent<MonoBehaviour>() != null && HasOnClick(go)) buttons.Append(' ').Append(go.name);
		}
		StringBuilder b = new StringBuilder();
		// The header and the labels heading always print; the other sections appear only when they
		// have entries.
		b.AppendLine($"scene {SceneManager.GetActiveScene().buildIndex} ({SceneManager.GetActiveScene().name}), time scale {Time.timeScale:0.####}");
		b.Append("labels:\n").Append(labels);
		if (sliders.Length > 0) b.Append("sliders:\n").Append(sliders);
		if (sprites.Length > 0) b.Append("sprites:").Append(sprites).AppendLine();
		if (buttons.Length > 0) b.Append("buttons:").Append(buttons).AppendLine();
		string player = PlayerLine();
		if (player != null) b.AppendLine(player);
		b.Append(rivals);
		if (Camera.main != null) b.AppendLine("camera: " + At(Camera.main.transform.position));
		return b.ToString();
	}

	static bool HasOnClick(GameObject go)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			// Public and non-public instance methods both count, so a private OnClick still marks
			// a button.
			if (mb.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null) return true;
		}
		return false;
	}

	static string PlayerLine()
	{
		Player_Controller pc = Player_Controller.instance;
		if (pc == null) return null;
		string clip = "none";
		// Sting is checked before the lioness, and within each the last enabled state wins, so an
		// enabled lioness clip overrides Sting's; missing or inactive ones are skipped.
		foreach (Animation anim in new[] { pc.sting, pc.lioness })
		{
			if (anim == null || !anim.gameObject.activeInHierarchy) continue;
			foreach (AnimationState s in anim) if (s.enabled) clip = s.name;
		}
		// Empty when the player stands on no piece.
		string piece = pc.current_piece != null ? " on " + pc.current_piece.name : "";
		return $"player: {At(pc.transform.position)}{piece} state {pc.state ?? "null"} {pc.sub_state} animation {clip}";
	}

	/// <summary>
	/// One decimal per axis: (2, 0.5, -3) prints as (2.0, 0.5, -3.0).
	/// </summary>
	static string At(Vector3 p) => $"({p.x:0.0}, {p.y:0.0}, {p.z:0.0})";
}
