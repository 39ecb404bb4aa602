// Part of the Unity engine stand-in: EngineHost, the frame loop a host drives, and the scene registry behind it.
//
// A host calls EngineHost.Reset() (the scene there was is unloaded: OnDisable and OnDestroy), builds the scene with
// new GameObject(..) and AddComponent (Awake and OnEnable run inside the call, Start before the object's first
// Update), then drives it with Frame() / RunFrames(n) / RunSeconds(s), 0.02 s of simulated time a frame.
// Prefabs: Unity prefabs are assets, not scene objects. EngineHost.NewPrefab(name) makes one (objects parented
// under a prefab become part of it). Add components after the object is a prefab, so that no Awake runs. A prefab
// is left out of Find, FindObjectOfType, FindWithTag, updates, physics and messages, and gets no Awake/Start/Update.
// Object.Instantiate(prefab, ...) makes an ordinary scene copy: its root is active, its children keep the prefab's
// activeSelf, and Awake/OnEnable run inside Instantiate.
// A game callback that throws is logged with Debug.LogError, as Unity does, and the frame goes on; ExceptionCount and
// LastException let a host or a test notice.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float Step = 0.02f;
		public static int FrameCount { get { return Time.frameCount; } }
		public static int ExceptionCount { get; internal set; }
		public static Exception LastException { get; internal set; }

		public static void Reset()
		{
			// The scene there was is unloaded, as Unity does: its behaviours get OnDisable and OnDestroy.
			Scene.Finish(Scene.behaviours.ToArray());
			foreach (GameObject go in Scene.objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			Scene.Clear();
			Scheduler.Clear();
			Physics.Reset();
			Time.Reset();
			Input.Clear();
			Random.InitState(0);
			Application.platform = RuntimePlatform.Android;
			Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
			ExceptionCount = 0;
			LastException = null;
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.now += Step * Time.timeScale;
			Time.real += Step;
			Scheduler.RunNextFrameWork();
			Scene.RunStarts();
			Scene.Broadcast("FixedUpdate");
			Physics.Step();
			Scene.RunStarts();
			Scene.Broadcast("Update");
			Scheduler.Run();
			Scene.Broadcast("LateUpdate");
			GUI.Drawn.Clear();
			GUI.Labels.Clear();
			Scene.Broadcast("OnGUI");
			Scene.ProcessDestroys();
			Input.EndFrame();
		}

		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void RunSeconds(float s) { RunFrames((int)Math.Ceiling(s / Step - 1e-4)); }

		public static GameObject NewPrefab(string name)
		{
			var go = new GameObject(name, false) { prefab = true };
			Scene.Register(go);
			return go;
		}

		public static void SendApplicationPause(bool paused) { Scene.Broadcast("OnApplicationPause", paused, true); }
		public static void Quit() { Scene.Broadcast("OnApplicationQuit", null, true); }
	}

	static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<KeyValuePair<double, Object>> delayedDestroys = new List<KeyValuePair<double, Object>>();
		static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
		static bool dirty;

		internal static void Clear()
		{
			objects.Clear(); behaviours.Clear(); colliders.Clear();
			pendingDestroys.Clear(); delayedDestroys.Clear(); pendingStarts.Clear();
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void Register(Component c)
		{
			if (c is MonoBehaviour mb) { behaviours.Add(mb); pendingStarts.Add(mb); }
			else if (c is Collider col) colliders.Add(col);
		}

		internal static IEnumerable<Object> LiveObjects(Type type)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.Live) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static void MarkPrefab(GameObject go)
		{
			go.prefab = true;
			foreach (Transform c in go.transform.children) MarkPrefab(c.go);
		}

		// Brings every behaviour under go in line with its object's state: Awake/OnEnable when it is live,
		// OnDisable and its coroutines stopped when it is not.
		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					if (!go.Live) Scheduler.Stop(mb, co => true);
					Wake(mb);
				}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.go);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			bool live = !mb.destroyed && mb.go.Live;
			if (live && !mb.awoken)
			{
				mb.awoken = true;
				Messaging.Callback(mb, "Awake");
				live = !mb.destroyed && mb.go.Live;
			}
			if (live && mb.enabledField && !mb.onEnableSent)
			{
				mb.onEnableSent = true;
				Messaging.Callback(mb, "OnEnable");
			}
			else if ((!live || !mb.enabledField) && mb.onEnableSent)
			{
				mb.onEnableSent = false;
				Messaging.Callback(mb, "OnDisable");
			}
		}

		internal static void RunStarts()
		{
			for (int i = 0; i < pendingStarts.Count;)
			{
				MonoBehaviour mb = pendingStarts[i];
				if (mb.destroyed) pendingStarts.RemoveAt(i);
				else if (mb.enabledField && mb.awoken && mb.go.Live)
				{
					pendingStarts.RemoveAt(i);
					mb.started = true;
					Messaging.Callback(mb, "Start");
				}
				else i++;
			}
		}

		internal static void Broadcast(string name, object arg = null, bool all = false)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.go.Live && (all || mb.enabledField && mb.started)) Messaging.Callback(mb, name, arg);
		}

		internal static void ProcessDestroys()
		{
			for (int i = delayedDestroys.Count - 1; i >= 0; i--)
				if (delayedDestroys[i].Key <= Time.now + 1e-5)
				{
					pendingDestroys.Add(delayedDestroys[i].Value);
					delayedDestroys.RemoveAt(i);
				}
			while (pendingDestroys.Count > 0)
			{
				Object[] batch = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
			if (!dirty) return;
			dirty = false;
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(o => o.destroyed);
			colliders.RemoveAll(o => o.destroyed);
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			dirty = true;
			if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component comp)
			{
				if (comp is MonoBehaviour mb) Finish(new[] { mb });
				comp.destroyed = true;
				comp.go.components.Remove(comp);
			}
			else if (o is GameObject go)
			{
				var nodes = new List<GameObject>();
				Collect(go, nodes);
				var mbs = new List<MonoBehaviour>();
				foreach (GameObject n in nodes) foreach (Component c in n.components) if (c is MonoBehaviour mb) mbs.Add(mb);
				Finish(mbs);
				foreach (GameObject n in nodes)
				{
					n.destroyed = true;
					foreach (Component c in n.components) c.destroyed = true;
				}
				Transform p = go.transform.parentT;
				if (p != null) p.children.Remove(go.transform);
			}
			else o.destroyed = true;
		}

		internal static void Finish(IList<MonoBehaviour> mbs)
		{
			foreach (MonoBehaviour mb in mbs)
				if (mb.onEnableSent) { mb.onEnableSent = false; Messaging.Callback(mb, "OnDisable"); }
			foreach (MonoBehaviour mb in mbs)
			{
				if (mb.awoken) Messaging.Callback(mb, "OnDestroy");
				Scheduler.Stop(mb, co => true);
				Scheduler.CancelInvoke(mb, null);
			}
		}

		static void Collect(GameObject go, List<GameObject> nodes)
		{
			nodes.Add(go);
			foreach (Transform c in go.transform.children) Collect(c.go, nodes);
		}
	}
}
