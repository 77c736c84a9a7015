/// <summary>
/// What a BaseButton does when it is clicked.
/// </summary>
public enum EButton {
	PLAY,
	RESTART,
	RESTART_PAUSE,
	PAUSE,
	RESUME
}
