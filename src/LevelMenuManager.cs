using UnityEngine;

/// <summary>
/// Holds the level picked in the level select until the play screen starts it.
/// </summary>
public class LevelMenuManager : MonoBehaviour
{
	public int _levelTobeLoaded = 1;

	public void UpdateLvlNumber(int level)
	{
		_levelTobeLoaded = level;
	}
}
