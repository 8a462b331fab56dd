// Stand-in for the Unity engine: not the engine, but a plain headless replacement with only the
// members these scripts call, behaving as the engine does where they rely on it. Engine, at the
// bottom, is the host's side: it runs the frames, the clock, the clicks and the collisions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		//A destroyed or missing object tests false . . .
		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		//Takes effect at the end of the frame
		public static void Destroy(Object obj)
		{
			Engine.doomed.Add(obj);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Engine.clock + time));
		}

		internal void Call(string method, params object[] args)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		//Awake runs as soon as the behaviour is added
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		//Find and FindWithTag return active objects only
		public static GameObject Find(string name)
		{
			return Engine.scene.Find(g => g.activeSelf && g.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.scene.Find(g => g.activeSelf && g.tag == tag);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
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
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		//Rotates about z first, then x, then y, as the engine does
		public static Quaternion Euler(float x, float y, float z)
		{
			double cx = Math.Cos(x * Math.PI / 360), sx = Math.Sin(x * Math.PI / 360);
			double cy = Math.Cos(y * Math.PI / 360), sy = Math.Sin(y * Math.PI / 360);
			double cz = Math.Cos(z * Math.PI / 360), sz = Math.Sin(z * Math.PI / 360);
			return new Quaternion
			{
				x = (float)(cy * sx * cz + sy * cx * sz),
				y = (float)(sy * cx * cz - cy * sx * sz),
				z = (float)(cy * cx * sz - sy * sx * cz),
				w = (float)(cy * cx * cz + sy * sx * sz)
			};
		}

		//Angles in degrees from 0 to 360
		public Vector3 eulerAngles
		{
			get
			{
				return new Vector3(Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
					Degrees(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
					Degrees(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees(double radians)
		{
			return (float)((radians * 180 / Math.PI + 360) % 360);
		}
	}

	public static class Mathf
	{
		//The signed angle in degrees from current to target, from -180 to 180
		public static float DeltaAngle(float current, float target)
		{
			return ((target - current) % 360 + 540) % 360 - 180;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;

		//In pixels from the bottom left, whether the object is active or not
		public Rect GetScreenRect()
		{
			Vector3 position = transform.position;
			return new Rect(position.x * Screen.width + pixelInset.x, position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class ParticleSystem : Component
	{
		public void Play()
		{
			Debug.Log(gameObject.name + " plays");
		}
	}

	public class AudioClip : Object
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool clicked;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && clicked;
		}
	}

	public static class Time
	{
		public static float timeScale = 1.0f;
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
	}

	//Values last for the run; an unset string reads "" and an unset int 0
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static string GetString(string key)
		{
			return values.TryGetValue(key, out object value) && value is string text ? text : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out object value) && value is int number ? number : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		//The scene is cleared at the end of the frame and the host builds the new one
		public static void LoadLevel(string name)
		{
			Engine.level = name;
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(Engine.levels[index]);
		}
	}

	public static class Resources
	{
		//The sounds in the Resources folder that ships with the game; null for any other name
		public static Object Load(string path)
		{
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav")) ? new AudioClip { name = path } : null;
		}
	}

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Debug.Log("sound " + clip.name);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// The host's side of the stand-in: the scene, the scaled clock and the frames, in the
	/// engine's order (Start, collisions, Update, due Invokes, then destroys and the level load).
	/// </summary>
	public static class Engine
	{
		public const float frameTime = 1.0f / 60.0f;
		public static List<GameObject> scene = new List<GameObject>();
		public static string[] levels;
		public static Action<string> build;
		internal static float clock;
		internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<Object> doomed = new List<Object>();
		internal static string level;

		//A fresh run: no prefs, time running, and the first level loaded
		public static void Run(string[] levels, Action<string> build)
		{
			PlayerPrefs.values.Clear();
			Time.timeScale = 1.0f;
			invokes.Clear();
			Engine.levels = levels;
			Engine.build = build;
			Application.LoadLevel(0);
			Flush();
		}

		public static void Frame(Action collisions = null)
		{
			clock += Time.deltaTime;
			List<MonoBehaviour> live = scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach(MonoBehaviour behaviour in live.Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			collisions?.Invoke();
			foreach(MonoBehaviour behaviour in live.Where(b => b.gameObject.activeSelf))
				behaviour.Call("Update");
			var due = invokes.FindAll(call => call.due < clock);
			invokes.RemoveAll(call => call.due < clock);
			foreach(var call in due.Where(call => call.target))
				call.target.Call(call.method);
			Flush();
		}

		//A click off the screen is not delivered
		public static void Click(float x, float y)
		{
			if(x < 0 || y < 0 || x >= Screen.width || y >= Screen.height)
				return;
			Input.mousePosition = new Vector3(x, y, 0);
			Input.clicked = true;
			Frame();
			Input.clicked = false;
		}

		public static void Collide(GameObject hit, GameObject by)
		{
			Frame(() =>
			{
				foreach(MonoBehaviour behaviour in hit.components.OfType<MonoBehaviour>().ToList())
					behaviour.Call("OnCollisionEnter", new Collision { gameObject = by });
			});
		}

		public static void Flush()
		{
			if(level != null)
				doomed.AddRange(scene);
			foreach(Object obj in doomed)
			{
				obj.destroyed = true;
				if(obj is GameObject gameObject)
				{
					scene.Remove(gameObject);
					gameObject.components.ForEach(component => component.destroyed = true);
				}
			}
			doomed.Clear();
			if(level == null)
				return;
			string name = level;
			level = null;
			Application.loadedLevel = Array.IndexOf(levels, name);
			build(name);
		}
	}
}
