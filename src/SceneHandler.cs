/*
 * Switches between the main menu, level select and play screens by activating one of three root
 * objects and calling that screen's onStart. On first launch it stores a purchase status of
 * "false" before opening the main menu.
 */
using UnityEngine;

//this class is responsible for changing scenes
public class SceneHandler : MonoBehaviour
{
	public GameObject _MainScene;
	public GameObject _LevelScene;
	public GameObject _PlayScene;
	public GameObject _GUIText;
	
	public MainMenu _OS_MainMenu;
	public LevelMenu _OS_LevelMenu;
	public GameManager _OS_GameManager;
	
	public Texture2D _OnLoading;
	
	void Start () 
	{
		_MainScene.SetActive(false);
		_LevelScene.SetActive(false);
		_PlayScene.SetActive(false);
		// GetInt returns 0 for a missing key, which marks the first run.
		if(PlayerPrefs.GetInt("firstTime")==0)
		{
			PlayerPrefs.SetString("PurchaseStatus","false");
			PlayerPrefs.SetInt("firstTime",1);
		}
		LoadScene(0);
	}
	
	public void LoadScene(int SceneNo)
	{
		// Each case activates its root before calling onStart; other numbers change nothing. GUI
		// text is shown only on the play screen.
		switch(SceneNo)
		{
			case 0:
				_MainScene.SetActive(true);
				_OS_MainMenu.onStart();
				_LevelScene.SetActive(false);
				_PlayScene.SetActive(false);
				_GUIText.SetActive(false);
				break;
			
			case 1:
				_MainScene.SetActive(false);
				_LevelScene.SetActive(true);
				_OS_LevelMenu.onStart();
				_PlayScene.SetActive(false);
				_GUIText.SetActive(false);
				break;
			
			case 2:
				_MainScene.SetActive(false);
				_LevelScene.SetActive(false);
				_PlayScene.SetActive(true);
				_OS_GameManager.onStart();	
					_GUIText.SetActive(true);			
				break;
		}
	}
}
