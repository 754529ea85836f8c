// Stands in for the Unity engine, which can't be had here: only the members that src/, the
// example and the tests call. The example plays the host and sets Time, Screen and rect.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		private bool m_destroyed;

		/// <summary>
		/// Only this conversion checks for destruction; == is not overloaded, so a destroyed object
		/// is not equal to null in this stub, unlike Unity.
		/// </summary>
		public static implicit operator bool(Object _object) {
			return _object != null && !_object.m_destroyed;
		}

		/// <summary>
		/// The clone gets new components of the same types with default fields and no children in
		/// this stub, whereas Unity copies field values and the child hierarchy.
		/// </summary>
		public static GameObject Instantiate(GameObject _original) {
			GameObject clone = new GameObject(_original.name + "(Clone)");
			foreach (Component component in _original.m_components) {
				clone.AddComponent(component.GetType());
			}
			return clone;
		}

		public static void Destroy(Object _object) {
			_object.m_destroyed = true;
		}

		// No scenes are loaded here.
		public static void DontDestroyOnLoad(Object _object) {
		}
	}

	public class GameObject : Object {
		internal List<Component> m_components = new List<Component>();

		public Transform transform { get; private set; }

		public GameObject(string _name = "New Game Object") {
			name = _name;
			AddComponent(typeof(Transform));
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		// A Transform replaces the object's transform, and a UI Image brings a RectTransform.
		public Component AddComponent(System.Type _type) {
			Component component = (Component)System.Activator.CreateInstance(_type, true);
			component.gameObject = this;
			if (component is Transform) {
				m_components.Remove(transform);
				transform = (Transform)component;
			}
			m_components.Add(component);
			if (component is UI.Image && !(transform is RectTransform)) {
				AddComponent(typeof(RectTransform));
			}
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return (T)m_components.Find(_component => _component is T);
		}

		// Calls the method, public or private, on each component that has it.
		public void SendMessage(string _methodName, object _value = null) {
			foreach (Component component in m_components) {
				MethodInfo method = component.GetType().GetMethod(_methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { _value });
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		// Runs the coroutine to its end at once.
		public void StartCoroutine(IEnumerator _routine) {
			while (_routine.MoveNext()) {
			}
		}
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field here that ignores the parent, unlike Unity, where position is world space
		/// and is derived from the hierarchy.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		private List<Transform> m_children = new List<Transform>();

		public Transform parent { get; private set; }

		public void SetParent(Transform _parent) {
			if (parent != null) {
				parent.m_children.Remove(this);
			}
			parent = _parent;
			if (parent != null) {
				parent.m_children.Add(this);
			}
		}

		/// <summary>
		/// Only a direct child's exact name matches in this stub, unlike Unity, which also follows
		/// paths split by "/".
		/// </summary>
		public Transform Find(string _name) {
			return m_children.Find(_child => _child.gameObject.name == _name);
		}
	}

	// The host sets rect, as Unity's layout would.
	public class RectTransform : Transform {
		public Rect rect;
		public Vector2 offsetMin;
		public Vector2 offsetMax;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public bool enabled = true;
	}

	public class Sprite : Object {
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float _x, float _y) {
			x = _x;
			y = _y;
		}

		public override string ToString() {
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float _x, float _y, float _z) {
			x = _x;
			y = _y;
			z = _z;
		}

		public static Vector3 one {
			get { return new Vector3(1, 1, 1); }
		}

		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Rect {
		public float width;
		public float height;
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public static Color black {
			get { return new Color { a = 1 }; }
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Screen {
		public static int width;
		public static int height;
	}

	public static class Random {
		public static float Range(float _min, float _max) {
			return _min + (_max - _min) * (float)System.Random.Shared.NextDouble();
		}
	}

	public static class Debug {
		public static void Log(object _message) {
			System.Console.WriteLine(_message);
		}

		public static void LogWarning(object _message) {
			System.Console.WriteLine("Warning: " + _message);
		}

		public static void LogError(object _message) {
			System.Console.WriteLine("Error: " + _message);
		}
	}

	public static class Application {
		private static string m_persistentDataPath = Path.Combine(System.AppContext.BaseDirectory, "persistentData");

		/// <summary>
		/// Unity offers no setter; this one also creates the folder on each read.
		/// </summary>
		public static string persistentDataPath {
			get { return Directory.CreateDirectory(m_persistentDataPath).FullName; }
			set { m_persistentDataPath = value; }
		}
	}

	// Reads src/Resources/, copied beside the build: path.png is a Sprite, path.prefab a
	// GameObject (its components' classes, one a line). A missing resource gives null.
	public static class Resources {
		public static T Load<T>(string _path) where T : Object {
			string path = Path.Combine(System.AppContext.BaseDirectory, "Resources", _path);
			string name = Path.GetFileName(_path);
			if (typeof(T) == typeof(Sprite) && File.Exists(path + ".png")) {
				return (T)(Object)new Sprite { name = name };
			}
			if (typeof(T) == typeof(GameObject) && File.Exists(path + ".prefab")) {
				GameObject prefab = new GameObject(name);
				foreach (string className in File.ReadAllLines(path + ".prefab")) {
					foreach (Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies()) {
						System.Type type = assembly.GetType(className);
						if (type != null) {
							prefab.AddComponent(type);
						}
					}
				}
				return (T)(Object)prefab;
			}
			return null;
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Color color;
	}
}

namespace UnityEngine.Networking {
	// Unity keeps WWW in UnityEngine; here it makes the namespace that Advertising names. The
	// folder that PROMO_SERVER_DIR names stands for the server: the URL's last segment is read.
	public class WWW {
		public byte[] bytes = new byte[0];
		public string error;

		/// <summary>
		/// The file is read at once in the constructor, while Unity's WWW loads asynchronously.
		/// </summary>
		public WWW(string _url) {
			string folder = System.Environment.GetEnvironmentVariable("PROMO_SERVER_DIR");
			if (folder == null) {
				error = "PROMO_SERVER_DIR is not set: the promo server can't be reached";
				return;
			}
			string path = Path.Combine(folder, Path.GetFileName(new System.Uri(_url).AbsolutePath));
			if (File.Exists(path)) {
				bytes = File.ReadAllBytes(path);
			} else {
				error = "404 Not Found: " + path;
			}
		}
	}
}
