/// <summary>
/// Screen numbers for SceneHandler.LoadScene.
/// </summary>
public static class eLevels
{
	// the level select
	public const int LOCKINGMECHANISM = 1;
}
