// Stand-in for Unity's engine: the objects of a scene and their components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object {
	public string name;

	// Clones a GameObject with copies of its components into the scene
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject source = (GameObject)original;
		// The clone is always active and runs Awake as components are added, unlike Unity, where a
		// clone of an inactive object stays inactive.
		GameObject go = new GameObject(source.name + "(Clone)");
		go.tag = source.tag;
		go.layer = source.layer;
		go.transform.position = position;
		go.transform.rotation = rotation;
		go.transform.localScale = source.transform.localScale;
		foreach (Component c in source.components) {
			go.add(c.copy());
		}
		return go;
	}

	// Takes a GameObject out of the scene after t seconds
	public static void Destroy(Object obj, float t) {
		// Only a GameObject can be destroyed here, and a component gives an InvalidCastException,
		// unlike Unity, which removes just that component.
		Engine.destroys.Add(((GameObject)obj, Time.time + t));
	}
}

public class GameObject : Object {
	internal static List<GameObject> scene = new List<GameObject>();
	internal List<Component> components = new List<Component>();
	bool active = true;
	public string tag = "Untagged";
	public int layer;
	public Transform transform = new Transform();

	public GameObject(string name) {
		this.name = name;
		scene.Add(this);
	}

	public Renderer renderer { get { return GetComponent<Renderer>(); } }

	public void SetActive(bool value) {
		active = value;
	}

	public T GetComponent<T>() where T : class {
		return components.OfType<T>().FirstOrDefault();
	}

	public T AddComponent<T>() where T : Component, new() {
		T c = new T();
		add(c);
		return c;
	}

	internal void add(Component c) {
		c.gameObject = this;
		components.Add(c);
		if (active) Engine.call(c, "Awake");
	}

	internal static List<GameObject> activeObjects() {
		return scene.Where(g => g.active).ToList();
	}

	public static GameObject Find(string name) {
		return activeObjects().FirstOrDefault(g => g.name == name);
	}

	public static GameObject[] FindGameObjectsWithTag(string tag) {
		return activeObjects().Where(g => g.tag == tag).ToArray();
	}
}

public class Transform {
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);
}

public class Component : Object {
	public GameObject gameObject;

	public Transform transform { get { return gameObject.transform; } }

	public Renderer renderer { get { return gameObject.renderer; } }

	public T GetComponent<T>() where T : class {
		return gameObject.GetComponent<T>();
	}

	internal virtual Component copy() {
		return (Component)MemberwiseClone();
	}
}

public class MonoBehaviour : Component {
	// Calls the method of that name after time seconds of game time
	public void Invoke(string methodName, float time) {
		Engine.invokes.Add((this, methodName, Time.time + time));
	}
}

public class Material {
	public Color color = Color.white;
}

public class Renderer : Component {
	public Material material = new Material();

	internal override Component copy() {
		Renderer r = (Renderer)base.copy();
		r.material = new Material();
		r.material.color = material.color;
		return r;
	}
}

public class Mesh {
	public Bounds bounds;
}

public class MeshFilter : Component {
	public Mesh mesh;
}

public class Collider : Component {
}

public class BoxCollider : Collider {
	public Vector3 size = new Vector3(1, 1, 1);

	// The distance along the ray to where it enters the box, or infinity when it misses
	internal float cross(Ray ray) {
		float near = 0, far = float.PositiveInfinity;
		for (int i = 0; i < 3; i++) {
			float o = ray.origin[i], d = ray.direction[i], c = transform.position[i], h = size[i] * transform.localScale[i] / 2;
			if (d == 0) {
				if (System.Math.Abs(o - c) > h) return float.PositiveInfinity;
				continue;
			}
			float t1 = (c - h - o) / d, t2 = (c + h - o) / d;
			near = System.Math.Max(near, System.Math.Min(t1, t2));
			far = System.Math.Min(far, System.Math.Max(t1, t2));
		}
		return (near <= far) ? near : float.PositiveInfinity;
	}
}

// A top-down orthographic camera: screen x runs along world x, screen y along world z,
// and orthographicSize is half the screen's height in world units
public class Camera : Component {
	public float orthographicSize = 5;

	public static Camera main {
		get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
	}

	float pixelsPerUnit { get { return Screen.height / 2f / orthographicSize; } }

	public Vector3 WorldToScreenPoint(Vector3 p) {
		Vector3 c = transform.position;
		return new Vector3((p.x - c.x) * pixelsPerUnit + Screen.width / 2f, (p.z - c.z) * pixelsPerUnit + Screen.height / 2f, c.y - p.y);
	}

	public Vector3 ScreenToWorldPoint(Vector3 s) {
		Vector3 c = transform.position;
		return new Vector3(c.x + (s.x - Screen.width / 2f) / pixelsPerUnit, c.y - s.z, c.z + (s.y - Screen.height / 2f) / pixelsPerUnit);
	}

	public Ray ScreenPointToRay(Vector3 s) {
		// The ray always points straight down, whatever the camera's rotation, unlike Unity, which
		// follows the camera's facing.
		return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), new Vector3(0, -1, 0));
	}
}
