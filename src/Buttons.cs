/*
 * Handles menu and in-game controls each frame. Keyboard keys switch scenes and toggle pause,
 * while left clicks raycast into 2D colliders and run the action of the BaseButton they hit. It
 * also swaps which of the pause and resume sprites is visible, and hides both once Game.GameOver
 * turns true.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {

	public SpriteRenderer btnPause;
	GameObject btnPlayAgain;
	public SpriteRenderer btnResume;
	/// <summary>
	/// Makes the game-over hiding run only once.
	/// </summary>
	bool gameOver;

	void Start() {
		gameOver = false;
	}

	void Update() {
		if (!gameOver && Game.GameOver) {
			Util.SetGOInvisible(btnPause.gameObject);
			Util.SetGOInvisible(btnResume.gameObject);
			gameOver = true;
		}

		if (Input.GetKeyDown(KeyCode.Backspace)) {
			if (Application.loadedLevelName == "Game") {
				Application.LoadLevel("StartScreen");
			} else if (Application.loadedLevelName == "StartScreen") {
				Application.Quit();
			}
		}
		if (Input.GetKeyDown(KeyCode.Return)) {
			if (Application.loadedLevelName == "Game") {
				if (Game.Paused) {
					Game.Resume();
					Util.SetGOInvisible(btnResume.gameObject);
					Util.SetGOVisible(btnPause.gameObject);

				} else {
					Game.Current.Pause();
					Util.SetGOInvisible(btnPause.gameObject);
					Util.SetGOVisible(btnResume.gameObject);
				}
			} else if (Application.loadedLevelName == "StartScreen") {
				Application.LoadLevel("Game");
			}
		}
		if (Input.GetMouseButtonDown(0)) {
			// Clicks count only after game over or in the rightmost quarter of the screen. With
			// integer division, a 1000 px screen gives 250 * 3 = 750, so x must exceed 750.
			if (Game.GameOver || Input.mousePosition.x > (Screen.width/4 * 3)) {
				// A zero direction tests only the clicked point, returning the collider under the
				// cursor.
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
				if (hit.collider != null) {
					BaseButton button = hit.collider.GetComponent<BaseButton>();
					if (button != null) {
						switch (button.ButtonType) {
							case EButton.PLAY:
								Application.LoadLevel("Game");
								break;
							case EButton.RESTART: {
								Application.LoadLevelAsync("Game");
								break;
							}
							case EButton.RESTART_PAUSE: {
								StartCoroutine(Game.Current.LoadProgress());
								break;
							}
							case EButton.PAUSE: {
								Game.Current.Pause();
								// Unlike the Return key, the pause button also clears
								// Game.AudioEnabled, so AudioTalk.Playing drops every line until
								// the resume button sets it again.
								Game.AudioEnabled = false;
								Util.SetGOInvisible(btnPause.gameObject);
								Util.SetGOVisible(btnResume.gameObject);
								break;
							}
							case EButton.RESUME: {
								Game.Resume();
								Game.AudioEnabled = true;
								Util.SetGOInvisible(btnResume.gameObject);
								Util.SetGOVisible(btnPause.gameObject);
								break;
							}
						}
					}
				}
			}
		}
	}

}
