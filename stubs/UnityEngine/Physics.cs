// Stand-in for the Unity engine: box-only physics. Colliders are axis-aligned boxes in the world;
// raycasts, character moves and trigger overlaps are tested against those boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public struct Bounds
	{
		public Vector3 min, max;

		public Bounds(Vector3 min, Vector3 max) { this.min = min; this.max = max; }

		public Vector3 center { get { return (min + max) / 2; } }

		internal bool Overlaps(Bounds other)
		{
			for (int axis = 0; axis < 3; axis++)
				if (min[axis] >= other.max[axis] || max[axis] <= other.min[axis])
					return false;
			return true;
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public abstract Bounds bounds { get; }

		internal bool Solid { get { return Live && !isTrigger; } }
		internal bool Live { get { return enabled && Alive && gameObject.active; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// The box turned and scaled with its transform, then wrapped in an axis-aligned box.
		public override Bounds bounds
		{
			get
			{
				var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
				Vector3 max = -min;
				for (int corner = 0; corner < 8; corner++)
				{
					var local = new Vector3(center.x + size.x * ((corner & 1) - 0.5f), center.y + size.y * (((corner >> 1) & 1) - 0.5f), center.z + size.z * (((corner >> 2) & 1) - 0.5f));
					Vector3 world = transform.TransformPoint(local);
					for (int axis = 0; axis < 3; axis++)
					{
						min[axis] = Math.Min(min[axis], world[axis]);
						max[axis] = Math.Max(max[axis], world[axis]);
					}
				}
				return new Bounds(min, max);
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>
	/// Carries only the other game object here, unlike Unity's Collision, which also gives the
	/// collider, the contact points and the relative velocity.
	/// </summary>
	public class Collision
	{
		public GameObject gameObject;
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float height = 2;
		public float radius = 0.5f;
		HashSet<Collider> mTouching = new HashSet<Collider>();

		public CollisionFlags collisionFlags { get; private set; }

		// An upright box around the character, whatever its rotation.
		public override Bounds bounds
		{
			get
			{
				Vector3 middle = transform.position + center;
				var half = new Vector3(radius, height / 2, radius);
				return new Bounds(middle - half, middle + half);
			}
		}

		// Moves one axis at a time (y, then x, then z) and stops against solid boxes.
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			var hits = new List<ControllerColliderHit>();
			Vector3 moved = Vector3.zero;
			Bounds start = bounds;
			// No step offset or slope limit applies, so a box edge of any height stops sideways
			// motion. Unity's controller instead climbs steps up to its stepOffset and slides
			// along obstacles.
			foreach (int axis in new[] { 1, 0, 2 })
			{
				float step = motion[axis];
				if (step == 0)
					continue;
				moved[axis] = step;
				foreach (Collider other in Physics.Colliders())
				{
					if (!other.Solid || other == this)
						continue;
					Bounds box = new Bounds(start.min + moved, start.max + moved);
					Bounds obstacle = other.bounds;
					if (!box.Overlaps(obstacle))
						continue;
					moved[axis] = step > 0 ? moved[axis] - (box.max[axis] - obstacle.min[axis]) : moved[axis] + (obstacle.max[axis] - box.min[axis]);
					var normal = Vector3.zero;
					normal[axis] = step > 0 ? -1 : 1;
					Vector3 middle = box.center;
					Vector3 point = middle;
					for (int other_axis = 0; other_axis < 3; other_axis++)
						point[other_axis] = Mathf.Clamp(middle[other_axis], obstacle.min[other_axis], obstacle.max[other_axis]);
					point[axis] = step > 0 ? obstacle.min[axis] : obstacle.max[axis];
					hits.Add(new ControllerColliderHit { collider = other, point = point, normal = normal });
					flags |= axis != 1 ? CollisionFlags.Sides : step < 0 ? CollisionFlags.Below : CollisionFlags.Above;
				}
			}
			transform.position += moved;
			collisionFlags = flags;

			var touched = new HashSet<Collider>();
			foreach (ControllerColliderHit hit in hits)
			{
				Engine.Send(gameObject, "OnControllerColliderHit", hit);
				if (touched.Add(hit.collider) && !mTouching.Contains(hit.collider))
					Engine.Send(hit.gameObject, "OnCollisionEnter", new Collision { gameObject = gameObject });
			}
			mTouching = touched;
			return flags;
		}

		internal override Object Copy()
		{
			var copy = (CharacterController)base.Copy();
			copy.mTouching = new HashSet<Collider>();
			return copy;
		}
	}

	public static class Physics
	{
		internal static List<Collider> Colliders()
		{
			var found = new List<Collider>();
			foreach (GameObject go in Engine.Scene())
				foreach (Component c in go.components)
					if (c is Collider collider && collider.Live)
						found.Add(collider);
			return found;
		}

		// The nearest box the ray enters, on a layer in the mask; a ray that starts inside a box
		// does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (Collider collider in Colliders())
			{
				if ((layerMask & (1 << collider.gameObject.layer)) == 0)
					continue;
				Bounds box = collider.bounds;
				float enter = float.MinValue, exit = float.MaxValue;
				int enterAxis = -1;
				bool missed = false;
				for (int axis = 0; axis < 3 && !missed; axis++)
				{
					if (Math.Abs(dir[axis]) < 1e-8f)
					{
						missed = origin[axis] < box.min[axis] || origin[axis] > box.max[axis];
						continue;
					}
					float t1 = (box.min[axis] - origin[axis]) / dir[axis];
					float t2 = (box.max[axis] - origin[axis]) / dir[axis];
					if (t1 > t2)
					{
						float swap = t1;
						t1 = t2;
						t2 = swap;
					}
					if (t1 > enter)
					{
						enter = t1;
						enterAxis = axis;
					}
					exit = Math.Min(exit, t2);
					missed = enter > exit;
				}
				if (missed || enterAxis < 0 || enter < 0 || enter > distance || (found && enter >= hitInfo.distance))
					continue;
				var normal = Vector3.zero;
				normal[enterAxis] = dir[enterAxis] > 0 ? -1 : 1;
				hitInfo = new RaycastHit { point = origin + dir * enter, normal = normal, distance = enter, collider = collider };
				found = true;
			}
			return found;
		}
	}
}
