/*
 * Keeps sound and music toggles as static flags so they survive scene loads, and swaps the toggle
 * buttons' sprites to show them. Awake restores the off sprites from the flags; each click flips a
 * flag, and the music toggle then calls Awake on the MusicController found on the object named
 * Music.
 */
using UnityEngine;

public class speakerAndMusicController : MonoBehaviour {
	//sound on off 
	public GameObject speakerButton;
	/// <summary>
	/// True means sound effects are muted; objectScript checks it before each PlayOneShot.
	/// </summary>
	public static bool speakerHit;
	public Sprite wrong_speaker;
	public Sprite right_speaker;

	//music on off
	public static bool music_hit;
	public Sprite wrong_music;
	public Sprite right_music;
	public GameObject musicButton;
	MusicController musicplay;
	public AudioClip sound_mouseClick;
	AudioSource source;
	
	void Awake () {
		Debug.Log ("stop wrong sym" + music_hit);
		source = GetComponent <AudioSource> ();
		if (speakerHit) {
			speakerButton.gameObject.GetComponent<UnityEngine.UI.Image> ().sprite = wrong_speaker;
		}
		if (music_hit) {
			musicButton.gameObject.GetComponent<UnityEngine.UI.Image> ().sprite = wrong_music;
		}
	}
	public void onSpeakerClicked(GameObject button){
		speakerButton = button;
		if (speakerHit == false) {
			// The click plays before muting, so turning sound off is audible but turning it back
			// on is silent.
			source.PlayOneShot(sound_mouseClick,1f);
			button.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = wrong_speaker;
			speakerHit = true;
		} else {
			button.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = right_speaker;
			speakerHit = false;
		}
	}
	public void onMusicClicked(GameObject button){
		musicButton = button;
		// The click sound follows the speaker flag, not the music flag.
		if (speakerHit == false) {
			source.PlayOneShot(sound_mouseClick,1f);

		}
		if (music_hit == false) {
			button.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = wrong_music;
			music_hit = true;
			Debug.Log("stop wrong sym");
			musicplay = GameObject.Find("Music").GetComponent <MusicController> ();
			musicplay.Awake ();
		} else {
			Debug.Log("stop right sym");
			button.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = right_music;
			music_hit = false;
			musicplay = GameObject.Find("Music").GetComponent <MusicController> ();
			musicplay.Awake();
		}
	}
}
