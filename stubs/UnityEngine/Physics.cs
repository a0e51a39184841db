// Engine stand-in: plain physics. The ground is the top of the highest solid box under a point, or y = 0;
// a character controller stands on it and gets OnTriggerEnter for each trigger box it walks into.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Collider : Behaviour
	{
		public bool isTrigger;
		internal virtual bool Contains(Vector3 p) => false;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 min => Corner(-0.5f);
		internal Vector3 max => Corner(0.5f);

		Vector3 Corner(float side)
		{
			Vector3 s = Vector3.Scale(transform.lossyScale, size);
			Vector3 c = transform.position + Vector3.Scale(transform.lossyScale, center);
			return c + new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) * side;
		}

		internal bool Over(Vector3 p) => p.x >= min.x && p.x <= max.x && p.z >= min.z && p.z <= max.z;
		internal override bool Contains(Vector3 p) => Over(p) && p.y >= min.y && p.y <= max.y;
	}

	public class CharacterController : Collider
	{
		public float slopeLimit = 45f;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }

		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			float ground = Physics.GroundAt(to);
			isGrounded = to.y <= ground;
			if (isGrounded) to.y = ground;
			collisionFlags = isGrounded ? CollisionFlags.Below : CollisionFlags.None;
			transform.position = to;
			foreach (Collider c in Physics.Colliders())
				if (c.isTrigger && c.enabled && c.Contains(to) && !c.Contains(from))
					foreach (Component s in gameObject.components.ToArray())
						if (s is MonoBehaviour mb && !mb.destroyed && c) Engine.Call(mb, "OnTriggerEnter", new object[] { c }, out _);
			return collisionFlags;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;

		/// <summary>Pushes the body along its own axes for this frame.</summary>
		public void AddRelativeForce(Vector3 force)
		{
			velocity += transform.rotation * force * (Time.deltaTime / mass);
			transform.position += velocity * Time.deltaTime;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
	}

	public static class Physics
	{
		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy)
					foreach (Collider c in go.GetComponents<Collider>()) yield return c;
		}

		/// <summary>The top of the highest solid box over whose footprint the point stands (of those topping out no
		/// higher than ceiling), or 0.</summary>
		internal static float GroundAt(Vector3 p, float ceiling = float.MaxValue)
		{
			float ground = 0f;
			foreach (Collider c in Colliders())
				if (c is BoxCollider box && !box.isTrigger && box.enabled && box.Over(p) && box.max.y <= ceiling) ground = Mathf.Max(ground, box.max.y);
			return ground;
		}

		/// <summary>A ray downwards hits the ground below its origin, facing up.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			if (direction.y >= 0) return false;
			float ground = GroundAt(origin, origin.y + 0.01f);
			if (ground > origin.y + 0.01f) return false;
			hitInfo.point = new Vector3(origin.x, ground, origin.z);
			hitInfo.normal = Vector3.up;
			hitInfo.distance = origin.y - ground;
			return true;
		}
	}
}
