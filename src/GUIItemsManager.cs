using UnityEngine;

/// <summary>
/// A screen made of GUIItems. Init makes it the ScreenManager's current screen; its items hand
/// their clicks to OnSelectedEvent.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	public ScreenManager _screenManager;

	public void Init()
	{
		// A prefab's copy holds no scene reference, so the ScreenManager is looked up.
		if(_screenManager == null)
		{
			_screenManager = FindObjectOfType<ScreenManager>();
		}
		if(_screenManager.mcurGUIItemsManager != null)
		{
			_screenManager.userdata = _screenManager.mcurGUIItemsManager.gameObject.name;
		}
		_screenManager.mcurGUIItemsManager = this;
	}

	public virtual void OnSelectedEvent(GUIItem item)
	{
	}
}
