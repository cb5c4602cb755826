/// <summary>
/// State of a level: played, or paused behind the want-to-quit pop-up.
/// </summary>
public enum _eState
{
	Play,
	Pause,
}
