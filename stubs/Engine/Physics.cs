// Stand-in for Unity's physics (colliders, raycasts, rigidbodies) and its nav agent. Contacts are
// the host's to deliver with SendMessage("OnTriggerEnter", collider) and the like; a raycast
// crosses collider bounds round their position; bodies and agents move in EngineLoop.Step.
// Not the Unity engine.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
	}

	public enum ForceMode { Force, Acceleration }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>The nearest enabled collider of an active object that the ray crosses.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit { distance = Mathf.Infinity };
			foreach (Collider c in EngineLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()))
			{
				if (c.enabled && c.Cross(ray, out float distance) && distance <= maxDistance && distance < hitInfo.distance)
				{
					hitInfo = new RaycastHit { collider = c, distance = distance, point = ray.origin + ray.direction * distance };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual bool Cross(Ray ray, out float distance) { distance = 0f; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Cross(Ray ray, out float distance)
		{
			Vector3 min = transform.position + center - size * 0.5f, max = transform.position + center + size * 0.5f;
			float near = -Mathf.Infinity, far = Mathf.Infinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0f; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			// As in Unity, a ray that starts inside the box does not hit it.
			distance = near;
			return near >= 0f && near <= far;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override bool Cross(Ray ray, out float distance)
		{
			Vector3 toCentre = transform.position + center - ray.origin;
			float along = Vector3.Dot(toCentre, ray.direction);
			float missSquared = toCentre.sqrMagnitude - along * along;
			distance = along - Mathf.Sqrt(Math.Max(0f, radius * radius - missSquared));
			return missSquared <= radius * radius && distance >= 0f;
		}
	}

	public class Collider2D : Component { }

	public class BoxCollider2D : Collider2D { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public float mass = 1f;

		/// <summary>Changes the velocity as the force would over this step.</summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += (mode == ForceMode.Force ? force / mass : force) * Time.deltaTime;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}
}

namespace UnityEngine.AI
{
	/// <summary>Moves straight towards its destination at its speed; there is no nav mesh.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination { get; private set; }
		public bool hasPath { get; private set; }

		public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
		public void ResetPath() { hasPath = false; }
		public bool Warp(Vector3 newPosition) { transform.position = newPosition; hasPath = false; return true; }

		internal void Move(float deltaTime)
		{
			if (!hasPath) return;
			transform.position = Vector3.MoveTowards(transform.position, destination, speed * deltaTime);
		}
	}
}
