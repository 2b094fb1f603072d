// Stand-in for Unity's physics: colliders as boxes from their center/size and the transform,
// trigger enter/stay/exit for overlapping pairs in which one side is a trigger and one side
// moves (a Rigidbody or a CharacterController), the layer ignore matrix and IgnoreCollision,
// CharacterController.Move standing on solid colliders, and falling non-kinematic Rigidbodies
// that send OnCollisionEnter when they meet a solid collider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 min, max;
		public bool Intersects(Bounds b) =>
			min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
		internal bool Live => enabled && !destroyed && go.activeInHierarchy;
		internal virtual Vector3 LocalCenter => Vector3.zero;
		internal virtual Vector3 LocalSize => Vector3.one;

		public Bounds bounds
		{
			get
			{
				Vector3 c = LocalCenter, h = LocalSize * 0.5f;
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
					min = Vector3.Min(min, p);
					max = Vector3.Max(max, p);
				}
				return new Bounds { min = min, max = max };
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter => center;
		internal override Vector3 LocalSize => size;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// The sphere always sits on its transform's origin here, while Unity's SphereCollider also
		/// has a center offset.
		/// </summary>
		internal override Vector3 LocalSize => Vector3.one * radius * 2f;
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public float stepOffset = 0.3f;
		public bool isGrounded { get; private set; }
		internal override Vector3 LocalCenter => center;
		internal override Vector3 LocalSize => new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f);

		// Moves freely sideways; downward it stops on the top of a solid collider beneath it.
		public void Move(Vector3 motion)
		{
			float oldBottom = bounds.min.y;
			transform.position += motion;
			isGrounded = false;
			// Only a level or downward move is checked, so an upward move passes through anything,
			// where Unity's controller is blocked.
			if (enabled && motion.y <= 0f)
			{
				Bounds b = bounds;
				float? top = null;
				Collider ground = null;
				foreach (Collider c in Physics.colliders)
				{
					if (c == this || c.isTrigger || !c.Live || c.gameObject == gameObject || Physics.Ignored(this, c)) continue;
					Bounds o = c.bounds;
					if (o.max.x < b.min.x || o.min.x > b.max.x || o.max.z < b.min.z || o.min.z > b.max.z) continue;
					if (o.max.y > oldBottom + stepOffset || o.max.y < b.min.y) continue;
					if (top == null || o.max.y > top) { top = o.max.y; ground = c; }
				}
				if (top is float y)
				{
					transform.position += new Vector3(0, y - b.min.y, 0);
					isGrounded = true;
					EngineLoop.Send(gameObject, "OnControllerColliderHit", new object[] { new ControllerColliderHit { collider = ground } });
				}
			}
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider.transform;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		/// <summary>
		/// AddForce below changes this at once, while Unity applies a force during the next physics
		/// step, so reading the velocity right after AddForce there still shows the old value.
		/// </summary>
		public Vector3 velocity;
		// a force applied for one fixed step
		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime / mass; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider.transform;

	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly List<Collider> colliders = new List<Collider>();
		static readonly bool[,] ignoredLayers = new bool[32, 32];
		static readonly HashSet<(Collider, Collider)> ignoredPairs = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> triggerContacts = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(Collider, Collider)> solidContacts = new HashSet<(Collider, Collider)>();

		internal static void ResetState()
		{
			colliders.Clear();
			Array.Clear(ignoredLayers, 0, ignoredLayers.Length);
			ignoredPairs.Clear();
			triggerContacts.Clear();
			solidContacts.Clear();
			gravity = new Vector3(0, -9.81f, 0);
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignoredLayers[layer1, layer2] = ignore;
			ignoredLayers[layer2, layer1] = ignore;
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignoredLayers[layer1, layer2];
		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
		{
			if (a == null || b == null) return;
			if (ignore) { ignoredPairs.Add((a, b)); ignoredPairs.Add((b, a)); }
			else { ignoredPairs.Remove((a, b)); ignoredPairs.Remove((b, a)); }
		}

		internal static bool Ignored(Collider a, Collider b) =>
			ignoredLayers[a.gameObject.layer & 31, b.gameObject.layer & 31] || ignoredPairs.Contains((a, b));

		// One fixed step: falling bodies, then the trigger contacts.
		internal static void Simulate(float dt)
		{
			// each live collider's body, found once per step
			List<Collider> live = colliders.FindAll(c => c.Live);
			Dictionary<Collider, Rigidbody> bodies = new Dictionary<Collider, Rigidbody>();
			foreach (Collider c in live) bodies[c] = c.attachedRigidbody;
			bool Moves(Collider c) => c is CharacterController || bodies[c] != null;

			foreach (Collider c in live)
			{
				Rigidbody rb = bodies[c];
				if (rb == null || rb.isKinematic || !c.Live || rb.gameObject != c.gameObject) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				rb.transform.position += rb.velocity * dt;
				if (c.isTrigger) continue;
				Bounds b = c.bounds;
				foreach (Collider o in live)
				{
					if (o == c || o.isTrigger || !o.Live || Ignored(c, o) || bodies[o] == rb) continue;
					bool touching = b.Intersects(o.bounds);
					if (!touching) { solidContacts.Remove((c, o)); continue; }
					if (!solidContacts.Add((c, o))) continue;
					// A hit only zeroes the moving body's velocity and leaves the boxes
					// overlapping, where Unity's solver separates them.
					rb.velocity = Vector3.zero;
					EngineLoop.Send(c.gameObject, "OnCollisionEnter", new object[] { new Collision { collider = o } });
					EngineLoop.Send(o.gameObject, "OnCollisionEnter", new object[] { new Collision { collider = c } });
				}
			}

			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			live = live.FindAll(c => c.Live);
			Dictionary<Collider, Bounds> boxes = new Dictionary<Collider, Bounds>();
			foreach (Collider c in live) boxes[c] = c.bounds;
			foreach (Collider a in live)
			{
				if (!Moves(a)) continue;
				foreach (Collider b in live)
				{
					if (a == b || a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || Ignored(a, b)) continue;
					if (Moves(b) && b.GetInstanceID() < a.GetInstanceID()) continue;
					if (bodies[a] != null && bodies[a] == bodies[b]) continue;
					if (boxes[a].Intersects(boxes[b])) now.Add((a, b));
				}
			}
			foreach (var pair in now)
			{
				string message = triggerContacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
				SendTrigger(pair.Item1, pair.Item2, message);
			}
			foreach (var pair in triggerContacts)
			{
				if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live) SendTrigger(pair.Item1, pair.Item2, "OnTriggerExit");
			}
			triggerContacts = now;
		}

		static void SendTrigger(Collider a, Collider b, string message)
		{
			if (!a.Live || !b.Live) return;
			EngineLoop.Send(a.gameObject, message, new object[] { b });
			if (!a.Live || !b.Live) return;
			EngineLoop.Send(b.gameObject, message, new object[] { a });
			Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
			if (ra != null && ra.gameObject != a.gameObject) EngineLoop.Send(ra.gameObject, message, new object[] { b });
			if (rb != null && rb.gameObject != b.gameObject) EngineLoop.Send(rb.gameObject, message, new object[] { a });
		}
	}
}
