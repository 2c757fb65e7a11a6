// Stand-in for Unity's engine: math, time, input, the GUI pass, the application and its settings.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z)
	{
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt(sqrMagnitude);
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var toTarget = target - current;
			return toTarget.magnitude <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / toTarget.magnitude);
		}

		/// <summary>
		/// Prints the full float precision, unlike Unity, which rounds each component to a few
		/// decimals.
		/// </summary>
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color green => new(0, 1, 0, 1);
	}

	public record struct Rect(float x, float y, float width, float height)
	{
		public bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Round(float f) => MathF.Round(f);
	}

	/// <summary>
	/// A fixed 0.02 seconds every frame here, while Unity measures each frame's real duration.
	/// </summary>
	public static class Time { public const float deltaTime = 0.02f; }
	public static class Screen { public const int width = 1920, height = 1080; }

	public enum KeyCode { None, Return, Escape }
	public enum SystemLanguage { Turkish, Spanish, French, Russian, English, Unknown }

	public static class Application
	{
		/// <summary>From the process's UI culture, as LANG sets it.</summary>
		public static SystemLanguage systemLanguage => Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;
		public static bool isLoadingLevel => Host.frame <= Host.loadFrame;
		public static int loadedLevel => Host.loadedLevel;

		public static void LoadLevel(string name) => LoadLevel(Array.FindIndex(Host.scenes, s => s.name == name));

		/// <summary>The level loads at the start of the next frame.</summary>
		public static void LoadLevel(int index)
		{
			Host.Print("LoadLevel " + Host.scenes[index].name);
			Host.pending = index;
			Host.loadFrame = Host.frame + 1;
		}

		public static void OpenURL(string url) => Host.Print("OpenURL " + url);

		public static void Quit()
		{
			Host.Print("Quit");
			Host.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message, Object context = null) => Host.Print(message + (context ? " (" + context.name + ")" : ""));
	}

	public static class PlayerPrefs
	{
		public static bool HasKey(string key) => Host.prefs.ContainsKey(key);
		public static float GetFloat(string key) => HasKey(key) ? (float)Host.prefs[key] : 0;
		public static string GetString(string key) => HasKey(key) ? (string)Host.prefs[key] : "";
		public static void SetFloat(string key, float value) => Host.prefs[key] = value;
		public static void SetString(string key, string value) => Host.prefs[key] = value;
	}

	public static class Input
	{
		/// <summary>
		/// Returns exactly the value set by the axis command, with no easing, unlike Unity's
		/// keyboard axes, which move gradually toward the pressed value.
		/// </summary>
		public static float GetAxis(string axisName) => Host.axes.GetValueOrDefault(axisName);
		public static bool GetKeyDown(KeyCode key) => Host.key == key;
	}

	public class Event
	{
		public static Event current = new();
		public KeyCode keyCode => Host.key;
	}

	/// <summary>Records what each pass draws; a click answers the first Button that holds it.</summary>
	public static class GUI
	{
		public static GUISkin skin;

		/// <summary>
		/// Reports true in the pass where a stored click falls inside the button, and the first
		/// such button consumes the click; Unity answers on mouse release.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			Host.drawn.Add(new Drawn("Button", position, text));
			if (Host.click is not (float x, float y) || !position.Contains(x, y))
				return false;
			Host.click = null;
			return true;
		}

		public static bool Button(Rect position, Texture image, string style) => Button(position, image.name);
		public static void Label(Rect position, string text) => Host.drawn.Add(new Drawn("Label", position, text));
		public static void DrawTexture(Rect position, Texture image) => Host.drawn.Add(new Drawn("DrawTexture", position, image.name));

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (Host.typed != null)
				text = Host.typed.Substring(0, Math.Min(maxLength, Host.typed.Length));
			Host.drawn.Add(new Drawn("TextField", position, text));
			return text;
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) => Host.Print($"DrawCube {center} size {size} {color}");
		public static void DrawLine(Vector3 from, Vector3 to) => Host.Print($"DrawLine {from} to {to} {color}");
	}
}
