/// <summary>
/// Defines a no-argument callback type and four numbered action states.
/// </summary>
public delegate void CrossPromotionCallBack();

public enum ActionState
{
	ActionNotRunning = 0,
	ActionRun = 1,
	ActionPause = 2,
	ActionComplete = 3,
}
