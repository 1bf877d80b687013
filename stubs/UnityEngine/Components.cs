// Stand-in for the Unity engine's built-in components and 2D ray casts. Bodies are not moved and
// nothing is solved (the host reports contacts); the renderer, the audio device and the animation
// system are plain parts that keep the values they are given.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f, gravityScale = 1f;
		public bool isKinematic, fixedAngle;
		/// <summary>
		/// AddForce has an empty body, so velocity stays as it was set; in Unity the force changes
		/// the body's velocity in the next physics step.
		/// </summary>
		public void AddForce(Vector2 force) { }
	}

	public class Collider2D : Behaviour { public bool isTrigger; }
	public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }
	public class Collision2D { public GameObject gameObject; }

	public struct RaycastHit2D
	{
		public Vector2 point, normal;
		public float distance;
		public Collider2D collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
		}

		/// <summary>Every enabled box of an active object on the ray, nearest first; a box is the
		/// axis-aligned bounds of its scaled, rotated size, and a ray starting inside hits at its origin.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Vector2 d = Vector3.Normalize(direction);
			var hits = new List<RaycastHit2D>();
			foreach (var box in Object.FindObjectsOfType<BoxCollider2D>()) {
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				var t = box.transform;
				var s = Vector3.Scale(box.size, t.lossyScale);
				Vector3 ex = t.rotation * new Vector3(s.x / 2, 0, 0), ey = t.rotation * new Vector3(0, s.y / 2, 0);
				float[] o = { origin.x, origin.y }, dir = { d.x, d.y }, c = { t.position.x, t.position.y };
				float[] h = { Mathf.Abs(ex.x) + Mathf.Abs(ey.x), Mathf.Abs(ex.y) + Mathf.Abs(ey.y) };
				float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
				var normal = Vector2.zero;
				for (int a = 0; a < 2; a++) {
					if (Mathf.Abs(dir[a]) < 1e-7f) {
						if (o[a] < c[a] - h[a] || o[a] > c[a] + h[a]) tmax = float.NegativeInfinity;
						continue;
					}
					float t1 = (c[a] - h[a] - o[a]) / dir[a], t2 = (c[a] + h[a] - o[a]) / dir[a];
					if (t1 > t2) (t1, t2) = (t2, t1);
					if (t1 > tmin) {
						tmin = t1;
						normal = a == 0 ? new Vector2(-Mathf.Sign(dir[a]), 0) : new Vector2(0, -Mathf.Sign(dir[a]));
					}
					tmax = System.Math.Min(tmax, t2);
				}
				if (tmax < tmin || tmax < 0 || tmin > distance) continue;
				if (tmin <= 0) hits.Add(new RaycastHit2D { point = origin, normal = -d, collider = box });
				else hits.Add(new RaycastHit2D { point = origin + d * tmin, normal = normal, distance = tmin, collider = box });
			}
			return hits.OrderBy(hit => hit.distance).ToArray();
		}
	}

	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char ch in name) h = (h ^ ch) * 16777619;
			names[(int)h] = name;
			return (int)h;
		}

		static string Name(int id) { return names.TryGetValue(id, out var n) ? n : id.ToString(); }
		/// <summary>
		/// Any name is stored, since there is no controller; Unity warns that a parameter missing
		/// from the controller does not exist and stores nothing.
		/// </summary>
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetBool(int id, bool value) { SetBool(Name(id), value); }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetFloat(int id, float value) { SetFloat(Name(id), value); }
		/// <summary>
		/// The trigger stays true until set otherwise; in Unity a transition that uses a trigger
		/// resets it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetTrigger(int id) { SetTrigger(Name(id)); }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out var v) && v is float f ? f : 0f; }
	}

	public class Sprite : Object { }
	public class SpriteRenderer : Component { public Sprite sprite; }
	public class Camera : Behaviour { public float orthographicSize = 5f; }
	public class AudioListener : Behaviour { public static float volume = 1f; }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class ParticleSystem : Behaviour
	{
		public float duration = 1f;
		float startTime;
		void OnEnable() { startTime = Time.time; }
		/// <summary>
		/// Liveness is only the time since OnEnable against duration, and withChildren is ignored;
		/// Unity's IsAlive asks whether the system or its children still have living particles or
		/// are still emitting.
		/// </summary>
		public bool IsAlive(bool withChildren) { return Time.time < startTime + duration; }
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		/// <summary>
		/// The body is empty, so no pixels are copied; Unity reads the given screen rectangle into
		/// the texture at destX, destY.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}
}
