// Stand-in for the Unity engine, which cannot run here; not Unity's code. Engine is the engine's own
// part and no Unity API: the loaded scene's objects, and a frame loop that calls Start once and then
// Update on every enabled MonoBehaviour of an active object, then advances coroutines and invoke
// timers in scaled time. The host (a test or the example) runs frames and delivers contacts with
// SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal static float time;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Routine> timers = new List<Routine>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public string method;
			public float at, rate;
		}

		public static void Run(int frames)
		{
			for(int f = 0; f < frames; f++)
			{
				Frame();
			}
		}

		public static void RunSeconds(float seconds)
		{
			Run((int)Math.Ceiling(seconds / FrameTime));
		}

		static void Frame()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach(GameObject g in objects.ToArray())
			{
				foreach(Component c in g.components)
				{
					MonoBehaviour b = c as MonoBehaviour;
					if(b != null && b.enabled && g.activeInHierarchy) live.Add(b);
				}
			}
			Routine[] due = routines.ToArray();
			foreach(MonoBehaviour b in live)
			{
				if(!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach(MonoBehaviour b in live)
			{
				if(b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
			}
			Input.down = Input.up = false;
			time += Time.deltaTime;
			foreach(Routine r in due)
			{
				if(routines.Contains(r) && time >= r.at) Step(r);
			}
			foreach(Routine t in timers.ToArray())
			{
				if(time >= t.at && timers.Contains(t))
				{
					t.at += t.rate;
					Call(t.owner, t.method);
				}
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield: WaitForSeconds waits in scaled time, anything else
		/// waits for the next frame.
		/// </summary>
		internal static void Step(Routine r)
		{
			if(!r.steps.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.at = time + (wait != null ? wait.seconds : 0);
			if(!routines.Contains(r)) routines.Add(r);
		}

		/// <summary>
		/// Calls a method of the target's class by name, private ones too, as Unity's messages do.
		/// </summary>
		internal static object Call(object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
			}
			catch(TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		internal static void Unload()
		{
			objects.Clear();
			routines.Clear();
			timers.Clear();
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>
		/// Unloads the current scene's objects; the host then builds the new scene.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Engine.Unload();
			loadedLevel = index;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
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
	/// The pointer; the host presses and releases it, and each press or release lasts one frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool down, up;

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		public static void Press(Vector3 position)
		{
			mousePosition = position;
			down = true;
		}

		public static void Release(Vector3 position)
		{
			mousePosition = position;
			up = true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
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

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}
}
