// Stand-in for the engine's 2D physics: bodies move by velocity and gravity, colliders are boxes
// and circles in the xy plane (rotation ignored) that raise trigger and mouse messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyInterpolation2D
	{
		None,
		Interpolate,
		Extrapolate
	}

	public class Rigidbody2D : Component
	{
		internal bool moveSet;
		internal Vector2 moveTo;

		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float gravityScale { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public RigidbodyInterpolation2D interpolation { get; set; }

		public void AddForceAtPosition(Vector2 _force, Vector2 _position)
		{
			// The position is ignored, so the force only changes velocity and never turns the
			// body, unlike Unity, which also adds torque when the force acts off the centre of
			// mass.
			float k = Time.fixedDeltaTime / mass;
			velocity = new Vector2(velocity.x + _force.x * k, velocity.y + _force.y * k);
		}

		public void MovePosition(Vector2 _position)
		{
			moveSet = true;
			moveTo = _position;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }

		internal Vector3 Scale()
		{
			Vector3 s = new Vector3(1f, 1f, 1f);
			for (Transform t = transform; t != null; t = t.parent)
				s = new Vector3(s.x * t.localScale.x, s.y * t.localScale.y, 1f);
			return new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), 1f);
		}

		internal Vector2 World(Vector2 _offset)
		{
			Vector3 s = Scale();
			return new Vector2(transform.position.x + _offset.x * s.x, transform.position.y + _offset.y * s.y);
		}

		// World shape: centre and half size of a box, or centre and radius (radius >= 0) of a circle.
		internal virtual void Shape(out Vector2 _centre, out Vector2 _half, out float _radius)
		{
			_centre = World(new Vector2(0f, 0f));
			_half = new Vector2(0f, 0f);
			_radius = -1f;
		}

		internal bool Contains(Vector2 _p)
		{
			Vector2 c, h;
			float r;
			Shape(out c, out h, out r);
			if (r >= 0f)
				return Near(_p, c, r);
			return System.Math.Abs(_p.x - c.x) <= h.x && System.Math.Abs(_p.y - c.y) <= h.y;
		}

		static bool Near(Vector2 _a, Vector2 _b, float _r)
		{
			return (_a.x - _b.x) * (_a.x - _b.x) + (_a.y - _b.y) * (_a.y - _b.y) <= _r * _r;
		}

		internal bool Overlaps(Collider2D _o)
		{
			Vector2 c1, h1, c2, h2;
			float r1, r2;
			Shape(out c1, out h1, out r1);
			_o.Shape(out c2, out h2, out r2);
			if (r1 >= 0f && r2 >= 0f)
				return Near(c1, c2, r1 + r2);
			if (r1 >= 0f || r2 >= 0f)
			{
				Vector2 cc = r1 >= 0f ? c1 : c2, bc = r1 >= 0f ? c2 : c1, bh = r1 >= 0f ? h2 : h1;
				float r = System.Math.Max(r1, r2);
				Vector2 n = new Vector2(System.Math.Clamp(cc.x, bc.x - bh.x, bc.x + bh.x), System.Math.Clamp(cc.y, bc.y - bh.y, bc.y + bh.y));
				return Near(cc, n, r);
			}
			return System.Math.Abs(c1.x - c2.x) <= h1.x + h2.x && System.Math.Abs(c1.y - c2.y) <= h1.y + h2.y;
		}

		internal Rigidbody2D Body()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
				if (rb != null)
					return rb;
			}
			return null;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 offset;

		internal override void Shape(out Vector2 _centre, out Vector2 _half, out float _radius)
		{
			Vector3 s = Scale();
			_centre = World(offset);
			_half = new Vector2(size.x * s.x * 0.5f, size.y * s.y * 0.5f);
			_radius = -1f;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public Vector2 offset;

		internal override void Shape(out Vector2 _centre, out Vector2 _half, out float _radius)
		{
			Vector3 s = Scale();
			_centre = World(offset);
			_half = new Vector2(0f, 0f);
			_radius = radius * System.Math.Max(s.x, s.y);
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];

		/// <summary>
		/// The polygon is treated as the box around its points, so anything inside that box but
		/// outside the polygon still counts as touching, unlike Unity, which tests the polygon's
		/// own shape.
		/// </summary>
		internal override void Shape(out Vector2 _centre, out Vector2 _half, out float _radius)
		{
			Vector3 s = Scale();
			float x0 = 0f, x1 = 0f, y0 = 0f, y1 = 0f;
			if (points.Length > 0)
			{
				x0 = points.Min(p => p.x);
				x1 = points.Max(p => p.x);
				y0 = points.Min(p => p.y);
				y1 = points.Max(p => p.y);
			}
			_centre = World(new Vector2((x0 + x1) * 0.5f, (y0 + y1) * 0.5f));
			_half = new Vector2((x1 - x0) * s.x * 0.5f, (y1 - y0) * s.y * 0.5f);
			_radius = -1f;
		}
	}

	public static class Physics2D
	{
		static Collider2D pressed;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

		internal static void Step(float _dt)
		{
			foreach (Rigidbody2D rb in Engine.Objects<Rigidbody2D>())
			{
				Vector3 p = rb.transform.position;
				if (rb.moveSet)
				{
					rb.moveSet = false;
					rb.transform.position = new Vector3(rb.moveTo.x, rb.moveTo.y, p.z);
				}
				else if (!rb.isKinematic)
				{
					// Only non-kinematic bodies move here, and drag never slows them, unlike
					// Unity, where a kinematic body still moves by its velocity and drag slows
					// dynamic ones.
					rb.velocity = new Vector2(rb.velocity.x + gravity.x * rb.gravityScale * _dt, rb.velocity.y + gravity.y * rb.gravityScale * _dt);
					rb.transform.position = new Vector3(p.x + rb.velocity.x * _dt, p.y + rb.velocity.y * _dt, p.z);
				}
			}
			List<Collider2D> cols = Engine.Objects<Collider2D>().Where(c => c.enabled).ToList();
			List<(Collider2D, Collider2D, bool)> pairs = new List<(Collider2D, Collider2D, bool)>();
			HashSet<(Collider2D, Collider2D)> was = touching;
			touching = new HashSet<(Collider2D, Collider2D)>();
			foreach (Collider2D c in cols)
				foreach (Collider2D o in cols)
				{
					if (o == c || !(c.isTrigger || o.isTrigger))
						continue;
					Rigidbody2D b1 = c.Body(), b2 = o.Body();
					if ((b1 == null && b2 == null) || (b1 != null && b1 == b2) || !c.Overlaps(o))
						continue;
					touching.Add((c, o));
					pairs.Add((c, o, was.Contains((c, o))));
				}
			// No OnTriggerExit2D is sent when a pair stops overlapping, unlike Unity, which sends
			// it.
			foreach ((Collider2D self, Collider2D other, bool stay) in pairs)
			{
				string m = stay ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				Send(self.gameObject, m, other);
				Rigidbody2D rb = self.Body();
				if (rb != null && rb.gameObject != self.gameObject)
					Send(rb.gameObject, m, other);
			}
		}

		static void Send(GameObject _go, string _method, params object[] _args)
		{
			if (!_go.activeInHierarchy)
				return;
			foreach (MonoBehaviour mb in _go.GetComponents<MonoBehaviour>())
				Engine.Call(mb, _method, _args);
		}

		// Through the enabled cameras whose viewport holds the pointer, the last made (drawn on top,
		// e.g. the pinata's own camera) first.
		static Collider2D Hit(Vector3 _screenPosition)
		{
			foreach (Camera cam in Engine.Objects<Camera>().Reverse())
			{
				Rect v = cam.rect;
				if (!cam.enabled || !new Rect(v.x * Screen.width, v.y * Screen.height, v.width * Screen.width, v.height * Screen.height).Contains(_screenPosition))
					continue;
				Ray ray = cam.ScreenPointToRay(_screenPosition);
				Vector3 o = ray.GetPoint(0f), dir = ray.GetPoint(1f) - o;
				Collider2D best = null;
				float bestD = float.MaxValue;
				foreach (Collider2D c in Engine.Objects<Collider2D>())
				{
					if (!c.enabled || dir.z == 0f)
						continue;
					float d = (c.transform.position.z - o.z) / dir.z;
					if (d >= 0f && d < bestD && c.Contains(ray.GetPoint(d)))
					{
						best = c;
						bestD = d;
					}
				}
				if (best != null)
					return best;
			}
			return null;
		}

		internal static void PointerDown(Vector3 _screenPosition)
		{
			pressed = Hit(_screenPosition);
			if (pressed != null)
				Send(pressed.gameObject, "OnMouseDown");
		}

		internal static void PointerUp(Vector3 _screenPosition)
		{
			Collider2D c = Hit(_screenPosition);
			if (c != null && c == pressed)
				Send(c.gameObject, "OnMouseUpAsButton");
			pressed = null;
		}
	}
}
