// A plain stand-in for the Unity engine (not Unity's code): only what src/, the example host and the tests use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the small part of Unity that the lobby code uses: a scene list filled by
	/// Instantiate, components found by type, PlayerPrefs kept in a text file, and an
	/// immediate-mode GUI that prints controls on Repaint and clicks them on MouseDown.
	/// </summary>
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) => (this.x, this.y) = (x, y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
	}

	public struct Quaternion
	{
	}

	public struct Color
	{
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// This is only a null check, and Destroy in this stub leaves the reference set, so a
		/// destroyed object still converts to true; in Unity a destroyed object converts to false.
		/// </summary>
		public static implicit operator bool(Object exists) => exists != null;

		// Puts the GameObject into the running scene and wakes its scripts; the original itself stands in for the copy.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			if (original is GameObject gameObject)
			{
				GameObject.scene.Add(gameObject);
				foreach (Component component in gameObject.components.ToArray())
					component.GetType().GetMethod("Awake")?.Invoke(component, null);
			}
			return original;
		}

		public static void Destroy(Object obj) => GameObject.scene.Remove(obj as GameObject);

		// The stand-in unloads no scene, so there is nothing to keep.
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag;
		public Transform transform = new Transform();

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake runs here, unlike Unity, which wakes a MonoBehaviour as it is added.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Only objects that Instantiate put in the scene list are searched, and an undefined tag
		/// gives null; in Unity every new GameObject joins the scene, and an undefined tag throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => scene.Find(gameObject => gameObject.tag == tag);
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class SpriteRenderer : Component
	{
	}

	public class Camera : Component
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Shader : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public static class Mathf
	{
		public static float MoveTowards(float current, float target, float maxDelta) => Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Kept in a file of the working directory, read back on the next start.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static readonly Dictionary<string, string> keys = File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();

		public static bool HasKey(string key) => keys.ContainsKey(key);

		public static float GetFloat(string key) => keys.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0;

		public static int GetInt(string key) => keys.TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : 0;

		public static void SetFloat(string key, float value) => keys[key] = value.ToString(CultureInfo.InvariantCulture);

		public static void SetInt(string key, int value) => keys[key] = value.ToString(CultureInfo.InvariantCulture);

		public static void Save() => File.WriteAllLines(file, keys.Select(pair => pair.Key + "=" + pair.Value));

		public static void DeleteAll() => keys.Clear();
	}

	public enum EventType
	{
		MouseDown, Repaint
	}

	public class Event
	{
		public static Event current = new Event();
		public EventType type;
		public Vector2 mousePosition;
	}

	// Immediate-mode GUI: a Repaint prints each control that shows, a MouseDown inside a button clicks it.
	public static class GUI
	{
		public static GUISkin skin;
		static readonly Stack<Rect> groups = new Stack<Rect>();

		// Inside a group, rects and the mouse position are relative to it.
		public static void BeginGroup(Rect position, string text, string style)
		{
			groups.Push(position);
			Event.current.mousePosition = new Vector2(Event.current.mousePosition.x - position.x, Event.current.mousePosition.y - position.y);
		}

		public static void EndGroup()
		{
			Rect position = groups.Pop();
			Event.current.mousePosition = new Vector2(Event.current.mousePosition.x + position.x, Event.current.mousePosition.y + position.y);
		}

		public static bool Button(Rect position, string text) => Control("Button", position, text);

		public static bool Button(Rect position, Texture image) => Control("Button", position, image.name);

		public static void Label(Rect position, string text) => Control("Label", position, text);

		public static void Label(Rect position, Texture image) => Control("Label", position, image.name);

		static bool Control(string kind, Rect position, string content)
		{
			Rect group = groups.Count > 0 ? new Rect(0, 0, groups.Peek().width, groups.Peek().height) : position;
			if (position.x >= group.x + group.width || position.x + position.width <= group.x || position.y >= group.y + group.height || position.y + position.height <= group.y)
				return false;
			if (Event.current.type == EventType.Repaint)
				Console.WriteLine(kind + " " + content + " at (" + (position.x + groups.Sum(g => g.x)) + ", " + (position.y + groups.Sum(g => g.y)) + ", " + position.width + ", " + position.height + ")");
			return Event.current.type == EventType.MouseDown && position.Contains(Event.current.mousePosition) && group.Contains(Event.current.mousePosition);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single
	}

	public static class SceneManager
	{
		// The stand-in loads nothing; it says which scene the engine would load.
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Console.WriteLine("LoadScene " + sceneName);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
