using UnityEngine;

public class beakerScript : MonoBehaviour {
	bool hit;
	public GameObject[] colliderObjs;
	Rigidbody2D rb;
	GameObject movingobj;
	/// <summary>
	/// These match the matter_value names gameManager assigns, including the spelling "gasses".
	/// </summary>
	string[] tagsnames = { "solid", "liquid", "gasses" };
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}
}
