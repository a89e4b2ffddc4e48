// Stand-in for the game engine's player loop: a plain, headless frame loop in fixed steps of 1/30 s.
// Host is the host's side of it (the example and the tests drive it); the rest are the engine
// classes that the scripts in src/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Where Debug.Log, exceptions, OpenURL, Quit and level loads are printed.</summary>
		public static TextWriter output = Console.Out;
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		/// <summary>What the last OnGUI pass drew, a line a draw.</summary>
		public static List<string> screen = new List<string>();
		/// <summary>One-shot clips played by AudioSource.PlayClipAtPoint; the host clears it.</summary>
		public static readonly List<(AudioClip clip, Vector3 position, float volume)> oneShots = new List<(AudioClip, Vector3, float)>();
		public static bool quit;
		/// <summary>The scene's objects, in the order they were made.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();

		internal static readonly List<KeyValuePair<float, GameObject>> destroys = new List<KeyValuePair<float, GameObject>>();
		internal static readonly HashSet<string> held = new HashSet<string>();
		internal static string pendingLevel;
		static readonly Queue<Event> events = new Queue<Event>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public float resumeAt;
		}

		/// <summary>Empties the scene and the engine's state, stored settings included, so that a test starts afresh.</summary>
		public static void Reset()
		{
			ClearScene();
			held.Clear();
			events.Clear();
			oneShots.Clear();
			screen.Clear();
			PlayerPrefs.values.Clear();
			quit = false;
			pendingLevel = null;
			frame = 0;
			Time.time = 0;
			Random.generator = new System.Random(1);
			QualitySettings.SetQualityLevel(3);
			RenderSettings.fog = true;
		}

		/// <summary>Keeps a key down: up, down, left, right or right shift.</summary>
		public static void Hold(string key)
		{
			held.Add(key);
		}

		public static void Release(string key)
		{
			held.Remove(key);
		}

		/// <summary>A key let go: the next OnGUI pass sees its KeyUp.</summary>
		public static void Key(KeyCode key)
		{
			events.Enqueue(new Event { type = EventType.KeyUp, keyCode = key });
		}

		/// <summary>A mouse click at a screen point, from the top left, in the next OnGUI pass.</summary>
		public static void Click(float x, float y)
		{
			events.Enqueue(new Event { type = EventType.MouseUp, mousePosition = new Vector2(x, y) });
		}

		/// <summary>Runs frames for that much game time, or until the game quits.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 30); i > 0 && !quit; i--)
				Frame();
		}

		public static void Frame()
		{
			if (pendingLevel != null)
			{
				ClearScene();
				Application.loadedLevelName = pendingLevel;
				pendingLevel = null;
				levels[Application.loadedLevelName]();
			}
			frame++;
			Time.deltaTime = 1f / 30;
			Time.time = frame / 30f;
			foreach (Behaviour b in Behaviours().Where(b => b.enabled && !b.started).ToList())
			{
				b.started = true;
				Send(b, "Start");
			}
			Broadcast("Update", Behaviours());
			foreach (Routine r in routines.ToList())
				if (r.frame < frame && Time.time >= r.resumeAt - 0.0001f && (!objects.Contains(r.owner.gameObject) || !Step(r)))
					routines.Remove(r);
			Broadcast("LateUpdate", Behaviours());
			foreach (GameObject o in objects.ToList())
			{
				if (o.animation != null) o.animation.Advance(Time.deltaTime);
				if (o.audio != null) o.audio.Advance(Time.deltaTime);
			}
			foreach (Camera camera in objects.Select(o => o.camera).Where(c => c != null && c.enabled).ToList())
			{
				Broadcast("OnPreRender", camera.gameObject.components.OfType<Behaviour>());
				Broadcast("OnPostRender", camera.gameObject.components.OfType<Behaviour>());
			}
			screen = new List<string>();
			GUI.color = Color.white;
			Event.current = events.Count > 0 ? events.Dequeue() : new Event { type = EventType.Repaint };
			Broadcast("OnGUI", Behaviours());
			foreach (KeyValuePair<float, GameObject> d in destroys.Where(d => d.Key <= Time.time + 0.0001f).ToList())
			{
				destroys.Remove(d);
				d.Value.transform.parent = null;
				foreach (Transform t in d.Value.transform.Tree()) objects.Remove(t.gameObject);
			}
		}

		static void ClearScene()
		{
			objects.Clear();
			destroys.Clear();
			routines.Clear();
		}

		static IEnumerable<Behaviour> Behaviours()
		{
			return objects.ToList().SelectMany(o => o.components.OfType<Behaviour>());
		}

		static void Broadcast(string message, IEnumerable<Behaviour> behaviours)
		{
			foreach (Behaviour b in behaviours.ToList())
				if (b.enabled && b.started)
					Send(b, message);
		}

		/// <summary>Calls a message by name; what it throws is printed and the frame goes on.</summary>
		static void Send(Behaviour b, string message)
		{
			Type type = b.GetType();
			string key = type.FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
				messages[key] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method == null) return;
			try
			{
				method.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Report(type.Name + "." + message, e.InnerException);
			}
		}

		static void Report(string where, Exception e)
		{
			Print("exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			if (Step(r)) routines.Add(r);
		}

		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		static bool Step(Routine r)
		{
			try
			{
				if (!r.steps.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Report(r.owner.GetType().Name + " coroutine", e);
				return false;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.frame = frame;
			r.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			return true;
		}

		internal static void Print(string message)
		{
			output.WriteLine("[{0:0.00}] {1}", Time.time, message);
		}

		internal static void Draw(string what, Rect rect, string content)
		{
			screen.Add(string.Format("{0} {1} {2} alpha {3:0.00}", what, rect, content, GUI.color.a));
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		/// <summary>Vertical: up +1, down -1; Horizontal: right +1, left -1.</summary>
		public static float GetAxis(string axisName)
		{
			if (axisName == "Vertical") return Held("up") - Held("down");
			if (axisName == "Horizontal") return Held("right") - Held("left");
			return 0;
		}

		static float Held(string key)
		{
			return GetKey(key) ? 1 : 0;
		}

		public static bool GetKey(string name)
		{
			return Host.held.Contains(name);
		}
	}

	public enum EventType { Repaint, KeyUp, MouseUp }

	public enum KeyCode { None, Escape }

	public class Event
	{
		public static Event current;
		public EventType type;
		public KeyCode keyCode;
		public Vector2 mousePosition;
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get; internal set; }

		/// <summary>Takes effect at the start of the next frame.</summary>
		public static void LoadLevel(string name)
		{
			Host.Print("LoadLevel " + name);
			Host.pendingLevel = name;
		}

		public static void OpenURL(string url)
		{
			Host.Print("OpenURL " + url);
		}

		public static void Quit()
		{
			Host.Print("Quit");
			Host.quit = true;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool showCursor = true;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public static class QualitySettings
	{
		static int level = 3;

		public static int GetQualityLevel()
		{
			return level;
		}

		public static void SetQualityLevel(int index)
		{
			level = index;
		}
	}

	public static class RenderSettings
	{
		public static bool fog = true;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Print(message.ToString());
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
