// Stand-in for the Unity engine: plain holders of state (no physics, animation or rendering) and
// the static services the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0f, 0f); }
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z = 0f)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 delta = target - current;
			float distance = delta.magnitude;
			if (distance <= maxDistanceDelta || distance == 0f) return target;
			return current + delta / distance * maxDistanceDelta;
		}
	}

	/// <summary>Holds Euler angles only; rotations are about z, in the XY plane.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { eulerAngles = euler };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1f, 0f, 0f); } }
	}

	public enum Space { World, Self }

	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public enum KeyCode { None, Escape }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian,
		Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Transform : Component
	{
		private Transform _parent;

		/// <summary>
		/// A plain field: moving a parent leaves its children where they are, unlike Unity's world
		/// position.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get { return _parent; }
			set
			{
				bool wasActive = gameObject.activeInHierarchy;
				_parent = value;
				if (wasActive != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !wasActive);
			}
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			// The relativeTo argument is ignored and the angles simply add to the Euler angles,
			// which agrees with Unity for turns about a single axis.
			rotation.eulerAngles = rotation.eulerAngles + axis * angle;
		}

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			// Only the axis's z part is used, so the turn is always in the XY plane, whereas Unity
			// turns about any axis.
			double radians = angle * axis.z * Math.PI / 180.0;
			Vector3 offset = position - point;
			position = point + new Vector3((float)(offset.x * Math.Cos(radians) - offset.y * Math.Sin(radians)),
			                               (float)(offset.x * Math.Sin(radians) + offset.y * Math.Cos(radians)), offset.z);
			Rotate(axis, angle);
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>
		/// Unity's default body type is Dynamic; this stub starts Kinematic.
		/// </summary>
		public RigidbodyType2D bodyType = RigidbodyType2D.Kinematic;

		/// <summary>Mass 1, one physics step: the force changes the velocity at once.</summary>
		public void AddForce(Vector2 force)
		{
			velocity = velocity + force * Engine.FrameTime;
		}
	}

	public class Collider2D : Behaviour { }

	public struct ContactPoint2D
	{
		public Vector2 normal;
	}

	/// <summary>Made by the host for OnCollisionEnter2D: the other object, its body and the contact.</summary>
	public class Collision2D
	{
		public GameObject gameObject;
		public Rigidbody2D rigidbody;
		public ContactPoint2D[] contacts;
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public void Rebind()
		{
			bools.Clear();
		}
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public int emitted;

		public void Emit(int count)
		{
			emitted += count;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public int played;

		public void Play()
		{
			played++;
		}
	}

	public class Material
	{
		public Color color;
	}

	public class MeshRenderer : Component
	{
		public Material material = new Material();
	}

	public class Sprite : Object { }

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key)
		{
			return Engine.keysUp.Contains(key);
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
	/// Kept in the file that the host names, one key=value a line, as the device keeps them between
	/// launches: read when first used, written again at each set. With no file, in memory only.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
		internal static string file;
		internal static bool loaded;

		private static void _Load()
		{
			if (loaded) return;
			loaded = true;
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				int split = line.LastIndexOf('=');
				if (split > 0) prefs[line.Substring(0, split)] = int.Parse(line.Substring(split + 1), CultureInfo.InvariantCulture);
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			_Load();
			return prefs.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			_Load();
			prefs[key] = value;
			// Written at every set, whereas Unity keeps changes in memory until PlayerPrefs.Save
			// or quitting.
			if (file != null) File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	/// <summary>This machine's name and id.</summary>
	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return Environment.MachineName + " " + Environment.OSVersion.Platform; }
		}

		public static string deviceUniqueIdentifier
		{
			get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; }
		}
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage
		{
			get
			{
				string language = CultureInfo.CurrentCulture.EnglishName.Split(' ')[0];
				return Enum.TryParse(language, out SystemLanguage result) ? result : SystemLanguage.Unknown;
			}
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}

	public static class Random
	{
		private static readonly System.Random _random = new System.Random();

		public static float Range(float min, float max)
		{
			// Max is reached only through float rounding, whereas Unity's float Range includes
			// max.
			return min + (float)_random.NextDouble() * (max - min);
		}
	}
}
