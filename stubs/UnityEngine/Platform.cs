// Stand-in for UnityEngine's Time, Input, Screen, Application, Debug and SceneManager. Time runs
// on a virtual clock that moves only between frames; the host feeds Input and reads what
// Application and Debug print.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		static float frameDelta;
		internal static bool inFixedStep;
		public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
		public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void BeginFrame(float dt)
		{
			frameCount++;
			frameDelta = Math.Min(dt, maximumDeltaTime) * scale;
			time += frameDelta;
			realtimeSinceStartup += dt;
		}

		internal static void ResetClock()
		{
			scale = 1f;
			frameDelta = 0;
			time = realtimeSinceStartup = 0;
			frameCount = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		Escape = 27, Home = 278
	}

	public static class Input
	{
		internal static Touch[] touchList = new Touch[0];
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		internal static bool mouseDown;
		public static Vector3 acceleration { get; internal set; }

		public static int touchCount => touchList.Length;
		public static Touch[] touches => (Touch[])touchList.Clone();
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

		/// <summary>A key goes down this frame and comes up the next.</summary>
		internal static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
			keysHeld.Add(key);
		}

		// After a frame: the keys pressed come up, the mouse button is released.
		internal static void Advance()
		{
			keysUp.Clear();
			keysUp.UnionWith(keysHeld);
			keysHeld.Clear();
			keysDown.Clear();
			mouseDown = false;
		}

		internal static void Clear()
		{
			touchList = new Touch[0];
			keysDown.Clear();
			keysHeld.Clear();
			keysUp.Clear();
			mouseDown = false;
		}
	}

	public static class Screen
	{
		static int pendingWidth, pendingHeight;
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;

		// As in Unity, the new resolution takes effect at the end of the frame.
		public static void SetResolution(int w, int h, bool fullscreen)
		{
			pendingWidth = w;
			pendingHeight = h;
		}

		internal static void ApplyPending()
		{
			if (pendingWidth == 0) return;
			width = pendingWidth;
			height = pendingHeight;
			pendingWidth = pendingHeight = 0;
		}

		internal static void ResetState()
		{
			pendingWidth = pendingHeight = 0;
			width = 720;
			height = 1280;
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			EngineLoop.output("[application] quit");
			EngineLoop.quitRequested = true;
		}
		public static void OpenURL(string url) => EngineLoop.output("[application] open url " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => EngineLoop.output("[log] " + message);
		public static void LogWarning(object message) => EngineLoop.output("[warning] " + message);
		public static void LogError(object message)
		{
			EngineLoop.errors.Add(message?.ToString());
			EngineLoop.output("[error] " + message);
		}
		public static void LogException(Exception e)
		{
			EngineLoop.errors.Add(e.ToString());
			string where = e.StackTrace?.Split('\n')[0].Trim() ?? "";
			EngineLoop.output($"[exception] {e.GetType().Name}: {e.Message} {where}");
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly Dictionary<int, (string name, Action build)> buildScenes = new Dictionary<int, (string, Action)>();
		static Scene active = new Scene { buildIndex = -1, name = "" };
		static int? pending;

		/// <summary>The host's build settings: which builder makes the scene at an index.</summary>
		public static void SetBuildScenes(params (string name, Action build)[] scenes)
		{
			buildScenes.Clear();
			for (int i = 0; i < scenes.Length; i++) buildScenes[i] = scenes[i];
		}

		public static Scene GetActiveScene() => active;

		// As in Unity, the load happens at the end of the frame.
		public static void LoadScene(int sceneBuildIndex)
		{
			if (!buildScenes.ContainsKey(sceneBuildIndex))
			{
				Debug.LogError($"Scene with build index: {sceneBuildIndex} couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pending = sceneBuildIndex;
		}

		/// <summary>Loads a scene at once (the player's first scene, or a test's).</summary>
		public static void LoadSceneNow(int sceneBuildIndex)
		{
			pending = null;
			EngineLoop.UnloadScene();
			var scene = buildScenes[sceneBuildIndex];
			active = new Scene { buildIndex = sceneBuildIndex, name = scene.name };
			EngineLoop.BuildScene(scene.build);
		}

		internal static void LoadPending()
		{
			if (pending is int index) LoadSceneNow(index);
		}

		internal static void ResetState()
		{
			pending = null;
			active = new Scene { buildIndex = -1, name = "" };
		}
	}
}
