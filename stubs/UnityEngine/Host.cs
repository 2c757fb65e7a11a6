// Stand-in for Unity's engine: the frame loop, levels, messages and coroutines, driven by a host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public record Drawn(string kind, Rect rect, string text);

	public static class Host
	{
		class Routine { public MonoBehaviour owner; public IEnumerator routine; public int wake; }

		public static (string name, Action build)[] scenes;
		public static List<GameObject> objects = new();
		public static List<Drawn> drawn = new();
		public static List<string> log = new();
		public static Dictionary<string, float> axes = new();
		public static bool quit;
		internal static Dictionary<string, object> prefs = new();
		internal static List<Object> doomed = new();
		internal static List<MonoBehaviour> born;
		static List<Routine> routines = new();
		internal static int frame, pending, loadFrame, loadedLevel;
		internal static (float x, float y)? click;
		internal static KeyCode key;
		internal static string typed;

		/// <summary>Clears all state, takes the scenes in build order and loads the first.</summary>
		public static void Start(params (string name, Action build)[] buildScenes)
		{
			scenes = buildScenes;
			objects.Clear(); drawn.Clear(); log.Clear(); axes.Clear(); prefs.Clear(); doomed.Clear(); routines.Clear();
			quit = false; click = null; key = KeyCode.None; typed = null; GUI.skin = null;
			frame = pending = loadFrame = 0;
			Frame();
		}

		public static void Click(float x, float y) { click = (x, y); }
		public static void Press(KeyCode keyCode) { key = keyCode; }
		public static void Type(string text) { typed = text; }

		/// <summary>Runs the frames of this many seconds of game time, at least one, until Application.Quit.</summary>
		public static void Run(float seconds)
		{
			for (int i = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); i > 0 && !quit; i--)
				Frame();
		}

		public static void Frame()
		{
			frame++;
			if (pending >= 0)
				Load();
			var all = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in all)
				if (b.enabled && !b.started) { b.started = true; Send(b, "Start"); }
			// FixedUpdate runs exactly once before each Update here; Unity runs it zero or more
			// times per frame on its own fixed step.
			foreach (var name in new[] { "FixedUpdate", "Update" })
				foreach (var b in all)
					if (b.enabled && b.started) Send(b, name);
			foreach (var r in routines.ToList())
				if (r.wake <= frame) Step(r);
			drawn.Clear();
			// OnGUI is sent once a frame here, while Unity calls it several times a frame, once
			// per GUI event.
			foreach (var b in all)
				if (b.enabled && b.started) Send(b, "OnGUI");
			foreach (GameObject g in doomed)
				Kill(g);
			doomed.Clear();
			click = null; key = KeyCode.None; typed = null;
		}

		static void Load()
		{
			foreach (var g in objects.Where(g => !g.kept).ToList())
				Kill(g);
			loadedLevel = pending;
			pending = -1;
			born = new();
			scenes[loadedLevel].build();
			var woken = born;
			born = null;
			woken.ForEach(Wake);
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			objects.Remove(g);
		}

		internal static void Wake(MonoBehaviour b) { Send(b, "Awake"); Send(b, "Main"); }

		/// <summary>Sends a message to every script on the object, as the physics and the editor do.</summary>
		public static void Send(GameObject g, string message, object argument = null)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
				Send(b, message, argument);
		}

		static void Send(MonoBehaviour b, string message, object argument = null)
		{
			var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { argument }, null);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner, routine = routine };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.owner || !r.routine.MoveNext()) { routines.Remove(r); return; }
			var wait = r.routine.Current as WaitForSeconds;
			// A WaitForSeconds is rounded to whole frames of 0.02 seconds, and any other yielded
			// value waits one frame.
			r.wake = frame + (wait == null ? 1 : (int)Math.Round(wait.seconds / Time.deltaTime));
		}

		internal static void Print(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}
	}
}
