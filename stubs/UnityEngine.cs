// Stand-in for the Unity engine (a host program, not rebuilt here): only the members that src/ calls,
// plus Engine, GameObject.all and the read-back fields that let example/ play the host. No physics and
// no renderer: AddForce records the force given, AudioSource.Play the volume it played at.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public enum Space { World, Self }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude { get { return N(this).Length(); } }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return V(N(a) - N(b)); }
		public static Vector3 operator * (Vector3 a, float d) { return V(N(a) * d); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return V(Numerics.Vector3.Lerp(N(a), N(b), Mathf.Clamp01(t))); }

		internal static Numerics.Vector3 N (Vector3 v) { return new Numerics.Vector3(v.x, v.y, v.z); }
		internal static Vector3 V (Numerics.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

		public override string ToString () { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	// Unity's conventions are System.Numerics' own: a * b applies b first, Euler turns about Z, then X, then Y.
	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		public static Quaternion operator * (Quaternion a, Quaternion b) { return Q(N(a) * N(b)); }

		public static Quaternion Euler (Vector3 degrees)
		{
			return Q(Numerics.Quaternion.CreateFromYawPitchRoll(degrees.y * Mathf.Deg2Rad, degrees.x * Mathf.Deg2Rad, degrees.z * Mathf.Deg2Rad));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) { return Q(Numerics.Quaternion.Slerp(N(a), N(b), Mathf.Clamp01(t))); }

		// The rotation whose forward (Z) axis is forward and whose up axis leans to world up.
		public static Quaternion LookRotation (Vector3 forward)
		{
			var f = Numerics.Vector3.Normalize(Vector3.N(forward));
			var r = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(Numerics.Vector3.UnitY, f));
			var u = Numerics.Vector3.Cross(f, r);
			return Q(Numerics.Quaternion.CreateFromRotationMatrix(new Numerics.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		static Numerics.Quaternion N (Quaternion q) { return new Numerics.Quaternion(q.x, q.y, q.z, q.w); }
		static Quaternion Q (Numerics.Quaternion q) { return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W }; }

		public override string ToString () { return string.Format("({0:F3}, {1:F3}, {2:F3}, {3:F3})", x, y, z, w); }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(System.Math.PI / 180);

		public static float Clamp01 (float value) { return System.Math.Clamp(value, 0f, 1f); }

		public static float InverseLerp (float a, float b, float value) { return a == b ? 0 : Clamp01((value - a) / (b - a)); }
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		// The maximum is excluded.
		public static int Range (int min, int max) { return source.Next(min, max); }
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class Application
	{
		// The level last loaded, null while none has been.
		public static int? loadedLevel;

		// The scene's objects go with it; the level itself is not this stand-in's.
		public static void LoadLevel (int index)
		{
			GameObject.all.Clear();
			loadedLevel = index;
		}
	}

	public class Texture { }

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class GUI
	{
		// The GUI point the player clicked this frame (origin top left), null without a click.
		public static (float x, float y)? click;

		public static bool Button (Rect position, Texture image)
		{
			return click is (float x, float y) && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
		}
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
	}

	public class Object
	{
		public string name;

		// A copy of the prefab and of each of its components, at the given place, added to the scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)");
			copy.components.Clear();
			foreach (var component in ((GameObject)original).components)
				copy.Add(component.Copy());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj) { GameObject.all.Remove((GameObject)obj); }
	}

	public sealed class GameObject : Object
	{
		// The scene's objects; a prefab is made with inScene false and stays out of it.
		public static readonly List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();

		public GameObject (string name, bool inScene = true)
		{
			this.name = name;
			AddComponent<Transform>();
			if (inScene)
				all.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T AddComponent<T> () where T : Component, new() { return (T)Add(new T()); }

		internal Component Add (Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find (string name) { return all.FirstOrDefault(g => g.name == name); }

		public void SendMessage (string methodName, object value = null)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

		internal Component Copy () { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void Rotate (Vector3 eulerAngles, Space relativeTo = Space.Self)
		{
			rotation = relativeTo == Space.World ? Quaternion.Euler(eulerAngles) * rotation : rotation * Quaternion.Euler(eulerAngles);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 force;

		public void AddForce (Vector3 force) { this.force = force; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		// The volume of the last Play, null while it has not played.
		public float? playedVolume;

		public void Play () { playedVolume = volume; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke (string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }

		public bool IsInvoking (string methodName) { return Engine.invokes.Any(i => i.target == this && i.method == methodName); }

		// Runs the named message if this script has it and its object is still in the scene.
		internal void Call (string methodName, object value = null)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && GameObject.all.Contains(gameObject))
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	// Not Unity's: the host's frame loop, which example/ runs.
	public static class Engine
	{
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

		// One frame: Start once for each new script, then Update, the Invokes that are due, OnGUI.
		public static void Frame ()
		{
			foreach (var behaviour in Behaviours().Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (var behaviour in Behaviours())
				behaviour.Call("Update");
			foreach (var due in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
			{
				invokes.Remove(due);
				due.target.Call(due.method);
			}
			foreach (var behaviour in Behaviours())
				behaviour.Call("OnGUI");
			GUI.click = null;
			Time.time += Time.deltaTime;
		}

		static List<MonoBehaviour> Behaviours () { return GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }
	}
}
