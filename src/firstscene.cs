using UnityEngine;


public class firstscene : MonoBehaviour
{

	public AudioClip sound_click;
	private AudioSource source;

	// Use this for initialization
	void Start()
	{
		source = GetComponent<AudioSource>();
	}

	public void OnStart()
	{
		// When speakerHit is set, sound is off and the click is skipped.
		if(!speakerAndMusicController.speakerHit)
		{
			source.PlayOneShot(sound_click);
		}
		// Index 1 is also what the end screen's replay loads.
		Application.LoadLevel(1);

	}

	// Update is called once per frame
	void Update()
	{

	}
}
