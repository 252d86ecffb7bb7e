// Stand-in for Unity's engine: the frame loop that the host runs, time, screen, input and physics.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

// The host's side: one call a frame, and what is still pending
public static class Engine {
	internal static List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
	internal static List<(GameObject obj, float time)> destroys = new List<(GameObject, float)>();
	static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	public static bool pending { get { return invokes.Count > 0 || destroys.Count > 0; } }

	// Empties the scene, before a new one is built
	public static void Reset() {
		GameObject.scene.Clear();
		invokes.Clear();
		destroys.Clear();
		started.Clear();
		Time.time = 0;
		Application.loadedLevelName = null;
	}

	public static void Frame(float deltaTime) {
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		List<MonoBehaviour> behaviours = GameObject.activeObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		foreach (MonoBehaviour b in behaviours) {
			if (started.Add(b)) call(b, "Start");
		}
		foreach (MonoBehaviour b in behaviours) {
			call(b, "Update");
		}
		foreach (var i in invokes.Where(i => i.time <= Time.time).ToList()) {
			invokes.Remove(i);
			call(i.behaviour, i.method);
		}
		GUI.drawn.Clear();
		foreach (MonoBehaviour b in behaviours) {
			GUI.depth = 0;
			call(b, "OnGUI");
		}
		foreach (var d in destroys.Where(d => d.time <= Time.time).ToList()) {
			destroys.Remove(d);
			GameObject.scene.Remove(d.obj);
		}
		Input.mouseDown = false;
		Input.key = null;
	}

	// Calls a method by name, private ones too, as Unity does
	internal static void call(Component c, string method) {
		c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
	}
}

public static class Time {
	public static float deltaTime;
	public static float time;
}

public static class Screen {
	public static int width;
	public static int height;
}

public enum KeyCode {
	Escape
}

// A press by the host counts in the frame after it
public static class Input {
	public static Vector3 mousePosition;
	internal static bool mouseDown;
	internal static KeyCode? key;

	public static bool GetMouseButtonDown(int button) {
		return button == 0 && mouseDown;
	}

	public static bool GetKeyDown(KeyCode k) {
		return key == k;
	}

	public static void Click(Vector3 position) {
		mousePosition = position;
		mouseDown = true;
	}

	public static void Press(KeyCode k) {
		key = k;
	}
}

public static class Application {
	// The level asked for, for the host to load
	public static string loadedLevelName;

	public static void LoadLevel(string name) {
		loadedLevelName = name;
	}
}

public struct RaycastHit {
	public Collider collider;
}

public static class Physics {
	// The nearest BoxCollider on a layer in layerMask that the ray enters within distance
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
		hitInfo = new RaycastHit();
		foreach (GameObject go in GameObject.activeObjects()) {
			BoxCollider box = go.GetComponent<BoxCollider>();
			if (box == null || (layerMask & (1 << go.layer)) == 0) continue;
			float t = box.cross(ray);
			if (t <= distance) {
				distance = t;
				hitInfo.collider = box;
			}
		}
		return hitInfo.collider != null;
	}
}
