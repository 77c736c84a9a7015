/*
 * Plays short spoken lines for a captain and a monkey. Each public line method writes the caption
 * into gui, sets the captain's AnimStatus when the captain speaks, and starts the Playing
 * coroutine with the clip and the speaker's sprite object. Playing owns the shared playing flag,
 * the line counter and the speaker, and gates lines through the static LastLineTime cooldown. Most
 * methods skip while a line is already playing; the ones that take enabledTime can be forced by
 * passing false, which also bypasses the cooldown. The two sequence coroutines chain a captain
 * line with a forced monkey reply.
 */
using UnityEngine;
using System.Collections;

public class AudioTalk : MonoBehaviour {

	/// <summary>
	/// Set in Awake. The line methods read clips, the animator and the AudioSource through it, so
	/// with a second instance they would use whichever one woke last.
	/// </summary>
	public static AudioTalk Current;

	public AudioClip Captain_Boom;
	public AudioClip Captain_DoYouLikeThat;
	public AudioClip Captain_EatIt;
	public AudioClip Captain_EatThat;
	public AudioClip Captain_GotIt;
	public AudioClip Captain_Growl;
	public AudioClip Captain_HaHaHaaa;
	public AudioClip Captain_HelloMonkey;
	public AudioClip Captain_Help;
	public AudioClip Captain_ILoveIt;
	public AudioClip Captain_ImJustKidding;
	public AudioClip Captain_MonkeyReturnToBaseNow;
	public AudioClip Captain_OkLetsRock;
	public AudioClip Captain_Stop;
	public AudioClip Captain_Wou;
	public AudioClip Captain_Yeehaa;

	public AudioClip Monkey_Huhuhaha;
	public AudioClip Monkey_LittleAngry;
	public AudioClip Monkey_OK;

	/// <summary>
	/// Taken from talkCaptain's Animator in Awake, so it is hidden from the Inspector.
	/// </summary>
	[HideInInspector]
	public Animator captainAnimator;
	/// <summary>
	/// Playing turns these objects' Renderers on as the talking sprite. Each must have a Renderer,
	/// and talkCaptain also needs an Animator for Awake.
	/// </summary>
	public GameObject talkCaptain;
	public GameObject talkMonkey;

	private const string sOkLetsRock = "OK, Let's Rock!";
	private const string sYeehaa = "Yeehaa!";
	private const string sDoYouLikeThat = "Do you like that?";
	private const string sBoom = "Boom!";
	private const string sHahahaaa = "HaHahaaa!";
	private const string sEatThat = "Eat that!";
	private const string sGotIt = "Got it!";
	private const string sEatIt = "Eat it!";
	private const string sImJustKidding = "I'm just Kidding!";
	private const string sStop = "Stop!";
	private const string sHelloMonkey = "Hello Monkey!";
	private const string sMonkeyReturnToBaseNow = "Monkey! Return to base!";
	private const string sWou = "Wou...";
	private const string sMonkeyHuhuhaha = "Huhuhaha!";
	private const string sMonkeyOK = "Uuu aa!";
	private const string sMonkeyLittleAngry = "Uu! Aa!";
	/// <summary>
	/// True from the start of a line until the last started line ends; the callers check it to skip
	/// their own lines.
	/// </summary>
	private bool playing;
	/// <summary>
	/// Counts started lines; each Playing run keeps its own number to tell whether a later line has
	/// begun.
	/// </summary>
	private int line;
	/// <summary>
	/// Object of the most recently started line.
	/// </summary>
	private GameObject speaker;
	public GUIText gui;

	/// <summary>
	/// Start time of the last line, shared by all instances. It begins at DateTime.MinValue, so the
	/// first line always passes the 5000 ms cooldown.
	/// </summary>
	public static System.DateTime LastLineTime;

	private void Awake() {
		Current = this;
		captainAnimator = talkCaptain.GetComponent<Animator>();
		captainAnimator.SetInteger("AnimStatus", 0); // Idle
	}

