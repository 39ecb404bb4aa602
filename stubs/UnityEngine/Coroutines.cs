// Part of the Unity engine stand-in: yield instructions, coroutines and Invoke, run once a frame after Update.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// Base of everything a coroutine can yield. A type that makes the coroutine wait (WWW, AsyncOperation) overrides
	// keepWaiting: the coroutine resumes, after Update, in the first frame where keepWaiting is false.
	public class YieldInstruction
	{
		internal virtual bool keepWaiting { get { return false; } }
	}

	// Resumes after this many seconds of scaled time (Time.time).
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Plug-in: `new AsyncOperation(work)` runs `work` at the start of the next frame and is done from then on.
	public class AsyncOperation : YieldInstruction
	{
		internal AsyncOperation(Action work) { Scheduler.nextFrame.Add(() => { try { work?.Invoke(); } finally { isDone = true; } }); }
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress jumps from 0 to 1 here; Unity reports values in between while a load is under
		/// way.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		internal override bool keepWaiting { get { return !isDone; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object waitOn;
		internal double wakeAt;
		internal int lastStep;
		internal Coroutine() { }
		internal override bool keepWaiting { get { return !done; } }
	}

	static class Scheduler
	{
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Action> nextFrame = new List<Action>();
		const double Eps = 1e-5;

		internal class Invocation
		{
			internal MonoBehaviour target;
			internal string name;
			internal double due;
			internal bool cancelled;
		}

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!mb.go.Live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, name = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.lastStep = Time.frameCount;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Messaging.Report(e, co.owner, co.name ?? "coroutine"); co.done = true; break; }
				if (co.done) break;
				if (!more)
				{
					co.stack.Pop();
					co.done = co.stack.Count == 0;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator sub) { co.stack.Push(sub); continue; }
				co.waitOn = y;
				co.wakeAt = y is WaitForSeconds w ? Time.now + w.seconds : 0;
				break;
			}
		}

		static bool Ready(Coroutine co)
		{
			if (co.waitOn is WaitForSeconds) return Time.now >= co.wakeAt - Eps;
			if (co.waitOn is YieldInstruction y) return !y.keepWaiting;
			return true;
		}

		internal static void Stop(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines) if (co.owner == (object)mb && which(co)) co.done = true;
		}

		// After Update: coroutines whose wait is over, then the Invokes that are due.
		internal static void Run()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.lastStep == Time.frameCount) continue;
				if (co.owner.destroyed || !co.owner.go.Live) co.done = true;
				else if (Ready(co)) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.cancelled || inv.target.destroyed) { inv.cancelled = true; continue; }
				if (Time.now < inv.due - Eps) continue;
				inv.cancelled = true;
				var m = Messaging.Pick(Messaging.Find(inv.target.GetType(), inv.name), null);
				if (m == null) Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.name + " couldn't be called.");
				else Messaging.Call(inv.target, m, null, out _);
			}
			invokes.RemoveAll(i => i.cancelled);
		}

		internal static void Invoke(MonoBehaviour mb, string name, float delay)
		{
			invokes.Add(new Invocation { target = mb, name = name, due = Time.now + delay });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (Invocation i in invokes) if (i.target == (object)mb && (name == null || i.name == name)) i.cancelled = true;
		}
		internal static bool IsInvoking(MonoBehaviour mb, string name)
		{
			return invokes.Exists(i => !i.cancelled && i.target == (object)mb && (name == null || i.name == name));
		}

		internal static void RunNextFrameWork()
		{
			Action[] work = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action a in work)
				try { a(); } catch (Exception e) { Messaging.Report(e, a.Target ?? a, "next-frame work"); }
		}

		internal static void Clear() { coroutines.Clear(); invokes.Clear(); nextFrame.Clear(); }
	}
}
