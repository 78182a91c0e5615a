// A plain stand-in for the Unity engine, which is not on these machines: only the members the scripts
// call, each doing the plain thing, and Engine, the host's part (the live scene and one frame).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum TouchPhase { Began }

	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();

		// One frame: Start once, then Update, on each enabled MonoBehaviour of an active object.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (GameObject gameObject in objects.ToArray())
			{
				foreach (Component component in gameObject.components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && behaviour.enabled && gameObject.activeInHierarchy && objects.Contains(gameObject))
					{
						if (!behaviour.started)
						{
							behaviour.started = true;
							Call(behaviour, "Start", null);
						}
						Call(behaviour, "Update", null);
					}
				}
			}
		}

		internal static bool Call(Component target, string method, object value)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null)
			{
				return false;
			}
			info.Invoke(target, info.GetParameters().Length == 0 ? null : new object[] { value });
			return true;
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Acts at once and takes only a GameObject, so a Component fails the cast, unlike Unity,
		/// which destroys objects and components after the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			while (gameObject.transform.childCount > 0)
			{
				Destroy(gameObject.transform.GetChild(0).gameObject);
			}
			gameObject.SetActive(false);
			gameObject.transform.parent = null;
			Engine.objects.Remove(gameObject);
		}

		// Takes the name alone: the one prefab the scripts clone holds no components.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		internal bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Calls OnEnable or OnDisable on this object's own components alone, enabled or not,
		/// unlike Unity, which skips disabled behaviours and also reaches the active children
		/// below.
		/// </summary>
		public void SetActive(bool value)
		{
			if (value == active)
			{
				return;
			}
			active = value;
			foreach (Component component in components.ToArray())
			{
				Engine.Call(component, value ? "OnEnable" : "OnDisable", null);
			}
		}

		/// <summary>
		/// No Awake is called, unlike Unity, which runs Awake on a new MonoBehaviour of an active
		/// object before OnEnable.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (active)
			{
				Engine.Call(component, "OnEnable", null);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				received |= Engine.Call(component, methodName, value);
			}
			// A missing receiver throws here, unlike Unity, which only logs an error.
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				throw new InvalidOperationException(methodName + " has no receiver");
			}
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject gameObject in Engine.objects)
			{
				if (gameObject.tag == tag && gameObject.activeInHierarchy)
				{
					return gameObject;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name
		{
			get { return gameObject.name; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	// A child's position follows its parent's; turns and scales are each object's own, about z only.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = worldPosition;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation;

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string name)
		{
			foreach (Transform child in children)
			{
				if (child.name == name)
				{
					return child;
				}
			}
			return null;
		}

		public void Rotate(Vector3 eulerAngles)
		{
			rotation.angle += eulerAngles.z;
		}

		public void Rotate(Vector3 axis, float angle)
		{
			rotation.angle += axis.z * angle;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator /(Vector2 a, float d)
		{
			return new Vector2(a.x / d, a.y / d);
		}

		public static float Angle(Vector2 from, Vector2 to)
		{
			// A zero-length vector gives NaN here, unlike Unity, which returns 0.
			double cos = (from.x * to.x + from.y * to.y) / Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
			return (float)(Math.Acos(Math.Max(-1, Math.Min(1, cos))) * 180 / Math.PI);
		}
	}

#pragma warning disable 660, 661
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward
		{
			get { return new Vector3(0, 0, 1); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static bool operator ==(Vector3 a, Vector3 b)
		{
			// Compares each component exactly, unlike Unity, whose == treats vectors within a tiny
			// distance as equal.
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}
	}

	// Holds the angle about z alone, the only rotation this 2D game makes.
	public struct Quaternion
	{
		internal float angle;

		public Quaternion(float x, float y, float z, float w)
		{
			angle = (float)(Math.Atan2(z, w) * 360 / Math.PI);
		}

		public Vector3 eulerAngles
		{
			get { return new Vector3(0, 0, (angle % 360 + 360) % 360); }
		}
	}

	// Only orthographic, looking along +z; screen (0,0) is the bottom-left corner of the view.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject found = GameObject.FindGameObjectWithTag("MainCamera");
				return found == null ? null : found.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float height = orthographicSize * 2;
			float width = height * Screen.width / Screen.height;
			Ray ray;
			ray.origin = transform.position + new Vector3((position.x / Screen.width - 0.5f) * width, (position.y / Screen.height - 0.5f) * height, 0);
			return ray;
		}
	}

	public static class Mathf
	{
		public static int Min(int a, int b)
		{
			return Math.Min(a, b);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 800 by 480, unlike Unity, where they report the actual screen or
		/// window size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	// Its direction is always +z, the way the camera casts it.
	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	public class BoxCollider : Component
	{
		public Vector3 size;
	}

	public static class Physics
	{
		// The nearest box, around its object's position, of an active object that the ray enters.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject gameObject in Engine.objects)
			{
				BoxCollider box = gameObject.GetComponent<BoxCollider>();
				if (box == null || !gameObject.activeInHierarchy)
				{
					continue;
				}
				Vector3 center = gameObject.transform.position;
				float front = center.z - box.size.z / 2;
				if (Math.Abs(ray.origin.x - center.x) <= box.size.x / 2 && Math.Abs(ray.origin.y - center.y) <= box.size.y / 2 && front >= ray.origin.z && front < nearest)
				{
					nearest = front;
					hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, front);
					hitInfo.transform = gameObject.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	// Each state is taken to last one second, from when the controller was set.
	public class Animator : Behaviour
	{
		private RuntimeAnimatorController controller;
		private float setTime;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set
			{
				controller = value;
				setTime = Time.time;
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info;
			info.normalizedTime = Time.time - setTime;
			return info;
		}
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public bool enabled = true;
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public static class Resources
	{
		// No art ships: each asset loaded is a blank one named by its path.
		public static T Load<T>(string path) where T : Object, new()
		{
			// A path with no asset still yields an asset here, unlike Unity, which returns null.
			T asset = new T();
			asset.name = path;
			return asset;
		}
	}

	public static class AudioSource
	{
		// Prints the clip's name, the sound a player would hear.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// The values live in memory for this process only, unlike Unity, which keeps them between
		/// runs.
		/// </summary>
		private static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active;

		public static SocialPlatforms.ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportScore(long score, string board, Action<bool> callback);

		void ShowLeaderboardUI();
	}
}
