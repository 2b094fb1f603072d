// Stand-in for the Unity player's loop: the object registry, messages found by name through
// reflection, scene loading in "loading mode" (Awake/OnEnable after the scene is built) and the
// frame order Awake > OnEnable > Start > FixedUpdate (+ physics) > Update > coroutines and
// Invokes > animation > LateUpdate > deferred Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

[assembly: InternalsVisibleTo("Host")]
[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal struct PendingInvoke
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}
		struct PendingDestroy
		{
			public Object target;
			public float due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<Action> posted = new List<Action>();
		static readonly List<PendingDestroy> destroyQueue = new List<PendingDestroy>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		internal static bool loading;
		static float fixedAccumulator;

		/// <summary>Set by Application.Quit; the host ends its loop.</summary>
		public static bool quitRequested;
		/// <summary>Errors and exceptions logged since the last Reset (tests read them).</summary>
		public static readonly List<string> errors = new List<string>();
		/// <summary>Everything Debug and the plug-in stand-ins print goes through here.</summary>
		public static Action<string> output = Console.WriteLine;

		/// <summary>Forgets every object and all engine state (a fresh player).</summary>
		public static void Reset()
		{
			// the old player's objects are gone: lists that hold them elsewhere see them as null
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			Animation.all.Clear();
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			posted.Clear();
			errors.Clear();
			loading = false;
			quitRequested = false;
			fixedAccumulator = 0;
			Time.ResetClock();
			Input.Clear();
			Input.acceleration = Vector3.zero;
			Physics.ResetState();
			SceneManager.ResetState();
			Screen.ResetState();
			PlayerPrefs.Reload();
			Social.achievements.Clear();
			Social.scores.Clear();
		}

		// ---- messages -------------------------------------------------------------------------

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			MethodInfo best = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == argCount) { best = m; break; }
					if (n == 0 && best == null) best = m;
				}
				if (best != null && best.GetParameters().Length == argCount) break;
			}
			methodCache[key] = best;
			return best;
		}

		internal static object Call(MonoBehaviour target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		/// <summary>Calls a message on one behaviour; an IEnumerator message runs as a coroutine.</summary>
		internal static void Message(MonoBehaviour mb, string name, object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args?.Length ?? 0);
			if (m == null) return;
			object result = Call(mb, m, args);
			if (result is IEnumerator routine && mb.go.activeInHierarchy) mb.StartRoutine(routine, null);
		}

		internal static void Send(GameObject go, string name, object[] args)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.destroyed) Message(mb, name, args);
			}
		}

		/// <summary>Sends a message to every live behaviour (OnApplicationPause and the like).</summary>
		public static void Broadcast(string name, params object[] args)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.destroyed && mb.go.activeInHierarchy) Message(mb, name, args);
			}
		}

		// ---- lifecycle ------------------------------------------------------------------------

		internal static void ComponentAdded(Component c)
		{
			if (c is Collider col) Physics.colliders.Add(col);
			if (c is Animation anim) Animation.all.Add(anim);
			if (!(c is MonoBehaviour mb)) return;
			behaviours.Add(mb);
			if (!loading && c.go.activeInHierarchy) Activate(mb);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Message(mb, "Awake", null);
			}
			if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Message(mb, "OnEnable", null);
		}

		internal static void EnabledChanged(MonoBehaviour mb, bool value)
		{
			if (value) Activate(mb);
			else Message(mb, "OnDisable", null);
		}

		internal static void HierarchyActivationChanged(GameObject go, bool active)
		{
			if (loading) return;
			List<GameObject> affected = new List<GameObject>();
			CollectActive(go.transform, affected, true);
			foreach (GameObject g in affected)
			{
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					if (active)
					{
						if (g.activeInHierarchy) Activate(mb);
					}
					else
					{
						if (mb.awoken && mb.enabled) Message(mb, "OnDisable", null);
						mb.StopAllCoroutines();
					}
				}
			}
		}

		// The object (its own flag may just have been cleared) and the descendants whose own flag is
		// set: the ones whose state follows it.
		static void CollectActive(Transform t, List<GameObject> list, bool root = false)
		{
			if (!root && !t.go.activeFlag) return;
			list.Add(t.go);
			foreach (Transform child in t.children.ToArray()) CollectActive(child, list);
		}

		/// <summary>Builds a scene: objects made inside get Awake/OnEnable only once all exist.</summary>
		public static void BuildScene(Action builder)
		{
			int first = objects.Count;
			loading = true;
			try
			{
				builder();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Activate(mb);
				}
			}
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started || !mb.awoken || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				Message(mb, "Start", null);
			}
		}

		static void CallAll(string name)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.started || !mb.isActiveAndEnabled) continue;
				MethodInfo m = FindMethod(mb.GetType(), name, 0);
				if (m != null) Call(mb, m, null);
			}
		}

		// ---- the frame ------------------------------------------------------------------------

		/// <summary>Runs an action at the start of the next frame (native plug-ins answer this way).</summary>
		public static void Post(Action action) => posted.Add(action);

		/// <summary>Runs one frame of dt real seconds.</summary>
		public static void Step(float dt)
		{
			Time.BeginFrame(dt);
			foreach (Action a in posted.ToArray())
			{
				posted.Remove(a);
				try { a(); } catch (Exception e) { Debug.LogException(e); }
			}
			RunStarts();
			fixedAccumulator += Math.Min(dt, Time.maximumDeltaTime) * Time.timeScale;
			while (fixedAccumulator >= Time.fixedDeltaTime)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				CallAll("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			RunStarts();
			CallAll("Update");
			RunCoroutines();
			RunInvokes();
			Animation.AdvanceAll(Time.deltaTime);
			CallAll("LateUpdate");
			EndOfFrame();
			Input.Advance();
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				if (c.Ready()) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			List<PendingInvoke> due = invokes.FindAll(i => Time.time >= i.due);
			if (due.Count == 0) return;
			invokes.RemoveAll(i => Time.time >= i.due);
			foreach (PendingInvoke i in due)
			{
				if (i.owner.destroyed) continue;
				MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
				if (m == null) { Debug.LogError($"Trying to Invoke method: {i.owner.GetType().Name}.{i.method} couldn't be called."); continue; }
				Call(i.owner, m, null);
			}
		}

		static void EndOfFrame()
		{
			foreach (PendingDestroy d in destroyQueue.ToArray())
			{
				if (Time.time < d.due) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.target);
			}
			SceneManager.LoadPending();
			Screen.ApplyPending();
			// PlayerPrefs are written at the end of any frame that changed them, where Unity
			// writes them only on quit or an explicit Save.
			PlayerPrefs.SaveIfDirty();
		}

		internal static void ScheduleDestroy(Object obj, float t) =>
			destroyQueue.Add(new PendingDestroy { target = obj, due = Time.time + t });

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) HierarchyActivationChanged(go, false);
				DestroyTree(go.transform);
				go.transform.parentT?.children.Remove(go.transform);
				go.transform.parentT = null;
			}
			else if (obj is Component c)
			{
				// Destroying a Transform silently does nothing here, while Unity refuses it with a
				// logged error.
				if (c is Transform) return;
				if (c is MonoBehaviour mb)
				{
					if (mb.awoken && mb.isActiveAndEnabled) Message(mb, "OnDisable", null);
					// OnDestroy is sent even to a behaviour whose Awake never ran, unlike Unity,
					// which sends it only to behaviours that were active.
					Message(mb, "OnDestroy", null);
					mb.StopAllCoroutines();
					behaviours.Remove(mb);
				}
				c.destroyed = true;
				c.go.components.Remove(c);
				if (c is Collider col) Physics.colliders.Remove(col);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(Transform t)
		{
			foreach (Transform child in t.children.ToArray()) DestroyTree(child);
			foreach (Component c in t.go.components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.awoken) Message(mb, "OnDestroy", null);
					mb.StopAllCoroutines();
					behaviours.Remove(mb);
				}
				if (c is Collider col) Physics.colliders.Remove(col);
				c.destroyed = true;
			}
			t.go.destroyed = true;
			objects.Remove(t.go);
		}

		/// <summary>Destroys every object that is not kept with DontDestroyOnLoad (a scene change).</summary>
		internal static void UnloadScene()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parentT == null && !go.dontDestroy) DestroyNow(go);
			}
			destroyQueue.RemoveAll(d => d.target.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}
	}
}