	public void OkLetsRock() {
		StartCoroutine(OkLetsRockC());
	}
	/// <summary>
	/// The check and the start happen on this coroutine's first step, then it yields once and ends;
	/// Boom and the later lines do the same work without a wrapper.
	/// </summary>
	IEnumerator OkLetsRockC() {
		if (!playing) {
			gui.text = sOkLetsRock;
			Current.captainAnimator.SetInteger("AnimStatus", 0); // Idle
			StartCoroutine(Playing(Current.GetComponent<AudioSource> (), Current.Captain_OkLetsRock, gui, Current.talkCaptain, true));
		}
		yield return null;
	}


	public void Yeehaa() {
		StartCoroutine(YeehaaC());
	}
	IEnumerator YeehaaC() {
		if (!playing) {
			gui.text = sYeehaa;
			Current.captainAnimator.SetInteger("AnimStatus", 1); // Evil
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Captain_Yeehaa, gui, Current.talkCaptain, true));
		}
		yield return null;
	}
	
	public void DoYouLikeThat() {
		StartCoroutine(DoYouLikeThatC());
	}
	IEnumerator DoYouLikeThatC() {
		if (!playing) {
			gui.text = sDoYouLikeThat;
			Current.captainAnimator.SetInteger("AnimStatus", 0); // Idle
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Captain_DoYouLikeThat, gui, Current.talkCaptain, true));
		}
		yield return null;
	}
	
	public void Boom() {
		if (!playing) {
			gui.text = sBoom;
			Current.captainAnimator.SetInteger("AnimStatus", 0); // Idle
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Captain_Boom, gui, Current.talkCaptain, true));
		}
	}
	
	public void Hahahaaa() {
		StartCoroutine(HahahaaaC());
	}
	IEnumerator HahahaaaC() {
		if (!playing) {
			gui.text = sHahahaaa;
			Current.captainAnimator.SetInteger("AnimStatus", 1); // Evil
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Captain_HaHaHaaa, gui, Current.talkCaptain, true));
		}
		yield return null;
	}
	
	public void EatThat() {
		if (!playing) {
			gui.text = sEatThat;
			Current.captainAnimator.SetInteger("AnimStatus", 0); // Idle
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Captain_EatThat, gui, Current.talkCaptain, true));
		}
	}
	
	public void GotIt() {
		if (!playing) {
			gui.text = sGotIt;
			Current.captainAnimator.SetInteger("AnimStatus", 0); // Idle
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Captain_GotIt, gui, Current.talkCaptain, true));
		}
	}

	public void EatIt() {
		if (!playing) {
			gui.text = sEatIt;
			Current.captainAnimator.SetInteger("AnimStatus", 0); // Idle
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Captain_EatIt, gui, Current.talkCaptain, true));
		}
	}
	
	public void ImJustKidding() {
		if (!playing) {
			gui.text = sImJustKidding;
			Current.captainAnimator.SetInteger("AnimStatus", 0); // Idle
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Captain_ImJustKidding, gui, Current.talkCaptain, true));
		}
	}

	public void Stop() {
		if (!playing) {
			gui.text = sStop;
			Current.captainAnimator.SetInteger("AnimStatus", 0); // Idle
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Captain_Stop, gui, Current.talkCaptain, true));
		}
	}

	/// <summary>
	/// With enabledTime false the line is forced: it starts even while another line plays, and
	/// Playing skips the 5000 ms cooldown for it.
	/// </summary>
	public void HelloMonkey(bool enabledTime) {
		if (!playing || !enabledTime) {
			gui.text = sHelloMonkey;
			Current.captainAnimator.SetInteger("AnimStatus", 0); // Idle
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Captain_HelloMonkey, gui, Current.talkCaptain, enabledTime));
		}
	}

	public void MonkeyReturnToBaseNow(bool enabledTime) {
		if (!playing || !enabledTime) {
			gui.text = sMonkeyReturnToBaseNow;
			Current.captainAnimator.SetInteger("AnimStatus", 0); // Idle
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Captain_MonkeyReturnToBaseNow, gui, Current.talkCaptain, enabledTime));
		}
	}

	public void Wou() {
		if (!playing) {
			gui.text = sWou;
			Current.captainAnimator.SetInteger("AnimStatus", 0); // Idle
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Captain_Wou, gui, Current.talkCaptain, true));
		}
	}

	/// <summary>
	/// Monkey lines leave the captain's animator untouched and show talkMonkey instead.
	/// </summary>
	public void MonkeyHuhuhaha() {
		if (!playing) {
			gui.text = sMonkeyHuhuhaha;
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Monkey_Huhuhaha, gui, Current.talkMonkey, true));
		}
	}

	public void MonkeyOK(bool enabledTime) {
		if (!playing || !enabledTime) {
			gui.text = sMonkeyOK;
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Monkey_OK, gui, Current.talkMonkey, enabledTime));
		}
	}

	public void MonkeyLittleAngry(bool enabledTime) {
		if (!playing || !enabledTime) {
			gui.text = sMonkeyLittleAngry;
			StartCoroutine(Playing(Current.GetComponent<AudioSource>(), Current.Monkey_LittleAngry, gui, Current.talkMonkey, enabledTime));
		}
	}

	/// <summary>
	/// Only the start of the sequence is gated by playing; its two lines are forced, so they still
	/// play if another line starts in between.
	/// </summary>
	public void MonkeyVisible() {
		if (!playing) {
			StartCoroutine(CoroutineMonkeyVisible());
		}
	}

	/// <summary>
	/// Not gated, so its forced lines interrupt any line that is playing.
	/// </summary>
	public void SequenceMonkeyReturnToBase() {
		StartCoroutine(CoroutineMonkeyReturnToBase());
	}
	
	/// <summary>
	/// Shows the caption and the speaker's talking sprite for the length of the clip, then hides
	/// both. While a line is playing, the callers skip their own lines. A forced line can start
	/// while another plays: then only the end of the last line started hides the caption and clears
	/// playing, and the earlier line hides its sprite only if the last line has another speaker.
	/// </summary>
	public IEnumerator Playing(AudioSource audio, AudioClip clip, GUIText gui, GameObject obj, bool enabledTime) {
		yield return new WaitForSeconds(0.02f);
		if (audio == null) { yield break; }
		// Drops the line when audio is off, or when the line is not forced and less than 5000 ms
		// have passed since LastLineTime; for example, a line asked for 3 s after the last one is
		// skipped unless enabledTime is false. A dropped line changes neither playing nor the
		// sprites.
		if (!Game.AudioEnabled || ((System.DateTime.Now - LastLineTime).TotalMilliseconds < 5000 && enabledTime)) { yield break; }
		playing = true;
		// Example: line A gets mine = 1, then a forced line B starts before A ends and gets 2.
		// When A's clip ends, 1 != 2, so A leaves the caption and playing to B.
		int mine = ++line;
		speaker = obj;
		// Stamped at the start rather than the end, so the cooldown counts from when the line
		// began; a 2 s clip leaves only 3 s of cooldown after it finishes.
		LastLineTime = System.DateTime.Now;
		audio.PlayOneShot(clip);
		gui.enabled = true;
		obj.GetComponent<Renderer>().enabled = true;
		// WaitForSeconds counts scaled game time, so this wait stretches if Time.timeScale is
		// lowered.
		yield return new WaitForSeconds(clip.length);
		if (mine == line || obj != speaker) {
			obj.GetComponent<Renderer>().enabled = false;
		}
		if (mine == line) {
			gui.enabled = false;
			playing = false;
		}
	}

	public IEnumerator CoroutineMonkeyVisible() {
		HelloMonkey(false);
		// Waits for the captain's clip plus 0.8 s before the monkey replies. The reply is forced,
		// so the cooldown started by the captain's line does not drop it.
		yield return new WaitForSeconds(Current.Captain_HelloMonkey.length + 0.8f);
		MonkeyOK(false);
	}

	public IEnumerator CoroutineMonkeyReturnToBase() {
		MonkeyReturnToBaseNow(false);
		// Same pattern: the captain's order, a 0.8 s gap after it, then the forced angry reply.
		yield return new WaitForSeconds(Current.Captain_MonkeyReturnToBaseNow.length + 0.8f);
		MonkeyLittleAngry(false);
	}
}
