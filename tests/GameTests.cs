/*
 * Drives the game through key presses, clicks and fixed-step frames, then checks the loaded level,
 * the pause and sound flags, button visibility, camera pose and dialogue captions, mostly through
 * the text of Player.State(). The helpers feed one input and then run exactly one frame of
 * Player.Dt, so the game reads that input before the next assertion. Played counts the clips
 * recorded on Player.audio. Tests set AudioTalk.LastLineTime to DateTime.MinValue whenever the
 * next line must not be held back by the gap between lines.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the game as the example does: its levels, frames on the stand-in engine, keys and clicks.
/// </summary>
public class GameTests {

	/// <summary>
	/// A fresh start of the player, with the statics that one test leaves set as a new process has them.
	/// </summary>
	public GameTests() {
		// These statics outlive a test, so each test resets them; a last line time of MinValue
		// lets the first line play at once.
		Game.GameOver = false;
		AudioTalk.LastLineTime = DateTime.MinValue;
		Player.Start();
	}

	static void Frames(float seconds) {
		// The frame count is seconds over Dt rounded to the nearest whole number, so a quotient
		// like 4.9999 still runs 5 frames.
		for (int i = 0; i < Math.Round(seconds / Player.Dt); i++) {
			Engine.Frame(Player.Dt);
		}
	}

	static void Key(KeyCode key) {
		Input.Press(key);
		Engine.Frame(Player.Dt);
	}

	static void Click(float x, float y) {
		Input.Click(x, y);
		Engine.Frame(Player.Dt);
	}

	static int Played() {
		return Player.audio.played.Count;
	}

	[Fact]
	public void KeysStartLeaveAndQuit() {
		Key(KeyCode.Return);
		Assert.Equal("Game", Application.loadedLevelName);
		// Backspace leaves Game for StartScreen, and a second Backspace on StartScreen quits.
		Key(KeyCode.Backspace);
		Assert.Equal("StartScreen", Application.loadedLevelName);
		Assert.False(Engine.quit);
		Key(KeyCode.Backspace);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ReturnPausesAndResumesLeavingSoundAsItIs() {
		Key(KeyCode.Return);
		Key(KeyCode.Return);
		Assert.Contains("paused=True sound=True pause=hidden resume=shown", Player.State());
		Key(KeyCode.Return);
		Assert.Contains("paused=False sound=True pause=shown resume=hidden", Player.State());
		// The button pauses the running game and turns sound off, so the Return that follows
		// resumes play with sound still off.
		Click(700, 550);
		Key(KeyCode.Return);
		Assert.Contains("paused=False sound=False pause=shown resume=hidden", Player.State());
	}

	[Fact]
	public void PauseAndResumeButtonsSwitchSoundAndOnlyTheRightQuarterAnswers() {
		Key(KeyCode.Return);
		Click(700, 550);
		Assert.Contains("paused=True sound=False pause=hidden resume=shown", Player.State());
		AudioTalk.Current.Boom();
		Frames(0.1f);
		// While sound is off, Boom records no clip.
		Assert.Equal(0, Played());
		Click(700, 550);
		Assert.Contains("paused=False sound=True pause=shown resume=hidden", Player.State());
		AudioTalk.Current.Boom();
		Frames(0.1f);
		Assert.Equal(1, Played());
		Game game = Game.Current;
		Click(600, 450);
		Click(400, 300);
		// Clicks at these two points while playing leave the same Game instance, so neither one
		// reloaded the level.
		Assert.Same(game, Game.Current);
	}

	[Fact]
	public void PlayAndRestartFromPauseLoadAFreshGame() {
		Click(700, 300);
		Assert.Equal("Game", Application.loadedLevelName);
		Game game = Game.Current;
		Click(700, 550);
		// This click on the paused screen restarts the level, which gives a new Game with pause
		// and sound reset.
		Click(640, 450);
		Assert.NotSame(game, Game.Current);
		Assert.Contains("Game paused=False sound=True pause=shown", Player.State());
	}

	[Fact]
	public void GameOverHidesPauseAndResumeAndOpensTheWholeScreen() {
		Key(KeyCode.Return);
		Game game = Game.Current;
		Game.GameOver = true;
		Frames(0.1f);
		Assert.Contains("pause=hidden resume=hidden", Player.State());
		Click(700, 550);
		// Once the game is over, a click on the pause spot does not pause.
		Assert.False(Game.Paused);
		Click(400, 300);
		Assert.NotSame(game, Game.Current);
		Assert.False(Game.GameOver);
		Assert.Contains("pause=shown", Player.State());
	}

	[Fact]
	public void CameraShakesThenRestsAtItsPlace() {
		Key(KeyCode.Return);
		CameraEffects.Current.Shake(0.1f);
		Frames(0.2f);
		Assert.NotEqual("(0.00, 0.00, -10.00)", Player.cam.transform.position.ToString());
		Frames(0.4f);
		// The shake ends within 0.6 s, and the camera comes back exactly to its rest pose.
		Assert.Equal("(0.00, 0.00, -10.00)", Player.cam.transform.position.ToString());
		Assert.Equal(Quaternion.identity, Player.cam.transform.rotation);
	}

	[Fact]
	public void ALineShowsItsCaptionAndSpeakerForItsClip() {
		Key(KeyCode.Return);
		AudioTalk.Current.Boom();
		Frames(1.4f);
		Assert.Contains("caption=\"Boom!\" shown captain=shown AnimStatus=0 monkey=hidden played=Captain_Boom", Player.State());
		Frames(0.2f);
		// The Boom caption is still up at 1.4 s and gone by 1.6 s.
		Assert.Contains("caption=\"Boom!\" hidden captain=hidden", Player.State());
		AudioTalk.LastLineTime = DateTime.MinValue;
		AudioTalk.Current.Yeehaa();
		Frames(0.1f);
		Assert.Contains("AnimStatus=1 monkey=hidden played=Captain_Yeehaa", Player.State());
		Frames(1.5f);
		AudioTalk.LastLineTime = DateTime.MinValue;
		AudioTalk.Current.MonkeyHuhuhaha();
		Frames(0.1f);
		Assert.Contains("caption=\"Huhuhaha!\" shown captain=hidden AnimStatus=1 monkey=shown played=Monkey_Huhuhaha", Player.State());
	}

	[Fact]
	public void TheGapDropsLinesUnlessForced() {
		Key(KeyCode.Return);
		AudioTalk.Current.Boom();
		Frames(0.1f);
		AudioTalk.LastLineTime = DateTime.MinValue;
		AudioTalk.Current.EatThat();
		Frames(1.5f);
		// Boom's clip is still playing at 0.1 s, and EatThat adds no clip even though the gap was
		// cleared.
		Assert.Equal(1, Played());
		AudioTalk.LastLineTime = DateTime.Now.AddSeconds(-3.2);
		AudioTalk.Current.EatThat();
		Frames(0.1f);
		Assert.Equal(1, Played());
		AudioTalk.LastLineTime = DateTime.Now.AddSeconds(-5.1);
		AudioTalk.Current.EatThat();
		Frames(1.6f);
		// A line marked 3.2 s ago holds the next line back, but one marked 5.1 s ago does not.
		Assert.Equal(2, Played());
		AudioTalk.LastLineTime = DateTime.MinValue;
		Game.AudioEnabled = false;
		AudioTalk.Current.EatThat();
		Frames(0.1f);
		Assert.Equal(2, Played());
		Game.AudioEnabled = true;
		AudioTalk.LastLineTime = DateTime.Now;
		AudioTalk.Current.HelloMonkey(false);
		Frames(0.1f);
		// HelloMonkey(false) plays even though a line was marked just now.
		Assert.Equal(3, Played());
	}

	[Fact]
	public void SequencesPlayTheCaptainThenTheMonkey() {
		Key(KeyCode.Return);
		Sequence(AudioTalk.Current.MonkeyVisible, "Hello Monkey!", "Uuu aa!");
		Sequence(AudioTalk.Current.SequenceMonkeyReturnToBase, "Monkey! Return to base!", "Uu! Aa!");
	}

	/// <summary>
	/// Checks that the captain's caption shows at once and is hidden by 2.2 s, and that the
	/// monkey's caption shows 0.2 s after that; the last 1.6 s of frames let the monkey's line end.
	/// </summary>
	static void Sequence(Action start, string captainLine, string monkeyLine) {
		start();
		Frames(0.1f);
		Assert.Contains("caption=\"" + captainLine + "\" shown captain=shown", Player.State());
		Frames(2.1f);
		Assert.Contains("caption=\"" + captainLine + "\" hidden", Player.State());
		Frames(0.2f);
		Assert.Contains("caption=\"" + monkeyLine + "\" shown captain=hidden AnimStatus=0 monkey=shown", Player.State());
		Frames(1.6f);
	}
}
