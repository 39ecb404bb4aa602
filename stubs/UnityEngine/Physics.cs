// Part of the Unity engine stand-in: Physics (ray and line casts against collider boxes, trigger events each fixed step).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Cast(ray.origin, ray.direction, float.PositiveInfinity, DefaultRaycastLayers, out hitInfo); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Cast(ray.origin, ray.direction, distance, DefaultRaycastLayers, out hitInfo); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			Vector3 d = end - start;
			return Cast(start, d, d.magnitude, DefaultRaycastLayers, out hitInfo);
		}

		// Nearest box entered by the ray within distance; a ray that starts inside a box does not hit it.
		static bool Cast(Vector3 origin, Vector3 direction, float distance, int layerMask, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero) return false;
			float best = distance;
			bool found = false;
			foreach (Collider c in Scene.colliders)
			{
				if (!c.Live || (layerMask & (1 << c.go.layer)) == 0) continue;
				c.GetBox(out Vector3 min, out Vector3 max);
				float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
				int axis = -1;
				for (int i = 0; i < 3 && tmin <= tmax; i++)
				{
					if (Math.Abs(dir[i]) < 1e-9f)
					{
						if (origin[i] < min[i] || origin[i] > max[i]) tmin = float.PositiveInfinity;
						continue;
					}
					float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
					if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
					if (t1 > tmin) { tmin = t1; axis = i; }
					tmax = Math.Min(tmax, t2);
				}
				if (axis < 0 || tmin > tmax || tmin < 0f || tmin > best) continue;
				best = tmin;
				found = true;
				Vector3 n = Vector3.zero;
				n[axis] = dir[axis] > 0f ? -1f : 1f;
				hit.point = origin + dir * tmin;
				hit.normal = n;
				hit.distance = tmin;
				hit.collider = c;
			}
			return found;
		}

		static Dictionary<long, Collider[]> contacts = new Dictionary<long, Collider[]>();
		static readonly List<Collider> live = new List<Collider>();

		internal static void Reset() { contacts.Clear(); }

		// One fixed step: boxes that overlap (at least one a trigger, not on the same GameObject) get
		// OnTriggerEnter, then OnTriggerStay on later steps, and OnTriggerExit when they part or one side goes away.
		internal static void Step()
		{
			live.Clear();
			foreach (Collider c in Scene.colliders) if (c.Live) live.Add(c);
			int n = live.Count;
			var min = new Vector3[n];
			var max = new Vector3[n];
			for (int i = 0; i < n; i++) live[i].GetBox(out min[i], out max[i]);
			int[] order = new int[n];
			float[] keys = new float[n];
			for (int i = 0; i < n; i++) { order[i] = i; keys[i] = min[i].x; }
			Array.Sort(keys, order);
			var now = new Dictionary<long, Collider[]>();
			for (int a = 0; a < n; a++)
			{
				int i = order[a];
				for (int b = a + 1; b < n && min[order[b]].x < max[i].x; b++)
				{
					int j = order[b];
					Collider ci = live[i], cj = live[j];
					// No Rigidbody is needed for a pair here; Unity sends trigger messages only
					// when at least one of the two has a Rigidbody.
					if (ci.go == cj.go || !(ci.isTrigger || cj.isTrigger)) continue;
					if (!(min[i].y < max[j].y && min[j].y < max[i].y && min[i].z < max[j].z && min[j].z < max[i].z)) continue;
					if (ci.instanceId > cj.instanceId) { Collider x = ci; ci = cj; cj = x; }
					now[((long)(uint)ci.instanceId << 32) | (uint)cj.instanceId] = new[] { ci, cj };
				}
			}
			var before = contacts;
			contacts = now;
			foreach (var p in now) Send(p.Value, before.ContainsKey(p.Key) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in before) if (!now.ContainsKey(p.Key)) Send(p.Value, "OnTriggerExit");
		}

		static void Send(Collider[] pair, string message)
		{
			Deliver(pair[0], pair[1], message);
			Deliver(pair[1], pair[0], message);
		}

		static void Deliver(Collider self, Collider other, string message)
		{
			if (self.destroyed || !self.go.Live) return;
			foreach (Component c in self.go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && self.go.Live) Messaging.Callback(mb, message, other);
		}
	}
}
