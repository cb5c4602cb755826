using UnityEngine;

/// <summary>
/// Shows one screen at a time. userdata holds the name of the screen shown before the current one.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public GUIItemsManager[] _Screens = new GUIItemsManager[0];
	public GUIItemsManager mcurGUIItemsManager;
	public string userdata;

	/// <summary>
	/// Hides the current screen and shows the one of that name; with none of that name, no other
	/// shows.
	/// </summary>
	public void LoadScreen(string name)
	{
		if(mcurGUIItemsManager != null)
		{
			mcurGUIItemsManager.gameObject.SetActive(false);
		}
		foreach(GUIItemsManager tScreen in _Screens)
		{
			if(tScreen.gameObject.name == name)
			{
				tScreen.gameObject.SetActive(true);
				mcurGUIItemsManager = tScreen;
				return;
			}
		}
	}
}
