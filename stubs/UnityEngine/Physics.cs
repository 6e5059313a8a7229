// Stand-in for the Unity engine's physics, camera and renderer components (UnityEngine); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
	}

	[RequireComponent(typeof(Rigidbody))]
	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>(); return null; }
		}
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal Vector3 Half { get { var b = this as BoxCollider; return b == null ? Vector3.zero : Vector3.Scale(b.size, Abs(transform.lossyScale)) / 2; } }
		internal float Radius { get { var s = this as SphereCollider; Vector3 l = Abs(transform.lossyScale); return s == null ? 0 : s.radius * Math.Max(l.x, Math.Max(l.y, l.z)); } }
		static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		/// <summary>Distance from a point to this collider's volume (an axis-aligned box, or a sphere).</summary>
		internal float Distance(Vector3 p)
		{
			Vector3 c = WorldCenter, h = Half;
			var d = new Vector3(Math.Max(Math.Abs(p.x - c.x) - h.x, 0), Math.Max(Math.Abs(p.y - c.y) - h.y, 0), Math.Max(Math.Abs(p.z - c.z) - h.z, 0));
			return d.magnitude - Radius;
		}
		internal bool Overlaps(Collider o)
		{
			if (this is SphereCollider) return o.Distance(WorldCenter) <= Radius;
			if (o is SphereCollider) return Distance(o.WorldCenter) <= o.Radius;
			Vector3 d = WorldCenter - o.WorldCenter, h = Half + o.Half;
			return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public struct LayerMask
	{
		static readonly List<string> Names = new List<string> { "Default" };
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>Each new name gets the next free user layer, from 8 up.</summary>
		public static int NameToLayer(string layerName)
		{
			// Unknown names are registered here rather than giving -1 as in Unity.
			if (!Names.Contains(layerName)) Names.Add(layerName);
			int i = Names.IndexOf(layerName);
			return i == 0 ? 0 : i + 7;
		}
	}

	public static class Physics
	{
		static readonly Vector3 Gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<Tuple<Collider, Collider>> Touching = new HashSet<Tuple<Collider, Collider>>();

		static IEnumerable<Collider> Colliders(int mask)
		{
			return Host.Live().Where(g => g.activeInHierarchy && (mask & 1 << g.layer) != 0).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders(layerMask).Where(c => c.Distance(position) <= radius).ToArray();
		}

		public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, maxDistance, layerMask); }

		/// <summary>Marches along the ray at a fine step, enough for the field-sized shapes here.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			Collider[] all = Colliders(layerMask).ToArray();
			direction.Normalize();
			for (float t = 0, n = 0; t <= Math.Min(maxDistance, 100000) && n < 10000; n++)
			{
				float step = all.Length == 0 ? float.MaxValue : all.Min(c => c.Distance(origin + direction * t));
				// A ray that starts inside or on a collider reports a hit at once, while Unity
				// ignores colliders that contain the ray's origin.
				if (step <= 1e-3f) return true;
				t += step;
			}
			return false;
		}

		/// <summary>One fixed step: moves the rigidbodies, then sends trigger messages between overlapping colliders.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody r in Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToArray())
			{
				if (r.isKinematic) continue;
				ConstantForce f = r.GetComponent<ConstantForce>();
				r.velocity += ((r.useGravity ? Gravity : Vector3.zero) + (f != null && f.enabled ? f.force : Vector3.zero)) * dt;
				r.transform.position += r.velocity * dt;
			}
			Collider[] all = Colliders(-1).ToArray();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					// Only trigger pairs are handled, so solid colliders pass through each other
					// and get no OnCollision messages, unlike Unity.
					if ((ra == null && rb == null) || ra == rb || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					string message = Touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
					Trigger(a, ra, b, message);
					Trigger(b, rb, a, message);
				}
			// Pairs that stop overlapping are just dropped, with no OnTriggerExit as Unity would
			// send.
			Touching.Clear();
			Touching.UnionWith(now);
		}

		static void Trigger(Collider self, Rigidbody body, Collider other, string message)
		{
			var targets = new List<GameObject> { self.gameObject };
			if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
			foreach (GameObject g in targets)
				foreach (Component c in g._components.ToArray())
					if (!c._destroyed && self.enabled && other.enabled && g.activeInHierarchy) Host.Send(c, message, other);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		/// <summary>No renderer here: emitted particles are not drawn.</summary>
		public void Emit(int count) { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 240;
		public TransparencySortMode transparencySortMode;

		/// <summary>
		/// Takes the first enabled camera on an active object, not the one tagged MainCamera as
		/// Unity does.
		/// </summary>
		public static Camera main { get { return Host.Live().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>Orthographic: screen pixels map to world units through the orthographic size.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			return transform.position + transform.rotation * new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
		}
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.rotation * Vector3.forward); }
	}
}
