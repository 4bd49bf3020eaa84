// Stand-in for Unity's physics, as little as the game needs: colliders as axis-aligned boxes, Physics.Raycast,
// CharacterController.Move, and Rigidbody with gravity, ground (the top of an enabled BoxCollider) and impulses.
namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

	public abstract class Collider : Behaviour
	{
		public Vector3 center;
		internal abstract Vector3 HalfSize { get; }
		/// <summary>
		/// Bounds are axis-aligned boxes that ignore rotation, whereas a Unity BoxCollider turns
		/// with its transform.
		/// </summary>
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, center);
			Vector3 h = Vector3.Scale(new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)), HalfSize);
			min = c - h; max = c + h;
		}
		internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 HalfSize => size / 2;
	}
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		/// <summary>
		/// A capsule is measured as a box of its radius and half height, so rays hit its corners,
		/// unlike Unity's rounded capsule.
		/// </summary>
		internal override Vector3 HalfSize => new Vector3(radius, Math.Max(height / 2, radius), radius);
	}

	public class CharacterController : Component
	{
		/// <summary>
		/// Moves straight by the motion with no collision at all, unlike Unity, which stops or
		/// slides the controller at colliders.
		/// </summary>
		public void Move(Vector3 motion) => transform.position += motion;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime / mass;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);


		/// <summary>The nearest enabled collider along the ray, skipping one that holds the origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Engine.Scene().OfType<Collider>().Where(c => c.Live).ToList())
			{
				c.Bounds(out Vector3 min, out Vector3 max);
				if (Inside(origin, min, max)) continue;
				float near = 0, far = maxDistance;
				if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
					|| !Slab(origin.z, d.z, min.z, max.z, ref near, ref far) || near >= best) continue;
				best = near;
				hitInfo = new RaycastHit { collider = c };
			}
			return hitInfo.collider != null;
		}
		static bool Inside(Vector3 p, Vector3 min, Vector3 max) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		/// <summary>One physics step: gravity pulls each body unless one of its own colliders stands on a ground box.</summary>
		internal static void Step(List<Component> scene, float dt)
		{
			List<BoxCollider> grounds = scene.OfType<BoxCollider>().Where(b => b.Live).ToList();
			foreach (Rigidbody body in scene.OfType<Rigidbody>().Where(b => !b.destroyed && b.gameObject.activeInHierarchy).ToList())
			{
				if (body.isKinematic) continue;
				body.velocity += gravity * dt;
				body.velocity *= Math.Max(0, 1 - body.drag * dt);
				body.transform.position += body.velocity * dt;
				foreach (Collider own in body.gameObject.components.OfType<Collider>().Where(c => c.Live))
				{
					own.Bounds(out Vector3 min, out Vector3 max);
					foreach (BoxCollider g in grounds)
					{
						if (g.gameObject == body.gameObject) continue;
						g.Bounds(out Vector3 gmin, out Vector3 gmax);
						bool over = max.x > gmin.x && min.x < gmax.x && max.z > gmin.z && min.z < gmax.z;
						if (over && body.velocity.y <= 0 && min.y <= gmax.y && min.y >= gmax.y - 0.5f)
						{
							body.transform.position += new Vector3(0, gmax.y - min.y, 0);
							body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
						}
					}
				}
			}
		}
	}
}
