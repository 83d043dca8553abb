// A plain stand-in for the Unity engine, which no registry serves, and a small working replacement for
// the iTween library: only what the scripts and Program.cs call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
	public class HideInInspector : System.Attribute {}
	public class AudioClip {}
	public struct LayerMask { public int value; public static implicit operator int(LayerMask mask) => mask.value; }
	public struct RaycastHit { public Collider collider; }
	/// <summary>
	/// The frame time is fixed at a tenth of a second here, unlike Unity, where deltaTime follows
	/// the real frame time.
	/// </summary>
	public static class Time { public static float time, deltaTime = .1f; }

	public struct Vector3(float x, float y, float z)
	{
		public float x = x, y = y, z = z;
		public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float k) => new(a.x * k, a.y * k, a.z * k);
	}

	public static class Random
	{
		static System.Random random = new();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public class GameObject
	{
		public static List<GameObject> all = new();
		static HashSet<(Collider, Collider)> touching = new();
		public List<Component> components = new();
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		public bool activeInHierarchy = true;
		bool awake;

		public GameObject() { all.Add(this); transform = AddComponent<Transform>(); }
		public T AddComponent<T>() where T : Component, new() { T component = new() { gameObject = this }; components.Add(component); return component; }
		public void SetActive(bool value) { if (value && !activeInHierarchy) { activeInHierarchy = true; Wake(); } activeInHierarchy = value; }
		public void Wake() { if (!awake) SendMessage("Awake"); awake = true; SendMessage("OnEnable"); }

		public void SendMessage(string name, object value = null)
		{
			foreach (Component component in components.ToArray())
				component.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, value == null ? null : new[] { value });
		}

		public static IEnumerable<Collider> Colliders() => all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled);

		// One frame: Update and due coroutines on every active object, then the touches that begin.
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach (GameObject o in all.ToArray())
			{
				if (!o.activeInHierarchy) continue;
				o.SendMessage("Update");
				foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToArray()) behaviour.Resume();
			}
			var now = new HashSet<(Collider, Collider)>();
			var colliders = Colliders().ToList();
			foreach (Collider a in colliders)
				foreach (Collider b in colliders)
					if (a != b && (a.transform.position - b.transform.position).magnitude < 2 && now.Add((a, b)) && !touching.Contains((a, b)))
						a.gameObject.SendMessage("OnTriggerEnter", b);
			touching = now;
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
	}

	public class Transform : Component { public Vector3 position; public void LookAt(Vector3 point) {} }
	public class Collider : Component { public bool enabled = true; }
	public class Rigidbody : Component { public Vector3 velocity; }
	/// <summary>
	/// Both calls do nothing in this stub, unlike Unity, where they set the animator's parameter or
	/// trigger.
	/// </summary>
	public class Animator : Component { public void SetFloat(string name, float value) {} public void SetTrigger(string name) {} }
	public class AudioSource : Component { public void PlayOneShot(AudioClip clip) {} }
	public class WaitForSeconds(float seconds) { public float seconds = seconds; }

	public class MonoBehaviour : Component
	{
		List<(string name, IEnumerator routine, float due)> routines = new();
		public void StartCoroutine(string name) => Run(name, (IEnumerator)GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		public void StartCoroutine(IEnumerator routine) => Run(null, routine);
		public void StopCoroutine(string name) => routines.RemoveAll(r => r.name == name);
		void Run(string name, IEnumerator routine) { if (routine.MoveNext()) routines.Add((name, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0))); }
		public void Resume() { foreach (var r in routines.ToArray()) if (r.due <= Time.time && routines.Remove(r)) Run(r.name, r.routine); }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown;
		/// <summary>
		/// The button number is ignored here, unlike Unity, which reports only the given button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => mouseDown;
	}

	/// <summary>
	/// Returns a point rather than a Ray as in Unity, with screen y becoming world z.
	/// </summary>
	public class Camera { public static Camera main = new(); public Vector3 ScreenPointToRay(Vector3 point) => new(point.x, 0, point.y); }

	public static class Physics
	{
		public static bool Raycast(Vector3 ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			// maxDistance is ignored here, and any enabled collider within one unit of the point
			// counts as hit, unlike Unity, which casts along a ray.
			hit = new RaycastHit { collider = GameObject.Colliders().FirstOrDefault(c => (layerMask >> c.gameObject.layer & 1) == 1 && (c.transform.position - ray).magnitude < 1) };
			return hit.collider != null;
		}
	}
}

namespace UnityEngine.UI { public class Text : Component { public string text; } }

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static Dictionary<string, System.Action> scenes = new();
		public static void LoadScene(string name)
		{
			GameObject.all.Clear();
			scenes[name]();
			foreach (GameObject o in GameObject.all.ToArray()) if (o.activeInHierarchy) o.Wake();
		}
	}
}

public class iTween : MonoBehaviour
{
	Hashtable args;
	float elapsed;

	public static Hashtable Hash(params object[] pairs) { var hash = new Hashtable(); for (int i = 0; i < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1]; return hash; }
	public static void ValueTo(GameObject target, Hashtable args) => target.AddComponent<iTween>().args = args;
	public static void MoveTo(GameObject target, Hashtable args) => target.AddComponent<iTween>().args = args;
	public static void Stop(GameObject target) => target.components.RemoveAll(c => c is iTween);

	void Update()
	{
		elapsed += Time.deltaTime;
		if (args["position"] is Vector3 end)
		{
			Vector3 way = end - transform.position;
			float left = way.magnitude, step = (float)args["speed"] * Time.deltaTime;
			transform.position = left > step ? end - way * ((left - step) / left) : end;
			if (left <= step) gameObject.components.Remove(this);
			return;
		}
		float from = (float)args["from"], to = (float)args["to"], time = (float)args["time"];
		gameObject.SendMessage((string)args["onupdate"], from + (to - from) * System.Math.Min(elapsed / time, 1));
		if (elapsed >= time) gameObject.components.Remove(this);
	}
}
