// Stand-in for Unity's 2D physics (UnityEngine): plain axis-aligned boxes, gravity, push-out,
// collision and trigger messages, OverlapCircle and Raycast. Rotation is kept but not simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string name)
		{
			// Only these names resolve, unlike Unity, which reads layer names from the project
			// settings; any other name gives -1.
			switch (name) {
				case "Default": return 0;
				case "Ground": return 8;
				case "Player": return 9;
				default: return -1;
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1f;
		public float mass = 1f;
		public bool fixedAngle;
		internal bool sleeping;
		public void AddForce(Vector2 force)
		{
			// Adding a force wakes the body.
			if (!isKinematic) { velocity += force / mass * Engine.Step; WakeUp(); }
		}
		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal virtual Vector2 Size { get { return new Vector2(1, 1); } }
		internal Rigidbody2D body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D r = t.GetComponent<Rigidbody2D>();
					if (r != null) { return r; }
				}
				return null;
			}
		}
		internal bool Active
		{
			get
			{
				if (destroyed || !enabled || !gameObject.activeInHierarchy) { return false; }
				Rigidbody2D r = body;
				// A sleeping body's colliders drop out of every query and collision, unlike Unity,
				// where other bodies still hit a sleeping body and wake it.
				return r == null || !r.sleeping;
			}
		}
		internal Vector2 Center { get { return (Vector2)transform.position + offset; } }
		internal Vector2 Half
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Vector2(Math.Abs(Size.x * s.x) / 2f, Math.Abs(Size.y * s.y) / 2f);
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Size { get { return size; } }
	}

	/// <summary>
	/// Acts as a 1 by 1 box, unlike Unity, which uses the polygon's points.
	/// </summary>
	public class PolygonCollider2D : Collider2D { }

	public class Collision2D
	{
		public GameObject gameObject;
		public Collider2D collider;
	}

	public struct RaycastHit2D
	{
		public float distance;
		public Collider2D collider;
		public Vector2 point;
		public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static Dictionary<Tuple<Collider2D, Collider2D>, bool> touching = new Dictionary<Tuple<Collider2D, Collider2D>, bool>();

		static List<Collider2D> Colliders() { return Engine.attached.OfType<Collider2D>().Where(c => c.Active).ToList(); }

		static bool Overlap(Collider2D a, Collider2D b, float eps, out Vector2 depth)
		{
			Vector2 d = a.Center - b.Center;
			Vector2 h = a.Half + b.Half;
			depth = new Vector2(h.x - Math.Abs(d.x), h.y - Math.Abs(d.y));
			return depth.x > -eps && depth.y > -eps;
		}

		internal static void Simulate()
		{
			List<Collider2D> cols = Colliders();
			foreach (Rigidbody2D r in Engine.attached.OfType<Rigidbody2D>().ToList()) {
				if (r.destroyed || !r.gameObject.activeInHierarchy || r.isKinematic || r.sleeping) { continue; }
				r.velocity += gravity * r.gravityScale * Engine.Step;
				r.transform.position = r.transform.position + (Vector3)(r.velocity * Engine.Step);
				foreach (Collider2D c in cols.Where(c => c.gameObject == r.gameObject && !c.isTrigger)) {
					foreach (Collider2D o in cols) {
						Vector2 depth;
						if (o.body == r || o.isTrigger || !Overlap(c, o, -0.0001f, out depth)) { continue; }
						Vector2 d = c.Center - o.Center;
						Vector3 p = r.transform.position;
						if (depth.x < depth.y) {
							float s = d.x >= 0 ? 1 : -1;
							r.transform.position = new Vector3(p.x + s * depth.x, p.y, p.z);
							if (r.velocity.x * s < 0) { r.velocity.x = 0; }
						} else {
							float s = d.y >= 0 ? 1 : -1;
							r.transform.position = new Vector3(p.x, p.y + s * depth.y, p.z);
							if (r.velocity.y * s < 0) { r.velocity.y = 0; }
						}
					}
				}
			}
			Contacts(cols);
		}

		static void Contacts(List<Collider2D> cols)
		{
			Dictionary<Tuple<Collider2D, Collider2D>, bool> now = new Dictionary<Tuple<Collider2D, Collider2D>, bool>();
			foreach (Collider2D a in cols.Where(c => c.body != null)) {
				foreach (Collider2D b in cols) {
					Vector2 depth;
					if (a == b || a.body == b.body || !Overlap(a, b, 0.02f, out depth)) { continue; }
					Tuple<Collider2D, Collider2D> key = a.GetHashCode() < b.GetHashCode() ? Tuple.Create(a, b) : Tuple.Create(b, a);
					now[key] = a.isTrigger || b.isTrigger;
				}
			}
			foreach (KeyValuePair<Tuple<Collider2D, Collider2D>, bool> p in now) {
				if (touching.ContainsKey(p.Key)) { continue; }
				if (p.Value) {
					p.Key.Item1.SendMessage("OnTriggerEnter2D", p.Key.Item2);
					p.Key.Item2.SendMessage("OnTriggerEnter2D", p.Key.Item1);
				} else {
					p.Key.Item1.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = p.Key.Item2.gameObject, collider = p.Key.Item2 });
					p.Key.Item2.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = p.Key.Item1.gameObject, collider = p.Key.Item1 });
				}
			}
			foreach (KeyValuePair<Tuple<Collider2D, Collider2D>, bool> p in touching) {
				// Only trigger pairs get an exit message, unlike Unity, which also sends
				// OnCollisionExit2D; no Stay message of either kind is sent.
				if (now.ContainsKey(p.Key) || !p.Value) { continue; }
				if (!p.Key.Item1.destroyed) { p.Key.Item1.SendMessage("OnTriggerExit2D", p.Key.Item2); }
				if (!p.Key.Item2.destroyed) { p.Key.Item2.SendMessage("OnTriggerExit2D", p.Key.Item1); }
			}
			touching = now;
		}

		static bool InMask(Collider2D c, int mask) { return c.gameObject.layer >= 0 && (mask & (1 << c.gameObject.layer)) != 0; }

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			foreach (Collider2D c in Colliders()) {
				if (!InMask(c, layerMask)) { continue; }
				Vector2 h = c.Half, ctr = c.Center;
				float dx = Math.Max(Math.Abs(point.x - ctr.x) - h.x, 0), dy = Math.Max(Math.Abs(point.y - ctr.y) - h.y, 0);
				if (dx * dx + dy * dy <= radius * radius) { return c; }
			}
			return null;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.PositiveInfinity;
			Vector2 dir = direction / direction.magnitude;
			foreach (Collider2D c in Colliders()) {
				if (!InMask(c, layerMask)) { continue; }
				Vector2 lo = c.Center - c.Half, hi = c.Center + c.Half;
				float tmin = 0, tmax = distance;
				if (!Slab(origin.x, dir.x, lo.x, hi.x, ref tmin, ref tmax) || !Slab(origin.y, dir.y, lo.y, hi.y, ref tmin, ref tmax)) { continue; }
				if (tmin < bestT) {
					bestT = tmin;
					best = new RaycastHit2D { distance = tmin, collider = c, point = origin + dir * tmin };
				}
			}
			return best;
		}

		static bool Slab(float o, float d, float lo, float hi, ref float tmin, ref float tmax)
		{
			if (Math.Abs(d) < 1e-9) { return o >= lo && o <= hi; }
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			tmin = Math.Max(tmin, Math.Min(t1, t2));
			tmax = Math.Min(tmax, Math.Max(t1, t2));
			return tmin <= tmax;
		}
	}
}
