// Stand-in for the Unity engine: time, screen, input, application, quality settings, player prefs
// and the log. Not Unity's code; Engine.cs sets what the host drives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; set; }

		public static Resolution currentResolution { get { return Engine.DisplayResolution; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// The new size takes effect at once, whereas Unity applies it when the frame ends.
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mMouse; } }

		public static bool GetMouseButton(int button) { return button == 0 && Engine.mHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mHeld && !Engine.mHeldPrevious; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !Engine.mHeld && Engine.mHeldPrevious; }

		public static bool GetKeyDown(KeyCode key) { return Engine.mKeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Engine.mKeysUp.Contains(key); }

		/// <summary>"Mouse Y": the pointer's vertical move since the last frame, times 0.1.</summary>
		public static float GetAxis(string axisName)
		{
			// Any other axis gives 0, whereas Unity throws for an axis that is not set up.
			return axisName == "Mouse Y" ? (Engine.mMouse.y - Engine.mMousePrevious.y) * 0.1f : 0;
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int targetFrameRate { get; set; }

		/// <summary>The scene is loaded at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.RequestScene(index); }

		public static void Quit() { Engine.HasQuit = true; }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class QualitySettings
	{
		public static int pixelLightCount { get; set; }
		public static int masterTextureLimit { get; set; }
		public static AnisotropicFiltering anisotropicFiltering { get; set; }
		public static int antiAliasing { get; set; }
		static int mLevel;

		/// <summary>
		/// Only the index is stored; Unity also switches pixelLightCount and the other settings to
		/// that level's values.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { mLevel = index; }
	}

	/// <summary>Kept in memory, and in a plain key=value text file when the host names one.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, string> mValues = new SortedDictionary<string, string>();
		static string mFile;

		public static IEnumerable<KeyValuePair<string, string>> All { get { return mValues; } }

		public static void Load(string file)
		{
			mValues.Clear();
			mFile = file;
			if (file == null || !File.Exists(file)) return;
			foreach (string tLine in File.ReadAllLines(file))
			{
				int tEquals = tLine.IndexOf('=');
				if (tEquals > 0) mValues[tLine.Substring(0, tEquals)] = tLine.Substring(tEquals + 1);
			}
		}

		static void Set(string key, string value)
		{
			mValues[key] = value;
			if (mFile != null) File.WriteAllLines(mFile, mValues.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key)
		{
			return mValues.TryGetValue(key, out string tValue) && int.TryParse(tValue, out int tInt) ? tInt : 0;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString()); }

		public static string GetString(string key) { return mValues.TryGetValue(key, out string tValue) ? tValue : ""; }

		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
