// Part of the Unity engine stand-in: colliders as axis-aligned boxes in world space, and the CharacterController.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Bounds bounds { get { GetBox(out Vector3 min, out Vector3 max); var b = new Bounds(); b.SetMinMax(min, max); return b; } }

		internal bool Live { get { return enabled && !destroyed && go.Live; } }
		internal virtual void Local(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.zero; }

		// The world-space box around the local box (center/size, scaled and turned with the transform).
		internal virtual void GetBox(out Vector3 min, out Vector3 max)
		{
			Local(out Vector3 c, out Vector3 s);
			Transform t = transform;
			Quaternion r = t.rotation;
			Vector3 h = Vector3.Scale(s, t.lossyScale) * 0.5f, world = t.TransformPoint(c);
			Vector3 ax = Abs(r * Vector3.right) * Math.Abs(h.x), ay = Abs(r * Vector3.up) * Math.Abs(h.y), az = Abs(r * Vector3.forward) * Math.Abs(h.z);
			Vector3 e = ax + ay + az;
			min = world - e;
			max = world + e;
		}
		static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override void Local(out Vector3 c, out Vector3 s) { c = center; s = size; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override void GetBox(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, world = transform.TransformPoint(center);
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			min = world - Vector3.one * r;
			max = world + Vector3.one * r;
		}
	}

	// An upright box of radius/height; Move stops on the top of solid (non-trigger) colliders below.
	public class CharacterController : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public Vector3 center { get; set; }
		public float stepOffset { get; set; } = 0.3f;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		internal override void GetBox(out Vector3 min, out Vector3 max) { Box(transform.position, out min, out max); }
		void Box(Vector3 position, out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z)), h = Math.Max(height * Math.Abs(s.y) * 0.5f, r);
			Vector3 c = position + transform.rotation * Vector3.Scale(center, s), e = new Vector3(r, h, r);
			min = c - e;
			max = c + e;
		}

		/// <summary>
		/// Move here only lands on the tops of solid boxes below and passes through walls and
		/// ceilings, unlike Unity, which sweeps the capsule against solid colliders in every
		/// direction and slides along them.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled) return CollisionFlags.None;
			Transform t = transform;
			Vector3 start = t.position, target = start + motion;
			bool grounded = false;
			if (motion.y <= 0f)
			{
				Box(start, out Vector3 min0, out _);
				Box(target, out Vector3 min, out Vector3 max);
				float reach = min0.y + stepOffset, best = float.NegativeInfinity;
				foreach (Collider c in Scene.colliders)
				{
					if (c.isTrigger || c.go == go || !c.Live) continue;
					c.GetBox(out Vector3 cmin, out Vector3 cmax);
					if (cmax.y <= reach && cmax.y >= min.y - 1e-4f && cmax.y > best
						&& cmin.x < max.x && min.x < cmax.x && cmin.z < max.z && min.z < cmax.z)
						best = cmax.y;
				}
				if (!float.IsNegativeInfinity(best))
				{
					target.y += best - min.y;
					grounded = true;
				}
			}
			float dt = Time.deltaTime;
			velocity = dt > 0f ? (target - start) / dt : Vector3.zero;
			t.position = target;
			isGrounded = grounded;
			return grounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}
}
