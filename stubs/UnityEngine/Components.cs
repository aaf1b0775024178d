// Stand-in for Unity's built-in components and assets (GUIText, GUITexture, Camera, audio, Rigidbody, Collider,
// renderers, particles, legacy networking, Texture, Material), part of the headless Unity stand-in. Nothing is
// drawn or played; positions, colours and texts are kept so that the game's code and the host can read them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the state of Unity's built-in components as plain fields and runs a simple physics
	/// step in which every collider is a sphere, moving rigidbodies and sending collision and
	/// trigger messages to scripts.
	/// </summary>
	public class ScriptableObject : Object { }
	public class Texture : Object { }
	// no sound is here: every clip is a blank placeholder, two seconds long
	public class AudioClip : Object
	{
		public float length { get { return 2; } }
	}
	public class Material : Object
	{
		/// <summary>
		/// Colours and floats set here are dropped, unlike Unity, where the material keeps them and
		/// GetColor or GetFloat returns them.
		/// </summary>
		public void SetColor(string propertyName, Color color) { }
		public void SetFloat(string propertyName, float value) { }
	}

	// GUIText and GUITexture sit at their transform's position in viewport space (0..1), offset in pixels.
	public class GUIElement : Behaviour
	{
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			GUITexture t = this as GUITexture;
			Rect inset = t != null ? t.pixelInset : new Rect(((GUIText)this).pixelOffset.x, ((GUIText)this).pixelOffset.y, 0, 0);
			return new Rect(p.x * Screen.width + inset.x, p.y * Screen.height + inset.y, inset.width, inset.height);
		}
	}
	public class GUIText : GUIElement
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public int fontSize;
		public Vector2 pixelOffset;
	}
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float[] layerCullDistances = new float[32];
		public bool layerCullSpherical;
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = transform.InverseTransformPoint(position);
			if (Math.Abs(l.z) < 1e-4f) l.z = 1e-4f;
			return new Vector3(Screen.width / 2f + l.x / l.z * Focal, Screen.height / 2f + l.y / l.z * Focal, l.z);
		}
		// pixels from the screen's centre to a point one unit ahead and one unit aside
		float Focal { get { return Screen.height / 2f / Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) * Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2); } }
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.TransformDirection(new Vector3((position.x - Screen.width / 2f) / Focal, (position.y - Screen.height / 2f) / Focal, 1)));
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		float end;
		// plays until its clip has run, as Unity's does
		public bool isPlaying { get { return clip != null && Time.time < end; } }
		public void Play() { end = clip == null ? 0 : Time.time + clip.length; }
	}
	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public float emissionRate = 10, gravityModifier, startLifetime = 5, startRotation, startSpeed = 5;
		public bool enableEmission = true;
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { isPlaying = true; }
		/// <summary>
		/// Emit and Clear do nothing in this stub, unlike Unity, where Emit spawns that many
		/// particles and Clear removes the live ones.
		/// </summary>
		public void Emit(int count) { }
		public void Clear() { }
	}
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public struct NetworkPlayer { }
	public class NetworkView : Behaviour
	{
		public bool SetScope(NetworkPlayer player, bool relevancy) { return relevancy; }
	}
	public static class Network
	{
		/// <summary>
		/// Always empty in this stub, unlike Unity, whose list holds the players connected through
		/// the legacy network.
		/// </summary>
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
	}

	// A collider is a sphere round its object (radius set by the data or the host): enough for shells to hit hulls.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 1;

		// a ray against this collider alone, whatever its layer, as Unity's
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!enabled || !gameObject.activeInHierarchy) return false;
			Vector3 o = ray.origin - transform.position;
			float b = Vector3.Dot(o, ray.direction), q = Vector3.Dot(o, o) - radius * radius;
			float disc = b * b - q;
			if (disc < 0 || q > 0 && b > 0) return false;
			// A ray that starts inside the sphere hits it at distance 0 in this stub, whereas
			// Unity's raycasts do not report a collider the ray starts inside.
			float t = Math.Max(0, -b - Mathf.Sqrt(disc));
			if (t > maxDistance) return false;
			hitInfo.collider = this;
			hitInfo.point = ray.origin + ray.direction * t;
			hitInfo.distance = t;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true, detectCollisions = true;
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;
		Vector3 force, torque;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void MovePosition(Vector3 target) { transform.position = target; }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: force += f; break;
				case ForceMode.Acceleration: force += f * mass; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				default: velocity += f; break;
			}
		}
		public void AddForceAtPosition(Vector3 f, Vector3 at) { AddForceAtPosition(f, at, ForceMode.Force); }
		public void AddForceAtPosition(Vector3 f, Vector3 at, ForceMode mode)
		{
			AddForce(f, mode);
			torque += Vector3.Cross(at - position, mode == ForceMode.Force ? f : f * mass / Time.fixedDeltaTime);
		}

		internal void Step(float dt)
		{
			if (constraints == RigidbodyConstraints.FreezeAll) { force = torque = Vector3.zero; return; }
			if (useGravity) force += Physics.gravity * mass;
			velocity = (velocity + force / mass * dt) * Math.Max(0, 1 - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			// a plain inertia: the mass spread over a sphere of the collider's radius
			Collider c = GetComponent<Collider>();
			float r = c == null ? 1 : c.radius;
			angularVelocity = (angularVelocity + torque / (0.4f * mass * r * r) * dt) * Math.Max(0, 1 - angularDrag * dt);
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;
			transform.position = position + velocity * dt;
			if (angularVelocity.magnitude > 1e-6f)
				transform.rotation = Quaternion.Euler(angularVelocity * dt * Mathf.Rad2Deg) * rotation;
			force = torque = Vector3.zero;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static IEnumerable<Collider> Colliders(int layerMask)
		{
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
				Collider c = g.GetComponent<Collider>();
				if (c != null && c.enabled) yield return c;
			}
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			foreach (Collider c in Colliders(layerMask))
			{
				RaycastHit hit;
				// Trigger colliders are always skipped here, whereas Unity's Physics.Raycast also
				// hits triggers unless Physics.queriesHitTriggers is turned off.
				if (!c.isTrigger && c.Raycast(ray, out hit, hitInfo.collider == null ? distance : hitInfo.distance)) hitInfo = hit;
			}
			return hitInfo.collider != null;
		}

		// Moves the bodies one fixed step; then, where a body's collider overlaps another and either is a trigger,
		// tells the scripts of both (OnTriggerStay); where neither is, the first step they touch tells both
		// (OnCollisionEnter, once a body and another object), as Unity does.
		static HashSet<KeyValuePair<Collider, Transform>> touching = new HashSet<KeyValuePair<Collider, Transform>>();
		internal static void Step()
		{
			HashSet<KeyValuePair<Collider, Transform>> touched = new HashSet<KeyValuePair<Collider, Transform>>();
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				Rigidbody r = g.GetComponent<Rigidbody>();
				if (r != null) { r.Step(Time.fixedDeltaTime); bodies.Add(r); }
			}
			foreach (Rigidbody r in bodies)
			{
				Collider own = r.GetComponent<Collider>();
				if (r.destroyed || !r.detectCollisions || own == null || !own.enabled) continue;
				foreach (Collider c in Colliders(-1))
				{
					if (c.transform.root == r.transform.root) continue;
					if (Vector3.Distance(c.transform.position, r.position) > c.radius + own.radius) continue;
					if (c.isTrigger || own.isTrigger)
					{
						Tell(r.gameObject, c);
						Tell(c.gameObject, own);
						continue;
					}
					KeyValuePair<Collider, Transform> pair = new KeyValuePair<Collider, Transform>(own, c.transform.root);
					if (!touched.Add(pair) || touching.Contains(pair)) continue;
					Vector3 point = c.transform.position + (r.position - c.transform.position).normalized * c.radius;
					Touch(r.gameObject, c, point);
					Touch(c.gameObject, own, point);
				}
			}
			touching = touched;
		}
		static void Touch(GameObject g, Collider other, Vector3 point)
		{
			Collision collision = new Collision { contacts = new[] { new ContactPoint { otherCollider = other, point = point } } };
			foreach (Component m in g.components.ToArray())
				if (m is MonoBehaviour && ((MonoBehaviour)m).enabled) Engine.Send(m, "OnCollisionEnter", collision);
		}
		static void Tell(GameObject g, Collider other)
		{
			foreach (Component m in g.components.ToArray())
				if (m is MonoBehaviour && ((MonoBehaviour)m).enabled) Engine.Send(m, "OnTriggerStay", other);
		}
	}
}
