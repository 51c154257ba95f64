// A plain stand-in for the Unity engine (5.x API), which can't be had here: not the engine, only the
// members that src/ calls, plus GameObject.SendMessage, through which the start and the tests deliver
// the engine's messages. There is no renderer, no rotation and no navigation mesh.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// A copy of the original, named after it and with its tag, at that position; no components.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Collider : Component { }

	public class GameObject : Object
	{
		// The objects of the loaded level.
		internal static List<GameObject> level = new List<GameObject>();
		List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			level.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return level.Find(g => g.tag == tag && g.activeInHierarchy);
		}

		// Calls the method of that name, public or not, on each enabled behaviour, passing value when it takes one.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in components.ToArray())
			{
				var method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (component is Behaviour behaviour && behaviour.enabled && method != null)
				{
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
				}
			}
		}
	}

	// World positions only: forward is always +z and Translate moves along the world axes.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
		public Vector3 forward { get { return Vector3.forward; } }

		public void Translate(Vector3 translation) { position = position + translation; }

		public Transform FindChild(string name)
		{
			var child = GameObject.level.Find(g => g.transform.parent == this && g.name == name);
			return child == null ? null : child.transform;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; private set; } = "";

		// Loading a level drops the objects of the level before.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			GameObject.level.Clear();
		}
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// max is excluded.
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;
	}

	public class GUIStyle { }

	public struct Rect { }

	public struct Matrix4x4
	{
		public float m00, m11, m22;

		// Only the scale, on the diagonal.
		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4 { m00 = scale.x, m11 = scale.y, m22 = scale.z };
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public struct Color
	{
		public float r, g, b;
		public static Color red = new Color { r = 1 };
		public static Color green = new Color { g = 1 };
	}

	public static class Debug
	{
		// Draws nothing: there is no renderer.
		public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 forward = new Vector3(0, 0, 1);

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			var d = a - b;
			return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;

		// A unit mass pushed for one frame.
		public void AddForce(Vector3 force)
		{
			if (!isKinematic)
			{
				velocity = velocity + force * Time.deltaTime;
			}
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest active collider ahead of the ray within 0.5 of its line: each collider is a unit sphere around its position.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (var g in GameObject.level)
			{
				var collider = g.GetComponent<Collider>();
				var toCollider = g.transform.position - ray.origin;
				float ahead = toCollider.x * ray.direction.x + toCollider.y * ray.direction.y + toCollider.z * ray.direction.z;
				if (collider != null && g.activeInHierarchy && ahead > 0 && ahead < nearest && Vector3.Distance(toCollider, ray.direction * ahead) <= 0.5f)
				{
					nearest = ahead;
					hit.collider = collider;
				}
			}
			return hit.collider != null;
		}
	}

	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	public class NavMeshPath
	{
		public NavMeshPathStatus status;
		internal Vector3 end;
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed;
		public float angularSpeed;
		Vector3? destination;

		// There is no navigation mesh: every path is the straight line, complete.
		public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
		{
			path.status = NavMeshPathStatus.PathComplete;
			path.end = targetPosition;
			return true;
		}

		public bool SetPath(NavMeshPath path) { return SetDestination(path.end); }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		// Moves straight toward the destination by speed x Time.deltaTime, stopping on it.
		void Update ()
		{
			if (destination == null)
			{
				return;
			}
			float left = Vector3.Distance(destination.Value, transform.position);
			float step = speed * Time.deltaTime;
			transform.position = step >= left ? destination.Value : transform.position + (destination.Value - transform.position) * (step / left);
		}
	}
}
