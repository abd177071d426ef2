// Stands in for the Unity engine, which no registry serves: only the members that the game's scripts and
// its host call, and the engine's part of running them (PlayerLoop). No physics, no renderer: rotations
// are kept as Euler angles and Translate moves along world axes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Copies a prefab, with its components and their field values, into the running scene
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in original.components)
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}

		/// <summary>
		/// Takes a GameObject out of the running scene
		/// </summary>
		public static void Destroy(Object obj)
		{
			PlayerLoop.scene.Remove(obj as GameObject);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>
		/// Creates a GameObject in the running scene, as Unity does
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			PlayerLoop.scene.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return PlayerLoop.scene.FirstOrDefault(obj => obj.activeSelf && obj.tag == tag);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation.eulerAngles = rotation.eulerAngles + new Vector3(xAngle, yAngle, zAngle);
		}

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers.x, eulers.y, eulers.z);
		}

		public void Translate(float x, float y, float z)
		{
			position = position + new Vector3(x, y, z);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up
		{
			get { return new Vector3(0, 1, 0); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	/// <summary>
	/// A rotation, kept as its Euler angles
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white
		{
			get { return new Color(1, 1, 1, 1); }
		}

		public static Color yellow
		{
			get { return new Color(1, 0.92f, 0.016f, 1); }
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// The sample rate, in Hz
		/// </summary>
		public int frequency;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	/// <summary>
	/// Answers from the buttons and axes that the host says are held in this frame
	/// </summary>
	public static class Input
	{
		private static Dictionary<string, float> held = new Dictionary<string, float>();
		private static Dictionary<string, float> heldBefore = held;

		internal static void NextFrame(Dictionary<string, float> nowHeld)
		{
			heldBefore = held;
			held = nowHeld;
		}

		public static bool GetButton(string buttonName)
		{
			return held.ContainsKey(buttonName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return held.ContainsKey(buttonName) && !heldBefore.ContainsKey(buttonName);
		}

		public static float GetAxis(string axisName)
		{
			return held.TryGetValue(axisName, out float value) ? value : 0;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// A whole number from min up to, but not including, max
		/// </summary>
		public static int Range(int minInclusive, int maxExclusive)
		{
			return random.Next(minInclusive, maxExclusive);
		}

		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Raised when the player quits: the host's loop ends on it
		/// </summary>
		public static event Action quitting;

		public static void Quit()
		{
			quitting?.Invoke();
		}
	}

	/// <summary>
	/// The engine's part of running the scripts (not one of Unity's classes): the running scene and the frame step that the host calls
	/// </summary>
	public static class PlayerLoop
	{
		public static readonly List<GameObject> scene = new List<GameObject>();

		/// <summary>
		/// Builds the named scene into the running scene: set by the host, called by SceneManager.LoadScene
		/// </summary>
		public static Action<string> buildScene;

		/// <summary>
		/// Plays one frame with the buttons and axes held in it (by name, with their value): calls Start once, then Update,
		/// on every MonoBehaviour of every active GameObject; objects instantiated in this frame play from the next one
		/// </summary>
		public static void Step(float deltaTime, Dictionary<string, float> held)
		{
			Time.deltaTime = deltaTime;
			Input.NextFrame(held);
			foreach (GameObject obj in scene.ToArray())
			{
				foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!obj.activeSelf)
					{
						break;
					}
					if (!behaviour.started)
					{
						behaviour.started = true;
						Call(behaviour, "Start");
					}
					Call(behaviour, "Update");
				}
			}
		}

		/// <summary>
		/// Calls a script's message by its name, as Unity does, whether it is private or not
		/// </summary>
		private static void Call(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
