// Part of the Unity engine stand-in: WWW without a network; every request fails on the next frame.
using System;

namespace UnityEngine
{
	public class WWW : YieldInstruction, IDisposable
	{
		readonly AsyncOperation op = new AsyncOperation(null);

		public WWW(string url) { this.url = url; }

		public string url { get; private set; }
		public bool isDone { get { return op.isDone; } }
		public float progress { get { return op.progress; } }
		public string error { get { return isDone ? "offline stand-in: no network" : null; } }
		public string text { get { return ""; } }
		internal override bool keepWaiting { get { return !isDone; } }
		public void Dispose() { }
	}
}
