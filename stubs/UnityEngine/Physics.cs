// Stand-in for the Unity engine's physics (not Unity, no physics engine): plain 2D motion with no
// gravity or ground, hinge motors that push their connected body, and box overlaps that send
// OnTriggerEnter or OnCollisionEnter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public float mass = 1, drag, angularDrag = 0.05f;
		public Vector3 velocity, angularVelocity, centerOfMass;
		public Vector3 inertiaTensor = Vector3.one;
		internal float torque;

		// Turning is about z only, so relative and world torque are the same.
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Impulse)
				angularVelocity.z += z / inertiaTensor.z;
			else
				torque += z;
		}

		public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(x, y, z, mode); }
	}

	public struct JointMotor
	{
		public float targetVelocity, force;
		public bool freeSpin;
	}

	public class HingeJoint : Component
	{
		public JointMotor motor;
		public bool useMotor;
		public Rigidbody connectedBody;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<T> Active<T>() where T : Component
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		internal static void Step(float dt)
		{
			// A motor pushes along the body's right axis, against its target's sign, up to the wheel's rim speed.
			foreach (var hinge in Active<HingeJoint>().Where(j => j.useMotor && j.connectedBody != null))
			{
				var body = hinge.connectedBody;
				var along = body.transform.TransformDirection(Vector3.right) * -Math.Sign(hinge.motor.targetVelocity);
				float rim = Mathf.Abs(hinge.motor.targetVelocity) * Mathf.Deg2Rad * hinge.transform.localScale.y / 2;
				if (Vector3.Dot(body.velocity, along) < rim)
					body.velocity = body.velocity + along * (hinge.motor.force / body.mass * dt);
			}
			var colliders = Active<Collider>();
			foreach (var body in Active<Rigidbody>())
			{
				body.angularVelocity.z += body.torque / body.inertiaTensor.z * dt;
				body.torque = 0;
				body.velocity = body.velocity * Math.Max(0, 1 - body.drag * dt);
				body.angularVelocity.z *= Math.Max(0, 1 - body.angularDrag * dt);
				var t = body.transform;
				t.position = t.position + body.velocity * dt;
				t.eulerAngles = new Vector3(0, 0, t.eulerAngles.z + body.angularVelocity.z * Mathf.Rad2Deg * dt);
				var own = body.GetComponent<Collider>();
				if (own != null)
					foreach (var other in colliders.Where(c => c.gameObject != body.gameObject))
						Touch(own, other);
			}
		}

		// Boxes at their transform's position with its scale; only the start of an overlap is sent.
		static void Touch(Collider a, Collider b)
		{
			Vector3 pa = a.transform.position, sa = a.transform.localScale, pb = b.transform.position, sb = b.transform.localScale;
			bool overlap = Math.Abs(pa.x - pb.x) * 2 < sa.x + sb.x && Math.Abs(pa.y - pb.y) * 2 < sa.y + sb.y;
			if (!overlap)
				contacts.Remove((a, b));
			else if (!contacts.Add((a, b)))
				return;
			else if (a.isTrigger || b.isTrigger)
			{
				Engine.Send(a.gameObject, "OnTriggerEnter", b);
				Engine.Send(b.gameObject, "OnTriggerEnter", a);
			}
			else
			{
				Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
				Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
			}
		}
	}
}
