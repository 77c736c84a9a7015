using UnityEngine;
using System.Collections;

/// <summary>
/// The state of a game. The statics outlive a level load, so each new Game level sets them anew.
/// </summary>
public class Game : MonoBehaviour {

	public static Game Current;
	public static bool GameOver;
	public static bool Paused;
	public static bool AudioEnabled = true;

	void Awake() {
		Current = this;
		GameOver = false;
		Paused = false;
		AudioEnabled = true;
	}

	public void Pause() {
		Paused = true;
	}

	public static void Resume() {
		Paused = false;
	}

	/// <summary>
	/// Leaves the pause and loads a fresh Game level.
	/// </summary>
	public IEnumerator LoadProgress() {
		Resume();
		yield return Application.LoadLevelAsync("Game");
	}
}
