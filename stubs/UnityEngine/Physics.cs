// Stand-in for the Unity engine (UnityEngine): physics, kept plain: colliders as axis-aligned world boxes, rigidbodies integrated on the fixed step, trigger messages, overlap and ray queries, and bodies resting on static sphere colliders.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	/// <summary>An axis-aligned box in world space.</summary>
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Vector3 min { get { return new Vector3(center.x - extents.x, center.y - extents.y, center.z - extents.z); } }
		public Vector3 max { get { return new Vector3(center.x + extents.x, center.y + extents.y, center.z + extents.z); } }

		public bool Intersects(Bounds other)
		{
			Vector3 a0 = min, a1 = max, b0 = other.min, b1 = other.max;
			return a0.x <= b1.x && a1.x >= b0.x
				&& a0.y <= b1.y && a1.y >= b0.y
				&& a0.z <= b1.z && a1.z >= b0.z;
		}

		public bool Contains(Vector3 point)
		{
			Vector3 a0 = min, a1 = max;
			return point.x >= a0.x && point.x <= a1.x
				&& point.y >= a0.y && point.y <= a1.y
				&& point.z >= a0.z && point.z <= a1.z;
		}
	}

	/// <summary>
	/// Base of the colliders. Its world box is a point at the transform's position; the shapes
	/// below give real sizes.
	/// </summary>
	public class Collider : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		public bool isTrigger { get; set; }

		/// <summary>The axis-aligned world box around the collider's shape.</summary>
		public Bounds bounds
		{
			get { return new Bounds { center = WorldCenter(), extents = WorldExtents() }; }
		}

		internal Vector3 CenterFrom(Vector3 localCenter)
		{
			return transform.TransformPoint(localCenter);
		}

		internal virtual Vector3 WorldCenter()
		{
			return transform.position;
		}

		internal virtual Vector3 WorldExtents()
		{
			return Vector3.zero;
		}

		/// <summary>Half the shape's depth along a unit world direction.</summary>
		internal virtual float ExtentAlong(Vector3 n)
		{
			Vector3 e = WorldExtents();
			return Math.Abs(n.x) * e.x + Math.Abs(n.y) * e.y + Math.Abs(n.z) * e.z;
		}

		/// <summary>The rigidbody on this object or the nearest one above it, as Unity attaches it.</summary>
		internal Rigidbody attachedRigidbody
		{
			get
			{
				Transform t = transform;
				while (t != null)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
						return body;
					t = t.parent;
				}
				return null;
			}
		}

		internal static float MaxAbs(float a, float b)
		{
			return Math.Max(Math.Abs(a), Math.Abs(b));
		}

		internal static Vector3 AbsVec(Vector3 v)
		{
			return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		}

		internal static float AbsDot(Vector3 a, Vector3 b)
		{
			return Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

		internal override Vector3 WorldCenter()
		{
			return CenterFrom(center);
		}

		Vector3 HalfSize()
		{
			Vector3 s = transform.lossyScale;
			return new Vector3(Math.Abs(size.x * s.x) * 0.5f, Math.Abs(size.y * s.y) * 0.5f, Math.Abs(size.z * s.z) * 0.5f);
		}

		internal override Vector3 WorldExtents()
		{
			Vector3 h = HalfSize();
			Vector3 r = AbsVec(transform.right), u = AbsVec(transform.up), f = AbsVec(transform.forward);
			return new Vector3(
				r.x * h.x + u.x * h.y + f.x * h.z,
				r.y * h.x + u.y * h.y + f.y * h.z,
				r.z * h.x + u.z * h.y + f.z * h.z);
		}

		internal override float ExtentAlong(Vector3 n)
		{
			Vector3 h = HalfSize();
			return AbsDot(n, transform.right) * h.x + AbsDot(n, transform.up) * h.y + AbsDot(n, transform.forward) * h.z;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		internal float WorldRadius()
		{
			Vector3 s = transform.lossyScale;
			return Math.Abs(radius) * Math.Max(Math.Abs(s.x), MaxAbs(s.y, s.z));
		}

		internal override Vector3 WorldCenter()
		{
			return CenterFrom(center);
		}

		internal override Vector3 WorldExtents()
		{
			float r = WorldRadius();
			return new Vector3(r, r, r);
		}

		internal override float ExtentAlong(Vector3 n)
		{
			return WorldRadius();
		}
	}

	/// <summary>A capsule standing along the object's up axis.</summary>
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;

		void Shape(out float r, out float half)
		{
			Vector3 s = transform.lossyScale;
			r = Math.Abs(radius) * MaxAbs(s.x, s.z);
			half = Math.Max(Math.Abs(height * s.y) * 0.5f, r);
		}

		internal override Vector3 WorldCenter()
		{
			return CenterFrom(center);
		}

		internal override Vector3 WorldExtents()
		{
			float r, half;
			Shape(out r, out half);
			Vector3 u = AbsVec(transform.up);
			return new Vector3(u.x * (half - r) + r, u.y * (half - r) + r, u.z * (half - r) + r);
		}

		internal override float ExtentAlong(Vector3 n)
		{
			float r, half;
			Shape(out r, out half);
			return AbsDot(n, transform.up) * (half - r) + r;
		}
	}

	/// <summary>What a collision message carries: the other side of the contact.</summary>
	public class Collision
	{
		public Collision(Collider other)
		{
			collider = other;
		}

		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	/// <summary>
	/// A body moved by Physics.Simulate on every fixed step: the forces given since the last step,
	/// gravity and drag change its velocity, which then moves its transform.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Vector3 inertiaTensor { get; set; } = new Vector3(1f, 1f, 1f);

		// Accelerations to integrate over the next step, and velocity changes to apply at once.
		Vector3 pendingAcceleration;
		Vector3 pendingVelocityChange;

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set
			{
				if (value)
					constraints |= RigidbodyConstraints.FreezeRotation;
				else
					constraints &= ~RigidbodyConstraints.FreezeRotation;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			float m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: pendingAcceleration += force * (1f / m); break;
				case ForceMode.Acceleration: pendingAcceleration += force; break;
				case ForceMode.Impulse: pendingVelocityChange += force * (1f / m); break;
				case ForceMode.VelocityChange: pendingVelocityChange += force; break;
			}
		}

		/// <summary>A force given in the body's own frame.</summary>
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			AddForce(transform.TransformDirection(force), mode);
		}

		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			AddRelativeForce(new Vector3(x, y, z), mode);
		}

		/// <summary>
		/// Pushes the body away from the explosion, full strength at its centre and fading linearly
		/// to nothing at explosionRadius (a radius of 0 means no fading). upwardsModifier lowers
		/// the apparent centre, which lifts the body.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 origin = new Vector3(explosionPosition.x, explosionPosition.y - upwardsModifier, explosionPosition.z);
			Vector3 d = transform.position - origin;
			float dist = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			if (explosionRadius > 0f && dist > explosionRadius)
				return;
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			Vector3 dir = dist > 1e-6f ? d * (1f / dist) : new Vector3(0f, 1f, 0f);
			AddForce(dir * (explosionForce * falloff), mode);
		}

		public void WakeUp()
		{
		}

		/// <summary>One fixed step of this body.</summary>
		internal void Step(float dt)
		{
			Vector3 a = pendingAcceleration;
			Vector3 dv = pendingVelocityChange;
			pendingAcceleration = Vector3.zero;
			pendingVelocityChange = Vector3.zero;
			if (isKinematic)
				return;

			Vector3 v = velocity + a * dt + dv;
			if (useGravity)
				v += Physics.gravity * dt;
			if (drag > 0f)
				v = v * Math.Max(0f, 1f - drag * dt);

			RigidbodyConstraints c = constraints;
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			velocity = v;

			if (v.x != 0f || v.y != 0f || v.z != 0f)
				transform.position = transform.position + v * dt;
		}
	}

	/// <summary>
	/// The physics step and queries. Bodies move on the fixed step; a body with a solid collider
	/// rests on solid sphere colliders that have no moving body of their own (the planets), and
	/// gets OnCollisionEnter/OnCollisionExit for those contacts. Colliders that start or stop
	/// overlapping where at least one is a trigger get OnTriggerEnter/OnTriggerExit.
	/// </summary>
	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		// Bodies closer to a sphere's surface than this still count as touching it.
		const float ContactSkin = 0.05f;

		static HashSet<Pair> triggerPairs = new HashSet<Pair>();
		static HashSet<Pair> contactPairs = new HashSet<Pair>();

		internal static void ResetState()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			triggerPairs = new HashSet<Pair>();
			contactPairs = new HashSet<Pair>();
		}

		struct Pair : IEquatable<Pair>
		{
			public readonly Collider a;
			public readonly Collider b;

			public Pair(Collider a, Collider b)
			{
				this.a = a;
				this.b = b;
			}

			public bool Equals(Pair o)
			{
				return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
			}

			public override bool Equals(object o)
			{
				return o is Pair && Equals((Pair)o);
			}

			public override int GetHashCode()
			{
				return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
			}
		}

		static List<GameObject> LiveObjects()
		{
			return new List<GameObject>(GameObject.Live);
		}

		static bool Usable(Collider c)
		{
			return c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy;
		}

		/// <summary>Every enabled collider on a live object, in scene order.</summary>
		static List<Collider> LiveColliders(List<GameObject> objects)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in objects)
			{
				foreach (Collider c in go.GetComponents<Collider>())
				{
					if (c != null && c.enabled)
						list.Add(c);
				}
			}
			return list;
		}

		internal static void Simulate(float dt)
		{
			if (dt <= 0f)
				return;
			List<GameObject> objects = LiveObjects();

			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject go in objects)
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null)
					bodies.Add(body);
			}
			foreach (Rigidbody body in bodies)
				body.Step(dt);

			List<Collider> colliders = LiveColliders(objects);
			List<Action> messages = new List<Action>();
			ResolveContacts(bodies, colliders, messages);
			FindTriggers(colliders, messages);
			foreach (Action send in messages)
				send();
		}

		/// <summary>Keeps bodies on the surface of solid, unmoving sphere colliders.</summary>
		static void ResolveContacts(List<Rigidbody> bodies, List<Collider> colliders, List<Action> messages)
		{
			List<SphereCollider> grounds = new List<SphereCollider>();
			foreach (Collider c in colliders)
			{
				SphereCollider sphere = c as SphereCollider;
				if (sphere == null || sphere.isTrigger)
					continue;
				Rigidbody owner = sphere.attachedRigidbody;
				if (owner == null || owner.isKinematic)
					grounds.Add(sphere);
			}

			HashSet<Pair> now = new HashSet<Pair>();
			foreach (Rigidbody body in bodies)
			{
				if (body.isKinematic)
					continue;
				Collider own = null;
				foreach (Collider c in body.gameObject.GetComponents<Collider>())
				{
					if (c != null && c.enabled && !c.isTrigger)
					{
						own = c;
						break;
					}
				}
				if (own == null)
					continue;

				foreach (SphereCollider ground in grounds)
				{
					if (ground.gameObject == body.gameObject)
						continue;
					Vector3 gc = ground.WorldCenter();
					Vector3 d = own.WorldCenter() - gc;
					float dist = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
					if (dist < 1e-6f)
						continue;
					Vector3 n = d * (1f / dist);
					float rest = ground.WorldRadius() + own.ExtentAlong(n);
					if (dist > rest + ContactSkin)
						continue;
					if (dist < rest)
						body.transform.position = body.transform.position + n * (rest - dist);
					Vector3 v = body.velocity;
					float inward = v.x * n.x + v.y * n.y + v.z * n.z;
					if (inward < 0f)
						body.velocity = v - n * inward;
					now.Add(new Pair(own, ground));
				}
			}

			foreach (Pair p in now)
			{
				if (!contactPairs.Contains(p))
					QueuePair(messages, p, "OnCollisionEnter", true);
			}
			foreach (Pair p in contactPairs)
			{
				if (!now.Contains(p) && Usable(p.a) && Usable(p.b))
					QueuePair(messages, p, "OnCollisionExit", true);
			}
			contactPairs = now;
		}

		static void FindTriggers(List<Collider> colliders, List<Action> messages)
		{
			int count = colliders.Count;
			Bounds[] boxes = new Bounds[count];
			Rigidbody[] owners = new Rigidbody[count];
			for (int i = 0; i < count; i++)
			{
				boxes[i] = colliders[i].bounds;
				owners[i] = colliders[i].attachedRigidbody;
			}

			HashSet<Pair> now = new HashSet<Pair>();
			for (int i = 0; i < count; i++)
			{
				for (int j = i + 1; j < count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!a.isTrigger && !b.isTrigger)
						continue;
					// Colliders of one object, or of one body, do not trigger each other.
					if (a.gameObject == b.gameObject)
						continue;
					if (owners[i] != null && ReferenceEquals(owners[i], owners[j]))
						continue;
					if (boxes[i].Intersects(boxes[j]))
						now.Add(new Pair(a, b));
				}
			}

			foreach (Pair p in now)
			{
				if (!triggerPairs.Contains(p))
					QueuePair(messages, p, "OnTriggerEnter", false);
			}
			foreach (Pair p in triggerPairs)
			{
				if (!now.Contains(p) && Usable(p.a) && Usable(p.b))
					QueuePair(messages, p, "OnTriggerExit", false);
			}
			triggerPairs = now;
		}

		/// <summary>Sends the message to both sides, each told about the other, if both are still there.</summary>
		static void QueuePair(List<Action> messages, Pair p, string message, bool collision)
		{
			Collider a = p.a, b = p.b;
			messages.Add(delegate
			{
				if (Usable(a) && Usable(b))
					a.gameObject.SendMessage(message, collision ? (object)new Collision(b) : b, SendMessageOptions.DontRequireReceiver);
			});
			messages.Add(delegate
			{
				if (Usable(a) && Usable(b))
					b.gameObject.SendMessage(message, collision ? (object)new Collision(a) : a, SendMessageOptions.DontRequireReceiver);
			});
		}

		/// <summary>Enabled colliders on live objects whose world box reaches into the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			float r2 = radius * radius;
			foreach (Collider c in LiveColliders(LiveObjects()))
			{
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				float dx = Math.Max(lo.x - position.x, Math.Max(0f, position.x - hi.x));
				float dy = Math.Max(lo.y - position.y, Math.Max(0f, position.y - hi.y));
				float dz = Math.Max(lo.z - position.z, Math.Max(0f, position.z - hi.z));
				if (dx * dx + dy * dy + dz * dz <= r2)
					found.Add(c);
			}
			return found.ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>
		/// The nearest collider box the ray enters within distance. As in Unity, a collider the ray
		/// starts inside is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			if (len < 1e-9f || distance < 0f)
				return false;
			Vector3 d = direction * (1f / len);

			Collider best = null;
			float bestT = float.PositiveInfinity;
			foreach (Collider c in LiveColliders(LiveObjects()))
			{
				Bounds b = c.bounds;
				if (b.Contains(origin))
					continue;
				float t;
				if (RayBox(origin, d, b.min, b.max, out t) && t <= distance && t < bestT)
				{
					bestT = t;
					best = c;
				}
			}
			if (best == null)
				return false;
			hitInfo.collider = best;
			return true;
		}

		/// <summary>Slab test: where a ray from outside first enters the box, if it does.</summary>
		static bool RayBox(Vector3 o, Vector3 d, Vector3 lo, Vector3 hi, out float enter)
		{
			float tmin = 0f, tmax = float.PositiveInfinity;
			enter = 0f;
			if (!Slab(o.x, d.x, lo.x, hi.x, ref tmin, ref tmax)) return false;
			if (!Slab(o.y, d.y, lo.y, hi.y, ref tmin, ref tmax)) return false;
			if (!Slab(o.z, d.z, lo.z, hi.z, ref tmin, ref tmax)) return false;
			enter = tmin;
			return true;
		}

		static bool Slab(float o, float d, float lo, float hi, ref float tmin, ref float tmax)
		{
			if (Math.Abs(d) < 1e-9f)
				return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			if (t1 > t2)
			{
				float s = t1;
				t1 = t2;
				t2 = s;
			}
			if (t1 > tmin) tmin = t1;
			if (t2 < tmax) tmax = t2;
			return tmin <= tmax;
		}
	}
}
