// A stand-in for the Unity engine, not the engine: it draws nothing. It holds only the members
// that src/ calls and the little that example/ needs to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Copies a GameObject with its components into the scene.</summary>
		public static Object Instantiate(Object _original)
		{
			var original = (GameObject)_original;
			var copy = new GameObject(original.name + "(Clone)");
			copy.SetActive(original.activeSelf);
			copy.components.Clear();
			foreach (var component in original.components)
			{
				var c = (Component)component.MemberwiseClone();
				c.gameObject = copy;
				copy.components.Add(c);
			}
			return copy;
		}

		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
		{
			var copy = (GameObject)Instantiate(_original);
			copy.transform.position = _position;
			return copy;
		}

		public static void Destroy(Object _obj)
		{
			Engine.Objects.Remove(_obj as GameObject);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)components[0];

		public GameObject(string _name)
		{
			name = _name;
			AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public void SetActive(bool _value) => activeSelf = _value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Runs the routine up to its first yield at once, then a step each frame.</summary>
		public void StartCoroutine(IEnumerator _routine)
		{
			if (_routine.MoveNext())
			{
				Engine.Routines.Add((this, _routine));
			}
		}

		public void StopAllCoroutines() => Engine.Routines.RemoveAll(r => r.owner == this);
	}

	/// <summary>The engine's scene and frame loop.</summary>
	public static class Engine
	{
		/// <summary>The objects of the loaded scene.</summary>
		public static readonly List<GameObject> Objects = new List<GameObject>();
		/// <summary>The scenes that LoadScene can build, as the build settings list them.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> Routines = new List<(MonoBehaviour, IEnumerator)>();

		/// <summary>Runs one frame: Awake and Start for new behaviours, Update for all, then one step of each coroutine.</summary>
		public static void Frame()
		{
			var behaviours = Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			var fresh = behaviours.Where(b => !b.started).ToList();
			fresh.ForEach(b => b.started = true);
			fresh.ForEach(b => Call(b, "Awake"));
			fresh.ForEach(b => Call(b, "Start"));
			behaviours.ForEach(b => Call(b, "Update"));
			foreach (var r in Routines.ToList())
			{
				if (Routines.Contains(r) && !r.routine.MoveNext())
				{
					Routines.Remove(r);
				}
			}
		}

		static void Call(MonoBehaviour _behaviour, string _method)
		{
			_behaviour.GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(_behaviour, null);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}

		public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t)
		{
			_t = Math.Clamp(_t, 0f, 1f);
			return new Vector3(_a.x + (_b.x - _a.x) * _t, _a.y + (_b.y - _a.y) * _t, _a.z + (_b.z - _a.z) * _t);
		}

		// Equal within 1e-5, as the engine's are.
		public static bool operator ==(Vector3 _a, Vector3 _b)
		{
			float dx = _a.x - _b.x, dy = _a.y - _b.y, dz = _a.z - _b.z;
			return dx * dx + dy * dy + dz * dz < 1e-10f;
		}

		public static bool operator !=(Vector3 _a, Vector3 _b) => !(_a == _b);
		public override bool Equals(object _other) => _other is Vector3 v && this == v;
		public override int GetHashCode() => 0;
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b;

		public Color(float _r, float _g, float _b)
		{
			r = _r;
			g = _g;
			b = _b;
		}
	}

	public static class Random
	{
		/// <summary>An int from _min up to, not including, _max.</summary>
		public static int Range(int _min, int _max) => System.Random.Shared.Next(_min, _max);
	}

	public static class Debug
	{
		public static void Log(object _message) => Console.Error.WriteLine(_message);
		public static void LogError(object _message) => Console.Error.WriteLine("Error: " + _message);
	}

	public class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Text : Component { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Empties the scene and builds the named one; a name not registered fails.</summary>
		public static void LoadScene(string _sceneName)
		{
			Engine.Objects.Clear();
			Engine.Routines.Clear();
			Engine.Scenes[_sceneName]();
		}
	}
}
