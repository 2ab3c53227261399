// Plain stand-in for the Unity engine, with the host's part.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { DontRequireReceiver }

	public enum ForceMode { Acceleration }

	public class Object
	{
		public string name;

		/// <summary>
		/// Only null gives false here, unlike Unity, where a destroyed object also gives false.
		/// </summary>
		public static implicit operator bool(Object o) => o is not null;
		public static T[] FindObjectsOfType<T>() => GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
		public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = new(original.name + "(Clone)");
			copy.transform.position = position;
			// The components are shallow copies, the rotation is ignored and the clone is always
			// active, unlike Unity, which applies the rotation and keeps the original's active
			// state.
			foreach (Component c in (original as GameObject).components)
				copy.Add((Component)c.MemberwiseClone());
			return copy as T;
		}
	}

	public class GameObject : Object
	{
		internal const BindingFlags AnyMethod = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		internal static List<GameObject> scene = new();
		internal List<Component> components = new();
		public Transform transform = new();
		public bool activeSelf = true;

		public GameObject(string name, params System.Type[] components)
		{
			this.name = name;
			scene.Add(this);
			foreach (System.Type t in components)
				Add((Component)System.Activator.CreateInstance(t));
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() => Add(new T());
		public void SetActive(bool value) => activeSelf = value;

		internal T Add<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			foreach (Component c in components)
				c.GetType().GetMethod(methodName, AnyMethod)?.Invoke(c, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(string methodName, object value)
		{
			IEnumerator steps = (IEnumerator)GetType().GetMethod(methodName, GameObject.AnyMethod).Invoke(this, new[] { value });
			steps.MoveNext();
			Engine.routines.Add((methodName, steps));
		}

		/// <summary>
		/// Stops routines of that name started by any behaviour, unlike Unity, which stops only
		/// this behaviour's own.
		/// </summary>
		public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.name == methodName);
	}

	// The host's part.
	public static class Engine
	{
		internal static List<(string name, IEnumerator steps)> routines = new();

		public static void Send(string message)
		{
			foreach (GameObject g in GameObject.scene.Where(g => g.activeSelf).ToArray())
				g.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Send("Update");
			foreach (var r in routines.ToArray())
				if (!(r.steps.Current is WaitForSeconds w && (w.left -= Time.deltaTime) > 0f) && !r.steps.MoveNext())
					routines.Remove(r);
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public struct Vector3
	{
		public float z;
		public static Vector3 forward => new() { z = 1f };

		public static Vector3 operator *(Vector3 a, float d) => new() { z = a.z * d };
	}

	public struct Quaternion { }

	public class Light : Behaviour
	{
		public Flare flare;
	}

	public class Flare : Object { }

	public class Camera : Behaviour { }

	public class FlareLayer : Behaviour { }

	public class Rigidbody : Component
	{
		internal Vector3 relativeForce;

		public void AddRelativeForce(Vector3 force, ForceMode mode) => relativeForce = force;
	}

	public class WaitForSeconds(float seconds)
	{
		internal float left = seconds;
	}

	public static class Time
	{
		public static float timeScale = 1f, deltaTime;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			// Writes the file on every SetInt, unlike Unity, which saves on quit or on
			// PlayerPrefs.Save.
			File.WriteAllLines(file, values.Select(p => p.Key + " " + p.Value));
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}
