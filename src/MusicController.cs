/*
 * Keeps a single music object alive across scene loads, destroying later duplicates, and plays or
 * stops its AudioSource depending on speakerAndMusicController.music_hit when a "Music" object
 * exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicController : MonoBehaviour {

	public static AudioClip NewMusic = null;
	public static AudioSource source;

	public static MusicController instance = null;

	public static MusicController Instance {
		get { return instance; }
	}

	public void Awake() {



		source = GetComponent<AudioSource> ();
		if (instance != null && instance != this) {
			
			Destroy(this.gameObject);
			return;
		}
		else
		{		
			instance = this;
		}

		GameObject go_Music = GameObject.Find ("Music");
		if (go_Music) {


			if (!speakerAndMusicController.music_hit) {
				source.Play ();
			} else {
				source.Stop ();
			}


		}

		// Duplicates return earlier, so only the singleton instance is kept across scene changes.
		DontDestroyOnLoad(this.gameObject);
		
		

	}
	



}
