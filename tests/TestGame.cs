using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is global state: one test at a time, each from a fresh scene load.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the start does: the host's scenes and commands, capturing what it
/// prints.</summary>
public sealed class TestGame : IDisposable
{
	readonly StringWriter mOut = new StringWriter();
	readonly TextWriter mConsole = Console.Out;
	public readonly GameHost Host;

	/// <summary>Starts the game with these prefs and, unless told not to, waits past the splash.</summary>
	public TestGame(eEXTERNAL_Build_Type build = eEXTERNAL_Build_Type.FreeWithAlphonso, bool pastSplash = true, params string[] prefs)
	{
		Console.SetOut(mOut);
		Host = new GameHost(1024, 768, build, null);
		foreach (string tPref in prefs) PlayerPrefs.SetString(tPref.Split('=')[0], tPref.Split('=')[1]);
		if (pastSplash) Run("wait 3.5");
	}

	public void Dispose() { Console.SetOut(mConsole); }

	public string Output { get { return mOut.ToString(); } }

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Run(params string[] commands)
	{
		int tStart = mOut.GetStringBuilder().Length;
		foreach (string tCommand in commands) Assert.True(Host.Run(tCommand), tCommand);
		return Output.Substring(tStart);
	}

	public static T Get<T>() where T : Component
	{
		return Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);
	}

	public static bool Shown(string objectName) { return GameObject.Find(objectName) != null; }

	public static string Texture(string objectName)
	{
		return GameObject.Find(objectName).GetComponent<Renderer>().sharedMaterial.mainTexture.name;
	}

	public static string Text(string objectName) { return GameObject.Find(objectName).GetComponent<GUIText>().text; }

	public static bool Drawn(string name, string text = null)
	{
		return Engine.LastFrame.Any(d => d.Name == name && (text == null || d.Text == text));
	}

	public static string Background(string button) { return Engine.LastFrame.First(d => d.Name == button).Background; }

	/// <summary>The centre of the last frame's button or texture of that name (and text), the one
	/// drawn last where several are.</summary>
	public static Vector2 At(string name, string text = null)
	{
		Rect tRect = Engine.LastFrame.Last(d => d.Name == name && (text == null || d.Text == text)).Rect;
		return new Vector2(tRect.x + tRect.width / 2, tRect.y + tRect.height / 2);
	}

	public static Vector2 OnScreen(Vector3 world) { return GameHost.OnScreen(world); }

	public static Vector2 OnScreen(string objectName) { return OnScreen(GameObject.Find(objectName).transform.position); }

	/// <summary>Clicks, then steps one frame more, so that the last frame shows the click's effect.</summary>
	public string Click(Vector2 at) { return Run(FormattableString.Invariant($"click {at.x} {at.y}"), "wait 0.017"); }

	public string Click(string name, string text = null) { return Click(At(name, text)); }

	public string Drag(Vector2 from, Vector2 to) { return Run(FormattableString.Invariant($"drag {from.x} {from.y} {to.x} {to.y}")); }

	/// <summary>Opens a level as its button in the level select does, after its start animation.</summary>
	public void OpenLevel(int level)
	{
		Get<LevelMenuManager>().UpdateLvlNumber(level);
		Get<SceneHandler>().LoadScene(2);
		Run("wait 1.1");
	}

	/// <summary>Closes a how-to-play pop-up that shows.</summary>
	public void CloseHowToPlay()
	{
		if (Drawn("_closeBtn")) Click("_closeBtn");
	}

	/// <summary>Puts piece i in place i, the solved figure: Create's places drawn in to a smaller
	/// circle on a level without slots, swaps into the slots on a level with them. Stops once a
	/// pop-up shows.</summary>
	public void Solve()
	{
		Create tCreate = Get<Create>();
		PopUpManager tPopUps = Get<PopUpManager>();
		Vector3[] tPlaces = (Vector3[])Field(tCreate, "mPlaces");
		for (int i = tCreate._numberOfFixed; i < tPlaces.Length && !tPopUps._showLevelCompletedPopUp && !tPopUps._showGameCompletedPopUp; i++)
		{
			Vector3 tTarget = tCreate._IsSlotPresent ? tPlaces[i] : tCreate._Centre + (tPlaces[i] - tCreate._Centre) * (5 / tCreate._Radius);
			Drag(OnScreen("Piece" + i), OnScreen(tTarget));
		}
	}

	public static object Field(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	public static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	public static object Call(object target, string name, params object[] args)
	{
		return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
	}
}
