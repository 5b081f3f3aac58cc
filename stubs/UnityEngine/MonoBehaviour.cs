// Stand-in for the Unity engine (UnityEngine 4.x API): MonoBehaviour, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	// Both resume on the next frame.
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal string method;
		internal IEnumerator root;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		int waitFrame;
		double waitUntil;
		Coroutine waitFor;

		internal Coroutine(IEnumerator routine) => stack.Push(root = routine);
		internal bool Ready => !done && Time.frameCount >= waitFrame && Time.t >= waitUntil - 1e-5 && (waitFor == null || waitFor.done);

		// Runs to the next yield: null, WaitForSeconds, a Coroutine or a nested IEnumerator.
		internal void Run()
		{
			while (!done)
			{
				if (stack.Count == 0)
				{
					done = true;
					return;
				}
				bool more;
				try
				{
					more = stack.Peek().MoveNext();
				}
				catch (Exception e)
				{
					done = true;
					Messages.Fail(e);
					return;
				}
				if (done)
					return;
				if (!more)
				{
					stack.Pop();
					continue;
				}
				var y = stack.Peek().Current;
				if (y is IEnumerator inner)
				{
					stack.Push(inner);
					continue;
				}
				waitFrame = Time.frameCount + 1;
				waitUntil = y is WaitForSeconds w ? Time.t + w.seconds : 0;
				waitFor = y as Coroutine;
				return;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		List<Coroutine> routines = new List<Coroutine>();
		List<(string name, double at)> invokes = new List<(string, double)>();

		public static void print(object message) => Debug.Log(message);
		public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var e = Messages.Invoke(this, methodName, value, false, out _) as IEnumerator;
			if (e == null)
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return e == null ? null : Begin(e, methodName);
		}

		Coroutine Begin(IEnumerator routine, string method)
		{
			var co = new Coroutine(routine) { method = method };
			routines.Add(co);
			Resume(co);
			return co;
		}

		// Unity resumes waits in the order they were made: a routine goes to the back each time it yields.
		void Resume(Coroutine c)
		{
			c.Run();
			if (routines.Remove(c))
				routines.Add(c);
		}

		public void StopCoroutine(string methodName) => Stop(c => c.method == methodName);
		public void StopAllCoroutines() => Stop(c => true);

		void Stop(Predicate<Coroutine> match)
		{
			foreach (var c in routines.FindAll(match))
				c.done = true;
			routines.RemoveAll(match);
		}

		public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.t + time));

		// Each frame while the object is active.
		internal void Tick()
		{
			foreach (var i in invokes.ToArray())
				if (Time.t >= i.at - 1e-5 && invokes.Remove(i))
					Messages.Call(this, i.name);
			foreach (var c in routines.ToArray())
				if (c.Ready)
					Resume(c);
			routines.RemoveAll(c => c.done);
		}

		internal void Kill()
		{
			StopAllCoroutines();
			invokes.Clear();
		}

		internal override void Message(string name) => Messages.Call(this, name);

		internal override void Cloned()
		{
			routines = new List<Coroutine>();
			invokes = new List<(string, double)>();
		}
	}
}
