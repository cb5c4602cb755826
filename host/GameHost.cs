// The start: does the Unity player's part. Loads the splash scene, then runs commands (one a line)
// that step the engine stand-in's frames and feed it the pointer and keys.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class GameHost
{
	const int FramesPerSecond = 60;

	/// <summary>A fresh engine with the screen, build and prefs given, showing the splash.</summary>
	public GameHost(int width, int height, eEXTERNAL_Build_Type build, string prefsFile)
	{
		Engine.Reset(width, height);
		PlayerPrefs.Load(prefsFile);
		ExternalInterfaceHandler.Instance.BuildType = build;
		Scenes.Register();
		Engine.LoadScene(0);
	}

	public bool HasQuit { get { return Engine.HasQuit; } }

	/// <summary>Runs one command; false when it isn't one.</summary>
	public bool Run(string line)
	{
		string[] tWords = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (tWords.Length == 0) return true;
		float[] tNumbers = tWords.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		switch (tWords[0])
		{
			case "wait" when tNumbers.Length == 1:
				Frames((int)Math.Round(tNumbers[0] * FramesPerSecond));
				return true;
			case "click" when tNumbers.Length == 2:
				Pointer(tNumbers[0], tNumbers[1], true);
				Pointer(tNumbers[0], tNumbers[1], false);
				return true;
			case "drag" when tNumbers.Length == 4:
				const int tSteps = 4;
				for (int i = 0; i <= tSteps; i++)
					Pointer(tNumbers[0] + (tNumbers[2] - tNumbers[0]) * i / tSteps, tNumbers[1] + (tNumbers[3] - tNumbers[1]) * i / tSteps, true);
				Pointer(tNumbers[2], tNumbers[3], false);
				return true;
			case "key" when tWords.Length == 2 && Enum.TryParse(tWords[1], out KeyCode tKey):
				Engine.PressKey(tKey);
				Frames(1);
				Engine.ReleaseKey(tKey);
				Frames(1);
				return true;
			case "look":
				Look();
				return true;
			case "prefs":
				foreach (var tPref in PlayerPrefs.All) Console.WriteLine(tPref.Key + "=" + tPref.Value);
				return true;
		}
		return false;
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.HasQuit; i++) Engine.Step();
	}

	/// <summary>One frame with the pointer at x, y in GUI pixels (origin top-left).</summary>
	void Pointer(float x, float y, bool held)
	{
		Engine.SetPointer(x, Screen.height - y, held);
		Frames(1);
	}

	static string Place(Rect rect)
	{
		return string.Format(CultureInfo.InvariantCulture, "{0:0},{1:0} {2:0}x{3:0}", rect.x, rect.y, rect.width, rect.height);
	}

	static string Place(Vector2 point)
	{
		return string.Format(CultureInfo.InvariantCulture, "{0:0},{1:0}", point.x, point.y);
	}

	/// <summary>Where a world point shows, in GUI pixels.</summary>
	public static Vector2 OnScreen(Vector3 world)
	{
		Vector3 tScreen = Camera.main.WorldToScreenPoint(world);
		return new Vector2(tScreen.x, Screen.height - tScreen.y);
	}

	/// <summary>Prints what the last frame showed, in GUI pixels.</summary>
	void Look()
	{
		foreach (Engine.Drawn tDrawn in Engine.LastFrame)
			Console.WriteLine(tDrawn.Kind + " " + tDrawn.Name + (tDrawn.Background == null ? "" : " [" + tDrawn.Background + "]")
				+ (string.IsNullOrEmpty(tDrawn.Text) ? "" : " \"" + tDrawn.Text + "\"") + " " + Place(tDrawn.Rect));
		foreach (GameObject tObject in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			GUIText tText = tObject.GetComponent<GUIText>();
			Renderer tRenderer = tObject.GetComponent<Renderer>();
			if (tText != null && tText.enabled) Console.WriteLine("text " + tObject.name + " \"" + tText.text + "\"");
			if (tRenderer is LineRenderer tLine)
				Console.WriteLine("line " + tObject.name + " " + Place(OnScreen(tLine.GetPosition(0))) + " - " + Place(OnScreen(tLine.GetPosition(1))));
			else if (tRenderer != null && Camera.main != null)
				Console.WriteLine("object " + tObject.name + " " + Place(OnScreen(tObject.transform.position)) + " " + tRenderer.sharedMaterial.mainTexture.name);
		}
	}
}
