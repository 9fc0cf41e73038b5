// A stand-in for the Unity engine: only the members that src/ calls, with the engine's own part
// kept plain (a frame loop, levels by name, a flat ground at y = 0, sphere triggers, GUI as text lines).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	public const float frameTime = 1 / 64f, radius = 0.5f;
	public static List<GameObject> objects = new ();
	public static Dictionary<string, Action> levels = new ();
	public static string level, next;
	public static bool quit;
	internal static Dictionary<GameObject, float> doomed = new ();

	public static void Load (string name) {
		objects.Clear ();
		GUI.lines.Clear ();
		doomed.Clear ();
		Time.timeSinceLevelLoad = 0;
		level = name;
		levels[name] ();
	}

	static void Send (MonoBehaviour s, string message, params object[] args) {
		s.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (s, args);
	}

	static void Hit (Collider a, Collider b) {
		foreach (var s in a.gameObject.components.OfType<MonoBehaviour> ()) Send (s, "OnTriggerEnter", b);
	}

	public static void Frame () {
		Time.timeSinceLevelLoad += frameTime * Time.timeScale;
		var all = objects.ToList ();
		var scripts = all.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		foreach (var s in scripts.Where (s => !s.started)) {
			s.started = true;
			Send (s, "Start");
		}
		foreach (var s in scripts) Send (s, "Update");
		var colliders = all.Select (g => g.GetComponent<Collider> ()).Where (c => c != null).ToList ();
		// Every pair closer than 2 × radius (1 unit) counts as touching, and both sides get
		// OnTriggerEnter on every frame they stay that close, unlike Unity, which uses the
		// colliders' shapes and sends it only on first contact.
		for (int i = 0; i < colliders.Count; i++)
			for (int j = i + 1; j < colliders.Count; j++)
				if (Vector3.Distance (colliders[i].transform.position, colliders[j].transform.position) < 2 * radius) {
					Hit (colliders[i], colliders[j]);
					Hit (colliders[j], colliders[i]);
				}
		GUI.lines.Clear ();
		foreach (var s in scripts) Send (s, "OnGUI");
		foreach (var d in doomed.Where (d => d.Value <= Time.timeSinceLevelLoad).ToList ()) {
			objects.Remove (d.Key);
			doomed.Remove (d.Key);
		}
		Input.keys.Clear ();
		GUI.click = null;
		var name = next;
		next = null;
		if (name != null) Load (name);
	}
}

public class Object {
	public string name;

	/// <summary>
	/// Any object is cast to GameObject, so passing a component throws here, unlike Unity, which
	/// destroys just that component.
	/// </summary>
	public static void Destroy (Object obj, float t = 0) {
		var g = (GameObject) obj;
		Engine.doomed[g] = Math.Min (Engine.doomed.GetValueOrDefault (g, float.MaxValue), Time.timeSinceLevelLoad + t);
	}

	// Copies the prefab's components onto a new object, re-pointing references to the prefab's own parts at the copy's.
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		var prefab = (GameObject) original;
		var copy = new GameObject (prefab.name + "(Clone)") { tag = prefab.tag };
		var map = new Dictionary<object, object> { [prefab] = copy };
		copy.components.Clear ();
		foreach (var c in prefab.components) copy.components.Add ((Component) (map[c] = c.MemberwiseClone ()));
		foreach (var c in copy.components)
			for (var t = c.GetType (); t != null; t = t.BaseType)
				foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue (c) is object v && map.TryGetValue (v, out var n)) f.SetValue (c, n);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}

	public static Object FindObjectOfType (Type type) {
		return Engine.objects.SelectMany (g => g.components).FirstOrDefault (type.IsInstanceOfType);
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public List<Component> components = new ();
	public Transform transform => (Transform) components[0];

	public GameObject (string name, params Component[] parts) {
		this.name = name;
		foreach (var c in parts.Prepend (new Transform ())) {
			c.gameObject = this;
			components.Add (c);
		}
		Engine.objects.Add (this);
	}

	public static GameObject Find (string name) {
		return Engine.objects.FirstOrDefault (g => g.name == name);
	}

	public T GetComponent<T> () {
		return components.OfType<T> ().FirstOrDefault ();
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public Animation animation => GetComponent<Animation> ();

	public T GetComponent<T> () {
		return gameObject.GetComponent<T> ();
	}
}

public class MonoBehaviour : Component {
	internal bool started;
}

public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 right => rotation * new Vector3 (1, 0, 0);
	public Vector3 up => rotation * new Vector3 (0, 1, 0);

	public void Translate (float x, float y, float z) {
		position += rotation * new Vector3 (x, y, z);
	}
}

