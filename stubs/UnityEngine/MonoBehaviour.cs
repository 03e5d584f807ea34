// Stand-in for the Unity engine: MonoBehaviour, coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnableDone, queued;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
		// Runs the named method (any access, 0 or 1 parameter) as a coroutine
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.FindMessage(GetType(), methodName, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator e = (IEnumerator)Engine.Invoke(m, this, m.GetParameters().Length == 0 ? null : new[] { value });
			return Engine.StartRoutine(this, e, methodName);
		}
		/// <summary>
		/// Only the by-name form exists here; Unity also stops a coroutine by its IEnumerator or
		/// Coroutine handle and has StopAllCoroutines.
		/// </summary>
		public void StopCoroutine(string methodName) => Engine.StopRoutines(this, methodName);
		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	// Waits in scaled game time
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string method;
		readonly IEnumerator routine;
		internal bool done;
		object wait;
		double resumeAt;
		int lastFrame;
		Coroutine waiter;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method) { this.owner = owner; this.routine = routine; this.method = method; }

		// Whether what it yielded on is over
		internal bool Ready => wait switch
		{
			Coroutine c => c.done,
			AsyncOperation a => a.isDone,
			WWW w => w.isDone,
			WaitForSeconds _ => Time.frameCount > lastFrame && Time.time >= resumeAt,
			_ => Time.frameCount > lastFrame,
		};

		// Runs to the next yield
		internal void Step()
		{
			lastFrame = Time.frameCount;
			object y;
			try
			{
				if (!routine.MoveNext()) { Finish(); return; }
				y = routine.Current;
			}
			catch (Exception e) { Engine.LogException(e); Finish(); return; }
			if (y is IEnumerator nested) y = owner.StartCoroutine(nested);
			if (y is Coroutine c && !c.done) c.waiter = this;
			if (y is WaitForSeconds w) resumeAt = Time.time + (double)w.seconds;
			wait = y;
		}

		void Finish()
		{
			done = true;
			Coroutine w = waiter;
			waiter = null;
			if (w != null && !w.done) w.Step();
		}
	}
}
