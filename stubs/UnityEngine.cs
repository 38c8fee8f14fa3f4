// A stand-in for the Unity engine: it draws nothing, has no physics and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Removes a GameObject at once and throws for any other object, unlike Unity, which
		/// destroys at frame end and accepts components too.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Engine.scene.Remove((GameObject)obj);
		}

		public static Object Instantiate(Component original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.gameObject.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var component in original.gameObject.components)
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy.components[original.gameObject.components.IndexOf(original)];
		}
	}

	public class GameObject : Object
	{
		public Transform transform = new Transform();
		public List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.Find(o => o.name == name);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(behaviour, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			// Yielding anything but WaitForSeconds throws here, unlike Unity, where yielding null
			// waits a frame.
			if (routine.MoveNext())
				Engine.Later(((WaitForSeconds)routine.Current).seconds, () => StartCoroutine(routine));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Later(time, () =>
			{
				Engine.Call(this, methodName);
				InvokeRepeating(methodName, repeatRate, repeatRate);
			});
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Does nothing, unlike Unity, which applies the force.
		/// </summary>
		public void AddForce(Vector3 force)
		{
		}
	}

	public class AudioSource : Component
	{
		public int plays;

		public void Play()
		{
			plays++;
		}
	}

	public class Camera : Component
	{
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			// A fixed map centred on pixel (400, 300) at 60 pixels per unit, unlike Unity, which
			// uses the camera's projection.
			return new Vector3(c.x + (p.x - 400) / 60, c.y + (p.y - 300) / 60, c.z + p.z);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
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
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public static class Random
	{
		static System.Random random = new();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Mathf
	{
		public static int Abs(int value)
		{
			return Math.Abs(value);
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
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return prefs.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			// Saves to disk at once, unlike Unity, which saves on quit or Save.
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static List<Action> levels = new List<Action>();

		public static void LoadLevel(int index)
		{
			Engine.level = index;
		}
	}

	// Not the engine's API: the player loop, which the host program drives one frame at a time.
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		internal static int? level;
		public static List<(float at, Action run)> pending = new List<(float, Action)>();

		public static void Frame(float seconds)
		{
			if (level != null)
			{
				scene.Clear();
				pending.Clear();
				Application.levels[level.Value]();
				level = null;
			}
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			var due = pending.FindAll(p => p.at <= Time.time);
			pending.RemoveAll(p => p.at <= Time.time);
			var behaviours = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (var behaviour in behaviours)
				Call(behaviour, "Update");
			foreach (var p in due)
				p.run();
		}

		internal static void Later(float seconds, Action run)
		{
			pending.Add((Time.time + seconds, run));
		}

		internal static void Call(object target, string methodName, params object[] args)
		{
			target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : UnityEngine.Component
	{
		public string text;
	}
}
