// Stand-in for the Unity engine: a plain 2D physics step (gravity, spring joints, circle and box
// contacts with their messages, without friction or spin from contacts) and the ray and circle
// casts, plus the 3D ray cast against boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1;
		public float mass = 1;
		public bool isKinematic;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float WorldRadius(float extra)
		{
			Vector3 scale = transform.lossyScale;
			return radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y)) + extra;
		}
	}

	/// Kept axis-aligned: the object's rotation is not applied to the box.
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal Vector2 HalfSize(float extra)
		{
			Vector3 scale = transform.lossyScale;
			return new Vector2(size.x * Math.Abs(scale.x) / 2 + extra, size.y * Math.Abs(scale.y) / 2 + extra);
		}
	}

	/// A joint pulls its own body as a damped spring, solved implicitly so stiff springs stay stable.
	public abstract class Joint2D : Behaviour
	{
		public Vector2 anchor;
		public Rigidbody2D connectedBody;
		/// <summary>
		/// The contact pass does not check this, so joined bodies always collide here; in Unity
		/// they don't unless this is set.
		/// </summary>
		public bool enableCollision;
		public float frequency;
		public float dampingRatio;

		internal abstract Vector2 Solve(Vector2 velocity, float dt);

		// The new velocity along the spring's error, for an error that the velocity changes.
		protected Vector2 Spring(Vector2 velocity, Vector2 error, float dt)
		{
			float omega = 2 * Mathf.PI * frequency;
			return (velocity - error * (omega * omega * dt)) / (1 + 2 * dampingRatio * omega * dt + omega * omega * dt * dt);
		}
	}

	public class SpringJoint2D : Joint2D
	{
		public float distance = 1;
		/// <summary>
		/// This is unused here: distance stays as set, while Unity measures it from the bodies at
		/// start when this is true.
		/// </summary>
		public bool autoConfigureDistance = true;

		public SpringJoint2D() { frequency = 1; }

		internal override Vector2 Solve(Vector2 velocity, float dt)
		{
			// Without a connected body this joint does nothing here; Unity ties it to a fixed
			// point in the world.
			if (connectedBody == null)
			{
				return velocity;
			}
			Vector2 offset = (Vector2)transform.TransformPoint(anchor) - (Vector2)connectedBody.transform.position;
			Vector2 axis = offset.normalized;
			float along = Vector2.Dot(velocity - connectedBody.velocity, axis);
			Vector2 solved = Spring(axis * along, axis * (offset.magnitude - distance), dt);
			// Only this body's velocity changes; Unity's joint also acts on the connected body.
			return velocity + solved - axis * along;
		}
	}

	public class TargetJoint2D : Joint2D
	{
		public Vector2 target;
		/// <summary>
		/// This is unused here: target stays as set, while Unity sets it to the anchor's world
		/// point at start when this is true.
		/// </summary>
		public bool autoConfigureTarget = true;

		public TargetJoint2D() { frequency = 5; dampingRatio = 1; }

		internal override Vector2 Solve(Vector2 velocity, float dt)
		{
			return Spring(velocity, (Vector2)transform.TransformPoint(anchor) - target, dt);
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
		public Vector2 normal;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Rigidbody2D rigidbody;
		public Collider2D collider;
		public ContactPoint2D[] contacts;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;

		public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		// Within this gap a pair still touches, so a resting body stays in contact.
		const float Skin = 0.01f;
		static Dictionary<(Collider2D, Collider2D), ContactPoint2D> touching = new Dictionary<(Collider2D, Collider2D), ContactPoint2D>();

		static bool IsDynamic(Rigidbody2D body)
		{
			return body != null && !body.isKinematic;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				if (IsDynamic(body))
				{
					body.velocity += gravity * body.gravityScale * dt;
					foreach (Joint2D joint in body.gameObject.components.OfType<Joint2D>().Where(j => j.enabled))
					{
						body.velocity = joint.Solve(body.velocity, dt);
					}
				}
				body.transform.position += (Vector3)(body.velocity * dt);
				body.transform.rotation = Quaternion.Euler(0, 0, body.transform.rotation.eulerAngles.z + body.angularVelocity * dt);
			}

			Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
			Dictionary<(Collider2D, Collider2D), ContactPoint2D> now = new Dictionary<(Collider2D, Collider2D), ContactPoint2D>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
					if (bodyA == bodyB || !IsDynamic(bodyA) && !IsDynamic(bodyB))
					{
						continue;
					}
					float separation;
					ContactPoint2D contact = Contact(a, b, out separation);
					if (separation > Skin)
					{
						continue;
					}
					if (!a.isTrigger && !b.isTrigger)
					{
						Resolve(bodyA, contact.normal, separation, IsDynamic(bodyB));
						Resolve(bodyB, -contact.normal, separation, IsDynamic(bodyA));
					}
					now[(a, b)] = contact;
				}
			}

			foreach (KeyValuePair<(Collider2D, Collider2D), ContactPoint2D> pair in now)
			{
				Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, touching.ContainsKey(pair.Key) ? "Stay" : "Enter");
			}
			foreach (KeyValuePair<(Collider2D, Collider2D), ContactPoint2D> pair in touching.Where(p => !now.ContainsKey(p.Key)))
			{
				Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
			}
			touching = now;
		}

		// A dynamic body is pushed out of the other and loses its velocity into it.
		static void Resolve(Rigidbody2D body, Vector2 normal, float separation, bool shared)
		{
			if (!IsDynamic(body))
			{
				return;
			}
			if (separation < 0)
			{
				body.transform.position += (Vector3)(normal * (-separation * (shared ? 0.5f : 1)));
			}
			float into = Vector2.Dot(body.velocity, normal);
			if (into < 0)
			{
				body.velocity -= normal * into;
			}
		}

		static void Notify(Collider2D a, Collider2D b, ContactPoint2D contact, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Engine.Send(a.gameObject, "OnTrigger" + phase + "2D", b);
				Engine.Send(b.gameObject, "OnTrigger" + phase + "2D", a);
				return;
			}
			ContactPoint2D other = new ContactPoint2D { point = contact.point, normal = -contact.normal };
			Engine.Send(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = b.gameObject, rigidbody = b.attachedRigidbody, collider = b, contacts = new[] { contact } });
			Engine.Send(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = a.gameObject, rigidbody = a.attachedRigidbody, collider = a, contacts = new[] { other } });
		}

		// The contact between two shapes, its normal pointing from b toward a; the separation is
		// negative when they overlap.
		static ContactPoint2D Contact(Collider2D a, Collider2D b, out float separation)
		{
			Vector2 pa = a.transform.position, pb = b.transform.position;
			CircleCollider2D circleA = a as CircleCollider2D, circleB = b as CircleCollider2D;
			if (circleA != null && circleB != null)
			{
				Vector2 normal = pa == pb ? new Vector2(0, 1) : (pa - pb).normalized;
				separation = (pa - pb).magnitude - circleA.WorldRadius(0) - circleB.WorldRadius(0);
				return new ContactPoint2D { point = pb + normal * circleB.WorldRadius(0), normal = normal };
			}
			if (circleA == null && circleB != null)
			{
				ContactPoint2D flipped = Contact(b, a, out separation);
				flipped.normal = -flipped.normal;
				return flipped;
			}
			Vector2 half = ((BoxCollider2D)b).HalfSize(0);
			Vector2 d = pa - pb;
			Vector2 extent = circleA != null ? new Vector2(0, 0) : ((BoxCollider2D)a).HalfSize(0);
			Vector2 closest = new Vector2(Mathf.Clamp(d.x, -half.x, half.x), Mathf.Clamp(d.y, -half.y, half.y));
			if (circleA != null && closest != d)
			{
				separation = (d - closest).magnitude - circleA.WorldRadius(0);
				return new ContactPoint2D { point = pb + closest, normal = (d - closest).normalized };
			}
			// A box, or a circle whose centre is inside the box: the axis of least overlap.
			float radius = circleA != null ? circleA.WorldRadius(0) : 0;
			float gapX = Math.Abs(d.x) - half.x - extent.x - radius, gapY = Math.Abs(d.y) - half.y - extent.y - radius;
			bool alongX = gapX > gapY;
			separation = Math.Max(gapX, gapY);
			Vector2 axis = alongX ? new Vector2(Math.Sign(d.x) == 0 ? 1 : Math.Sign(d.x), 0) : new Vector2(0, Math.Sign(d.y) == 0 ? 1 : Math.Sign(d.y));
			Vector2 face = alongX ? new Vector2(axis.x * half.x, Mathf.Clamp(d.y, -half.y, half.y)) : new Vector2(Mathf.Clamp(d.x, -half.x, half.x), axis.y * half.y);
			return new ContactPoint2D { point = pb + face, normal = axis };
		}

		// The distance along a unit ray to a collider grown by a margin; 0 from inside, infinity on a miss.
		static float Cast(Collider2D collider, Vector2 origin, Vector2 direction, float margin)
		{
			Vector2 centre = collider.transform.position;
			CircleCollider2D circle = collider as CircleCollider2D;
			if (circle != null)
			{
				float r = circle.WorldRadius(margin);
				Vector2 m = origin - centre;
				float b = Vector2.Dot(m, direction), c = Vector2.Dot(m, m) - r * r;
				if (c <= 0)
				{
					return 0;
				}
				float disc = b * b - c;
				return b > 0 || disc < 0 ? float.PositiveInfinity : -b - (float)Math.Sqrt(disc);
			}
			// Growing the box by the margin on every side squares its corners, so a circle cast
			// can hit near a corner sooner than Unity's exact sweep.
			Vector2 half = ((BoxCollider2D)collider).HalfSize(margin);
			return Slab(new[] { origin.x - centre.x, origin.y - centre.y }, new[] { direction.x, direction.y }, new[] { half.x, half.y });
		}

		// The ray against a box centred on the origin, axis by axis.
		internal static float Slab(float[] origin, float[] direction, float[] half)
		{
			float enter = 0, exit = float.PositiveInfinity;
			for (int i = 0; i < origin.Length; i++)
			{
				if (Math.Abs(direction[i]) < 1e-9f)
				{
					if (Math.Abs(origin[i]) > half[i])
					{
						return float.PositiveInfinity;
					}
					continue;
				}
				float t1 = (-half[i] - origin[i]) / direction[i], t2 = (half[i] - origin[i]) / direction[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			return enter <= exit ? enter : float.PositiveInfinity;
		}

		static RaycastHit2D First(Vector2 origin, Vector2 direction, float distance, int layerMask, float margin)
		{
			direction = direction.normalized;
			RaycastHit2D hit = new RaycastHit2D { distance = float.PositiveInfinity };
			foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float t = Cast(collider, origin, direction, margin);
				if (t <= distance && t < hit.distance)
				{
					hit = new RaycastHit2D { collider = collider, distance = t, point = origin + direction * t };
				}
			}
			return hit;
		}

		// The first collider along the ray, triggers included.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			// The default mask hits every layer, while Unity's default leaves out the Ignore
			// Raycast layer.
			return First(origin, direction, distance, layerMask, 0);
		}

		// The first collider on the layers that the swept circle touches.
		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
		{
			return First(origin, direction, distance, layerMask, radius);
		}
	}

	public class Collider : Behaviour
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled))
			{
				Vector3 centre = box.transform.position + box.center, scale = box.transform.lossyScale;
				// Boxes are kept axis-aligned, and a ray that starts inside a box hits it at
				// distance 0; Unity turns boxes with their objects and ignores colliders the ray
				// starts in.
				float t = Physics2D.Slab(new[] { ray.origin.x - centre.x, ray.origin.y - centre.y, ray.origin.z - centre.z },
					new[] { ray.direction.x, ray.direction.y, ray.direction.z },
					new[] { Math.Abs(box.size.x * scale.x) / 2, Math.Abs(box.size.y * scale.y) / 2, Math.Abs(box.size.z * scale.z) / 2 });
				if (t <= maxDistance && t < hitInfo.distance)
				{
					hitInfo = new RaycastHit { collider = box, distance = t };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
