// Does the part of the two scenes that the Unity editor held: builds their objects, wired as the
// inspector would wire them. Every texture, sound, material and style is a blank placeholder named
// after its field.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		// The numbers are the indices that Engine.LoadScene takes, so GameHost has to register
		// before it loads scene 0.
		Engine.RegisterScene(0, BuildSplash);
		Engine.RegisterScene(1, BuildGame);
	}

	static void BuildSplash()
	{
		GameObject tLoading = new GameObject("Loading");
		tLoading.AddComponent<LoadingScript>();
		tLoading.AddComponent<QualityManager>();
	}

	/// <summary>Fills each empty texture, sound, material and style field with a placeholder
	/// named after the field.</summary>
	static T Placeholders<T>(T component)
	{
		// typeof(T) is the argument's static type, so only public instance fields of that type are
		// visited, not properties. A field is filled only when its declared type is exactly one of
		// the listed ones.
		foreach (FieldInfo tField in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Fields that are already set are kept, so references wired before the call survive.
			// Value-type fields box to non-null and are always skipped.
			if (tField.GetValue(component) != null) continue;
			string tName = tField.Name;
			if (tField.FieldType == typeof(Texture2D) || tField.FieldType == typeof(Texture)) tField.SetValue(component, Texture(tName));
			else if (tField.FieldType == typeof(AudioClip)) tField.SetValue(component, new AudioClip { name = tName });
			else if (tField.FieldType == typeof(Material)) tField.SetValue(component, Material(tName));
			else if (tField.FieldType == typeof(GUIStyle)) tField.SetValue(component, new GUIStyle { name = tName });
		}
		return component;
	}

	static Texture2D Texture(string name) { return new Texture2D(64, 64) { name = name }; }

	/// <summary>
	/// The texture shares the material's name, and that name is what GameHost.Look prints for each
	/// rendered object.
	/// </summary>
	static Material Material(string name) { return new Material { name = name, mainTexture = Texture(name) }; }

	static GameObject Sound(string name)
	{
		GameObject tSound = new GameObject(name);
		tSound.AddComponent<AudioSource>();
		return tSound;
	}

	/// <summary>
	/// A null parent leaves the text at the scene root, as for the title's two score texts.
	/// </summary>
	static GUIText Text(string name, Transform parent)
	{
		GameObject tText = new GameObject(name);
		tText.transform.parent = parent;
		GUIText tGUIText = tText.AddComponent<GUIText>();
		tGUIText.fontSize = 20;
		return tGUIText;
	}

	/// <summary>An object with a Renderer showing that material, and a BoxCollider when asked.</summary>
	static GameObject Shown(string name, Material material, Vector3 position, Vector3 scale, bool collider)
	{
		GameObject tObject = new GameObject(name);
		tObject.transform.position = position;
		tObject.transform.localScale = scale;
		// sharedMaterial lets every copy of a prefab share one material until a script reads
		// material, which gives that renderer its own copy.
		tObject.AddComponent<Renderer>().sharedMaterial = material;
		// With the default collider size of one, the clickable box is exactly localScale around
		// the position, for example 1.5 by 1.5 for a piece.
		if (collider) tObject.AddComponent<BoxCollider>();
		return tObject;
	}

	static void BuildGame()
	{
		GameObject tCamera = new GameObject("Main Camera");
		tCamera.transform.position = new Vector3(0, 0, -10);
		tCamera.AddComponent<Camera>();
		tCamera.AddComponent<CameraPosition>();
		tCamera.AddComponent<AdjustCameraViewPort>();
		new GameObject("ScreenManager").AddComponent<ScreenManager>();

		GameObject tClick = Sound("ClickSound"), tMusic = Sound("BGSound");

		// the title
		Material tPlane = Material("_MainMenuPlaneMat");
		// Without a collider, clicks pass through this backdrop, and z 5 puts it behind the pieces
		// and items.
		GameObject tTitle = Shown("MainMenu", tPlane, new Vector3(0, 0, 5), new Vector3(34, 26, 1), false);
		MainMenu tMainMenu = tTitle.AddComponent<MainMenu>();
		tMainMenu._MainMenuPlaneMat = tPlane;
		tMainMenu.GenerateclickSound = tClick;
		tMainMenu.GenerateBGSound = tMusic;
		tMainMenu.HighScore = Text("HighScore", null);
		tMainMenu.CurrentScore = Text("CurrentScore", null);
		tMainMenu.SettingPrefab = OptOutPrefab();
		Placeholders(tMainMenu);

		// the level select
		GameObject tLevels = new GameObject("LevelMenu");
		LevelMenu tLevelMenu = Placeholders(tLevels.AddComponent<LevelMenu>());
		LevelMenuManager tLevelMenuManager = tLevels.AddComponent<LevelMenuManager>();
		tLevelMenu._OS_LevelMenuMangaer = tLevelMenuManager;
		tLevelMenu.GenerateclickSound = tClick;
		// The level select spans 150,110 to 790,620, which fits inside the default 1024x768
		// screen.
		tLevelMenu._fLeftX = 150;
		tLevelMenu._fLeftY = 110;
		tLevelMenu._fWidth = 640;
		tLevelMenu._fHeight = 510;

		// the play screen and its bar
		GameObject tPlay = new GameObject("PlayArea");
		PlayAreaMenu tPlayAreaMenu = Placeholders(tPlay.AddComponent<PlayAreaMenu>());
		GameManager tGameManager = tPlay.AddComponent<GameManager>();
		Create tCreate = Placeholders(tPlay.AddComponent<Create>());
		// This call must fill SelectMove's _normal before the piece prefab below is shown with it;
		// if it ran later, pieces would get a null material.
		SelectMove tSelectMove = Placeholders(tPlay.AddComponent<SelectMove>());
		PopUpManager tPopUpManager = Placeholders(tPlay.AddComponent<PopUpManager>());
		GameObject tBar = new GameObject("GUIText");

		tGameManager._OS_PlayAreaMenu = tPlayAreaMenu;
		tGameManager._OS_Create = tCreate;
		tGameManager._OS_SelectMove = tSelectMove;
		tGameManager._OS_PopUpManager = tPopUpManager;
		tGameManager._OS_LevelMenuManager = tLevelMenuManager;
		tGameManager._GenerateClickSound = tClick;
		tGameManager.GUIText = tBar;

		tPlayAreaMenu._OS_Create = tCreate;
		tPlayAreaMenu._OS_GameManager = tGameManager;
		tPlayAreaMenu._OS_PopUpManager = tPopUpManager;
		tPlayAreaMenu._OS_SelectMove = tSelectMove;
		tPlayAreaMenu._GenerateBGSound = tMusic;
		tPlayAreaMenu._level = Text("Level", tBar.transform);
		tPlayAreaMenu._score = Text("Score", tBar.transform);
		tPlayAreaMenu._timer = Text("Time", tBar.transform);
		tPlayAreaMenu._moves = Text("Moves", tBar.transform);

		tSelectMove._OS_PlayAreaMenu = tPlayAreaMenu;
		tSelectMove._OS_GameManager = tGameManager;

		tCreate._OS_GameManager = tGameManager;
		tCreate._OS_SelectMove = tSelectMove;
		tCreate.GenerateSource = Sound("SelectSound");
		tCreate.GenerateCompletedSound = Sound("CompletedSound");
		tCreate._PiecePrefab = Prefab(Shown("Piece", tSelectMove._normal, Vector3.zero, new Vector3(1.5f, 1.5f, 1), true));
		// Slots get no collider, so a raycast never hits a slot and only pieces can be picked.
		tCreate._SlotPrefab = Prefab(Shown("Slot", Material("Slot"), Vector3.zero, new Vector3(2, 2, 1), false));
		// The line object has no collider, and its LineRenderer is what GameHost.Look reports as a
		// line between two positions.
		GameObject tLine = new GameObject("Line");
		tLine.AddComponent<LineRenderer>().sharedMaterial = Material("Line");
		tCreate._LinePrefab = Prefab(tLine);

		tPopUpManager._OS_GameManager = tGameManager;
		tPopUpManager._GenerateStarSound = Sound("StarSound");

		// last, so that every Start has run before it shows the title
		SceneHandler tSceneHandler = Placeholders(new GameObject("SceneHandler").AddComponent<SceneHandler>());
		tSceneHandler._MainScene = tTitle;
		tSceneHandler._LevelScene = tLevels;
		tSceneHandler._PlayScene = tPlay;
		tSceneHandler._GUIText = tBar;
		tSceneHandler._OS_MainMenu = tMainMenu;
		tSceneHandler._OS_LevelMenu = tLevelMenu;
		tSceneHandler._OS_GameManager = tGameManager;
		tMainMenu._OS_SceneHandler = tSceneHandler;
		tLevelMenu._OS_SceneHandler = tSceneHandler;
		tPopUpManager._OS_SceneHandler = tSceneHandler;
	}

	static GameObject Prefab(GameObject prefab)
	{
		Engine.MakePrefab(prefab);
		return prefab;
	}

	/// <summary>The settings pop-up: OptOutManager and its six items.</summary>
	static GameObject OptOutPrefab()
	{
		GameObject tPopUp = new GameObject("OptOutPOpUp");
		OptOutManager tManager = tPopUp.AddComponent<OptOutManager>();
		// Each On/Off pair shares one place. PrivacyPolicy and Cancel get no field and are reached
		// only through their GUIItem clicks.
		tManager._OptOutOn = Item("OptOutOn", tPopUp, 5);
		tManager._OptOutoff = Item("OptOutOff", tPopUp, 5);
		tManager._SoundOn = Item("SoundOn", tPopUp, 1);
		tManager._SoundOff = Item("SoundOff", tPopUp, 1);
		Item("PrivacyPolicy", tPopUp, -3);
		Item("Cancel", tPopUp, -7);
		return Prefab(tPopUp);
	}

	static GameObject Item(string name, GameObject popUp, float y)
	{
		// z -1 puts the item in front: with the camera at z -10, the ray runs along +z and enters
		// an item's box (half depth 0.5) at 8.5, before a piece's at 9.5, so the nearest hit is
		// the item.
		GameObject tItem = Shown(name, Material(name), new Vector3(0, y, -1), new Vector3(6, 2, 1), true);
		tItem.transform.parent = popUp.transform;
		// GUIItem passes its click up through its parents to the first GUIItemsManager, so
		// parenting to the pop-up decides which manager handles it.
		tItem.AddComponent<GUIItem>();
		return tItem;
	}
}
