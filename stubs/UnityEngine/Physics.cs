// Stand-in for the Unity engine, which can't be had here: bodies, box colliders, rays and hinges.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic, useGravity = true;

		/// <summary>
		/// Changes the velocity by force / mass over one step; every body here has mass 1.
		/// </summary>
		public void AddForce(Vector3 force) => velocity += force * Host.FixedStep;
	}

	/// <summary>
	/// The box of its transform's position and scale.
	/// </summary>
	public class Collider : Component
	{
		public bool isTrigger;

		internal Vector3 Low => transform.position - transform.localScale / 2;
		internal Vector3 High => transform.position + transform.localScale / 2;
		internal Vector3 Velocity => rigidbody ? rigidbody.velocity : new Vector3();
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => Host.Live.SelectMany(o => o.components.OfType<Collider>()).ToList();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit { distance = maxDistance };
			bool found = false;
			foreach (Collider c in Colliders().Where(c => (layerMask >> c.gameObject.layer & 1) != 0)) {
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3; i++) {
					if (direction[i] == 0) {
						if (origin[i] < c.Low[i] || origin[i] > c.High[i]) {
							far = -1;
						}
						continue;
					}
					float t1 = (c.Low[i] - origin[i]) / direction[i], t2 = (c.High[i] - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near <= hit.distance) {
					hit.distance = near;
					found = true;
				}
			}
			return found;
		}

		/// <summary>
		/// Moves the bodies, then tells both colliders of each pair that begins to overlap.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Host.Live.SelectMany(o => o.components.OfType<Rigidbody>()).Where(b => !b.isKinematic)) {
				if (body.useGravity) {
					body.velocity.y -= 9.81f * dt;
				}
				body.transform.position += body.velocity * dt;
			}
			List<Collider> colliders = Colliders();
			var overlapping = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if ((a.rigidbody || b.rigidbody) && a && b && Overlap(a, b) && overlapping.Add((a, b)) && !touching.Contains((a, b))) {
						Enter(a, b);
					}
				}
			}
			touching = overlapping;
		}

		static void Enter(Collider a, Collider b)
		{
			if (a.isTrigger || b.isTrigger) {
				Host.Send(a.gameObject, "OnTriggerEnter", b);
				Host.Send(b.gameObject, "OnTriggerEnter", a);
			} else {
				Host.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, relativeVelocity = a.Velocity - b.Velocity });
				Host.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, relativeVelocity = b.Velocity - a.Velocity });
			}
		}

		static bool Overlap(Collider a, Collider b)
		{
			for (int i = 0; i < 3; i++) {
				if (a.Low[i] >= b.High[i] || b.Low[i] >= a.High[i]) {
					return false;
				}
			}
			return true;
		}
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

		/// <summary>
		/// A name gets its own layer the first time it is asked for, from 8 up.
		/// </summary>
		public static int NameToLayer(string name) => layers.TryGetValue(name, out int layer) ? layer : layers[name] = 8 + layers.Count;
	}

	public struct JointMotor
	{
		public float targetVelocity, force;
		public bool freeSpin;
	}

	public class HingeJoint : Component
	{
		public JointMotor motor;
		public bool useMotor, useSpring;
	}
}
