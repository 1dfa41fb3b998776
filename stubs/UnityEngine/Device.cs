// Stand-in for the Unity engine: input, screen, application, time, saved preferences, resources,
// layers, logging and the immediate-mode GUI. The host sets the input for each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Return = 13, Escape = 27 }

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; }
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }

		/// <summary>
		/// Only button 0 is read; the right and middle buttons, which Unity reports, always give
		/// false here.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseButton; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseButton && !Engine.lastMouseButton; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !Engine.mouseButton && Engine.lastMouseButton; }
		public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static bool showCursor = true;
	}

	public static class Time
	{
		/// <summary>
		/// A fixed 1/30 second per frame, where Unity reports the measured length of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
		public static float time { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Engine.Out.WriteLine("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static int GetInt(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object found;
			return Engine.resources.TryGetValue(path, out found) ? found : null;
		}
	}

	public struct LayerMask
	{
		static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 } };

		// Names the project adds get numbers from 8 up, in the order they are first asked for.
		public static int NameToLayer(string layerName)
		{
			int layer;
			if (!layers.TryGetValue(layerName, out layer))
			{
				// Unity returns -1 for a name the project has not set up; here it gets the next
				// number, so the first unknown name gives 8 + 4 - 4 = 8.
				layer = 8 + layers.Count - 4;
				layers[layerName] = layer;
			}
			return layer;
		}
	}

	public class GUISkin : Object { }

	public enum EventType { KeyDown = 4, Repaint = 7, Used = 12 }

	public class Event
	{
		public EventType type;
		public char character;

		public static Event current { get; internal set; }
	}

	// OnGUI runs once for each typed character (a KeyDown event) and once to repaint; what the
	// repaint draws is kept in Engine.drawn.
	public static class GUI
	{
		public static GUISkin skin { get; set; }

		static bool Repainting { get { return Event.current != null && Event.current.type == EventType.Repaint; } }

		internal static void Draw(string what)
		{
			if (Repainting)
				Engine.drawn.Add(what);
		}

		// Takes the typed character up to maxLength; Return is left to the caller.
		public static string TextField(Rect position, string text, int maxLength)
		{
			Event e = Event.current;
			// Only appends: unlike Unity, Backspace and other editing keys change nothing here,
			// and position is ignored.
			if (e != null && e.type == EventType.KeyDown && e.character != '\n' && e.character != '\0')
			{
				if (text.Length < maxLength)
					text += e.character;
				e.type = EventType.Used;
			}
			Draw("field " + text);
			return text;
		}

		public static void Box(Rect position, string text) { Draw("box " + text); }

		public static void DrawTexture(Rect position, Texture2D image) { Draw("texture " + image.name + " " + position); }
	}

	public static class GUILayout
	{
		/// <summary>
		/// These calls do no layout, and BeginScrollView returns the position unchanged.
		/// </summary>
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void FlexibleSpace() { }
		public static void Label(string text) { GUI.Draw("label " + text); }
	}
}
