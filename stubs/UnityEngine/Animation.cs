// Stand-in for Unity's legacy Animation: clips by name with length, speed and wrap mode, Play,
// CrossFade (as an instant switch), Stop, Rewind, isPlaying (false once a Once clip ends) and
// animation events fired when a playing clip passes their time. A clip name the scene did not
// give is a blank 1-second placeholder clip.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		internal readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
		public AnimationEvent[] events => eventList.ToArray();
		public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public float speed = 1f;
		public WrapMode wrapMode;
		public float time;
		public bool enabled;
		public float length => clip.length;
		internal WrapMode EffectiveWrap => wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode;
	}

	public class Animation : Behaviour, IEnumerable
	{
		internal static readonly List<Animation> all = new List<Animation>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name gets a new blank 1-second clip, so this never gives null, unlike
				// Unity, which returns null.
				if (!states.TryGetValue(name, out AnimationState s))
				{
					s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
					states[name] = s;
				}
				return s;
			}
		}

		public void AddClip(AnimationClip c, string newName)
		{
			states[newName] = new AnimationState { name = newName, clip = c };
			if (clip == null) clip = c;
		}
		public IEnumerator GetEnumerator() => new List<AnimationState>(states.Values).GetEnumerator();

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values) if (s.enabled) return true;
				return false;
			}
		}

		public bool Play() => clip != null && Play(clip.name);
		/// <summary>
		/// Always returns true, even for a name no clip was added under; Unity returns false when
		/// it cannot play it.
		/// </summary>
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			foreach (AnimationState other in states.Values)
			{
				if (other != s && other.enabled) { other.enabled = false; other.time = 0; }
			}
			if (!s.enabled) s.time = 0;
			s.enabled = true;
			return true;
		}
		/// <summary>
		/// Switches at once with no blend, unlike Unity, which fades over time.
		/// </summary>
		public void CrossFade(string animation) => Play(animation);
		public void Stop()
		{
			foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; }
		}
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0; }

		internal static void AdvanceAll(float dt)
		{
			all.RemoveAll(a => a.destroyed);
			foreach (Animation a in all.ToArray())
			{
				if (a.enabled && a.gameObject.activeInHierarchy) a.Advance(dt);
			}
		}

		void Advance(float dt)
		{
			foreach (AnimationState s in new List<AnimationState>(states.Values))
			{
				if (!s.enabled) continue;
				float before = s.time, length = s.length;
				s.time += dt * s.speed;
				WrapMode mode = s.EffectiveWrap;
				// PingPong wraps forward like Loop here; Unity plays it back and forth.
				bool loops = mode == WrapMode.Loop || mode == WrapMode.PingPong;
				if (mode == WrapMode.ClampForever && before >= length)
				{
					s.time = length;
					continue;
				}
				if (s.time < length)
				{
					FireEvents(s, before, s.time);
					continue;
				}
				// Events fire over [before, time): the intervals of successive frames tile the clip.
				FireEvents(s, before, length + 1e-6f);
				if (loops)
				{
					s.time = length > 0 ? s.time % length : 0;
					FireEvents(s, 0, s.time);
				}
				else if (mode == WrapMode.ClampForever) s.time = length;
				else { s.enabled = false; s.time = 0; }
			}
		}

		void FireEvents(AnimationState s, float from, float to)
		{
			foreach (AnimationEvent e in s.clip.events)
			{
				if (e.time >= from && e.time < to)
				{
					EngineLoop.Send(gameObject, e.functionName, null);
				}
			}
		}
	}
}
