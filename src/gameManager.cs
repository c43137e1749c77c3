/*
 * Builds one sorting problem: at start it hides the template object, shuffles the indices 0 to 11
 * once and spawns a clone for the item at shuffledArray1[currentProblem], setting its sprite, name
 * and matter category. The three item arrays are read at that same shuffled index. Home, help and
 * close handlers play a sound unless muted, then change scene or toggle the help popup.
 */
using UnityEngine;

public class gameManager : MonoBehaviour
{
	/// <summary>
	/// Index i in this array, matter_values and elementsArr must describe the same item.
	/// </summary>
	string[] elements_values = { "pen", "ball", "book", "hat", "water", "juice",
		"milk","tea","Helium","watervapour","Air","nitrogen"};
	string[] matter_values = { "solid", "solid", "solid", "solid", "liquid", "liquid",
		"liquid", "liquid", "gasses", "gasses", "gasses", "gasses" };
	public Sprite[] elementsArr;
	/// <summary>
	/// Sized 12 to match the item arrays; shufflingArray writes len entries, so len must not exceed
	/// 12.
	/// </summary>
	int[] _array = new int[12];
	int[] _shuffledArray = new int[12];
	public GameObject object1;
	private int[] shuffledArray1;
	public int currentProblem;
	private GameObject clone;
	float objxpos = -5.84f;
	float objypos = 4.12f;
	//POPUP - HELP
	public GameObject help_mc;
	public bool helpset;

	public AudioClip sound_click, sound_alert, sound_right, sound_wrong;

	private AudioSource source;

	// Use this for initialization
	void Start()
	{
		source = GetComponent<AudioSource>();
		object1.SetActive(false);
		shuffledArray1 = shufflingArray(elements_values.Length);
		for (int a = 0; a < shuffledArray1.Length; a++)
		{
			Debug.Log("shuffledArray1elemnts"+ shuffledArray1[a]);
		}
		// initialization reads shuffledArray1, so it must run after the shuffle above.
		initialization();
	}

	public void initialization()
	{
		#region spawn object
		clone = Instantiate(object1, new Vector3(objxpos, objypos, 0), Quaternion.identity) as GameObject;
		clone.SetActive(true);
		Debug.Log("shuffledArray1......." + shuffledArray1[currentProblem]);

		clone.GetComponent<SpriteRenderer>().sprite = elementsArr[shuffledArray1[currentProblem]];
		clone.GetComponent<objectScript>().value = elements_values[shuffledArray1[currentProblem]];
		clone.GetComponent<objectScript>().matter_value = matter_values[shuffledArray1[currentProblem]];


		#endregion
	}


	#region OnButtonsClick
	public void onHome()
	{
		if(!speakerAndMusicController.speakerHit)
		{
		source.PlayOneShot(sound_click);
		}
		Application.LoadLevel(0);
	}


	public void onHelp()
	{
		if(!speakerAndMusicController.speakerHit)
		{
		source.PlayOneShot(sound_alert);
		}
		helpset = true;
		help_mc.SetActive(true);
	}

	public void onClose()
	{
		if(!speakerAndMusicController.speakerHit)
		{
		source.PlayOneShot(sound_alert);
		}
		helpset = false;
		help_mc.SetActive(false);
	}
	#endregion

	// Update is called once per frame
	void Update()
	{

	}

	#region user defined functions
	int[] shufflingArray(int len)
	{
		for (int i = 0; i < len; i++)
		{
			_array[i] = i;
		}

		// Assigns the same array rather than a copy, so the shuffle below reorders _array in
		// place.
		_shuffledArray = _array;

		for (int i = 0; i < _shuffledArray.Length; i++)
		{
			// Random.Range with ints excludes the max, giving 0 to 11; e.g. i=0, random=7 swaps
			// the values at slots 0 and 7.
			int random = Random.Range(0, _shuffledArray.Length);
			int temp = _shuffledArray[i];
			_shuffledArray[i] = _shuffledArray[random];
			_shuffledArray[random] = temp;

		}

		return _shuffledArray;
	}
	#endregion
}
