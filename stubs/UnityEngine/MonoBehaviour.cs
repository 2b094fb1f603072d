// Stand-in for UnityEngine.MonoBehaviour and its coroutines, yield instructions and Invoke.
// Coroutines run synchronously to their first yield; StopCoroutine(string) stops only the ones
// started by that string; a void method started by name is simply called once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal float resumeAt;
		internal int lastStepFrame;
		internal object waitingOn;

		// Runs the routine to its next yield; false when it has finished.
		internal void Step()
		{
			lastStepFrame = Time.frameCount;
			waitingOn = null;
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				done = true;
				return;
			}
			object y = routine.Current;
			if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
			else if (y is Coroutine) waitingOn = y;
			else if (y is IEnumerator nested) waitingOn = owner.StartCoroutine(nested) ?? (object)null;
		}

		internal bool Ready()
		{
			if (lastStepFrame == Time.frameCount) return false;
			if (waitingOn is Coroutine c) return c.done;
			return Time.time >= resumeAt;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => StartRoutine(routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, value != null ? 1 : 0);
			if (m == null)
			{
				Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
			if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				EngineLoop.Call(this, m, args);
				return null;
			}
			if (!go.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
				return null;
			}
			IEnumerator routine = (IEnumerator)EngineLoop.Call(this, m, args);
			return routine == null ? null : StartRoutine(routine, methodName);
		}

		internal Coroutine StartRoutine(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!go.activeInHierarchy || destroyed)
			{
				Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, routine = routine, methodName = methodName };
			EngineLoop.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in EngineLoop.coroutines)
			{
				if (c.owner == this && c.methodName == methodName) c.done = true;
			}
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in EngineLoop.coroutines)
			{
				if (ReferenceEquals(c.owner, this)) c.done = true;
			}
		}

		public void Invoke(string methodName, float time) =>
			EngineLoop.invokes.Add(new EngineLoop.PendingInvoke { owner = this, method = methodName, due = Time.time + time });
	}
}
