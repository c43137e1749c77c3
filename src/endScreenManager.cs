/*
 * Runs the end screen: preloads an interstitial ad, plays a congratulation sound, and its buttons
 * reload scene 1 or open an external page.
 */
using UnityEngine;


public class endScreenManager : MonoBehaviour {

	public AudioClip sound_click,sound_navigation,congrats_sound;

	private AudioSource source;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>();
		AdmobAd.Instance().LoadInterstitialAd();
		// Sounds play only while the static speakerHit flag is false, so it acts as mute.
		if(!speakerAndMusicController.speakerHit)
		{
			source.PlayOneShot(congrats_sound);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void onPlayAgain()
	{
		if(!speakerAndMusicController.speakerHit)
		{
		source.PlayOneShot(sound_click);
		}
		Application.LoadLevel(1);
	}

	public void onMoreActivities()
	{
		if(!speakerAndMusicController.speakerHit)
		{
		source.PlayOneShot(sound_navigation);
		}
		Application.OpenURL("http://www.learning-games.example/math/");
	}
}