public class Collider : Component { }

public class CharacterController : Collider {
	public bool isGrounded => transform.position.y <= 0;

	/// <summary>
	/// The only ground is the plane y = 0: Move clamps height there and hits nothing else, unlike
	/// Unity's controller, which collides with the scene's colliders.
	/// </summary>
	public void Move (Vector3 motion) {
		var p = transform.position + motion;
		transform.position = new Vector3 (p.x, Math.Max (p.y, 0), p.z);
	}
}

public class Animation : Component {
	public string clip;

	public void Play (string name) => clip = name;
	public void CrossFade (string name) => clip = name;
}

public class Camera : Component {
	/// <summary>
	/// This returns the first Camera on any object, unlike Unity, which takes the enabled camera
	/// tagged MainCamera.
	/// </summary>
	public static Camera main => Object.FindObjectOfType (typeof (Camera)) as Camera;

	// Looks along +z with a field of view of 60 degrees; screen y grows upward.
	public Vector3 WorldToScreenPoint (Vector3 p) {
		var d = p - transform.position;
		float s = Screen.height / 2f / (d.z * (float) Math.Tan (Math.PI / 6));
		return new Vector3 (Screen.width / 2f + d.x * s, Screen.height / 2f + d.y * s, d.z);
	}
}

public class Texture2D : Object { }

public class HideInInspectorAttribute : Attribute { }

public struct Vector3 (float x, float y, float z) {
	public float x = x, y = y, z = z;
	public static Vector3 zero => new Vector3 ();

	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
	public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
	public static Vector3 operator * (float d, Vector3 a) => a * d;
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * t;
	public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static float Distance (Vector3 a, Vector3 b) => (float) Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion (float x, float y, float z, float w) {
	public float x = x, y = y, z = z, w = w;
	public static Quaternion identity => new Quaternion (0, 0, 0, 1);

	// Turns v by the normalised rotation; a rotation of length zero is no turn.
	public static Vector3 operator * (Quaternion q, Vector3 v) {
		float n = (float) Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		if (n == 0) return v;
		var u = new Vector3 (q.x, q.y, q.z) * (1 / n);
		var t = Vector3.Cross (u, v) * 2;
		return v + t * (q.w / n) + Vector3.Cross (u, t);
	}
}

public struct Rect (float x, float y, float width, float height) {
	public float x = x, y = y, width = width, height = height;
}

public enum KeyCode { X, Escape }

public static class Input {
	public static Dictionary<string, float> axes = new ();
	public static HashSet<KeyCode> keys = new ();
	public static float GetAxis (string name) => axes.GetValueOrDefault (name);
	public static bool GetButton (string name) => GetAxis (name) != 0;
	public static bool GetKeyDown (KeyCode key) => keys.Contains (key);
}

public static class Time {
	public static float timeSinceLevelLoad, timeScale = 1;
}

public static class Random {
	static System.Random random = new ();
	public static int Range (int min, int max) => random.Next (min, max);
}

public static class Screen {
	public static int width = 800, height = 600;
}

public static class Application {
	public static void LoadLevel (string name) => Engine.next = name;
	public static void Quit () => Engine.quit = true;
}

// Each control drawn in a frame becomes a line: kind, rect on screen, text.
public static class GUI {
	public static List<string> lines = new ();
	public static string click;
	static float left, top;

	static void Add (string kind, Rect r, string text) => lines.Add ($"{kind} ({r.x + left:0.#}, {r.y + top:0.#}, {r.width:0.#}, {r.height:0.#}) {text}");
	public static void Box (Rect r, string text) => Add ("Box", r, text);
	public static void Label (Rect r, string text) => Add ("Label", r, text);
	public static void DrawTexture (Rect r, Texture2D image) => Add ("DrawTexture", r, image.name);

	public static bool Button (Rect r, string text) {
		Add ("Button", r, text);
		return text == click;
	}

	/// <summary>
	/// Groups don't nest here: a new group replaces the offset and EndGroup resets it to zero,
	/// unlike Unity, which adds the offsets of nested groups.
	/// </summary>
	public static void BeginGroup (Rect r) {
		left = r.x;
		top = r.y;
	}

	public static void EndGroup () {
		left = top = 0;
	}
}

}
