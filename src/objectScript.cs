/*
 * Lets the player drag a sprite and drop it onto an area whose tag matches matter_value. Mouse
 * down records the start position and a grab offset, drag moves the sprite with the pointer, and
 * mouse up shows a right or wrong animation, sending a wrong drop back to orgPos. Collision
 * callbacks set hit and colliderobj while the sprite touches the matching area, and while hit
 * Update lowers it each frame. When it rests on something tagged base or Finish after release,
 * OnCollisionStay2D tags it Finish and calls gotonextquestion to nudge it into place, play the
 * right sound and advance gameIns.
 */
using UnityEngine;
using System.Collections;

public class objectScript : MonoBehaviour {
	public string value;
	public string matter_value;
	private Vector3 screenPosition;
	private Vector3 offset;
	public Vector3 orgPos;
	public gameManager gameIns;
	public bool hit;
	public AudioClip sound_right;
	public AudioClip sound_wrong;
	AudioSource source;
	public GameObject right_anim;
	public GameObject wrong_anim;
	bool mouseup;
	GameObject colliderobj;
	Vector3 temp;

	void Start () {
		source = GetComponent <AudioSource> ();
		right_anim.gameObject.SetActive (false);
		wrong_anim.gameObject.SetActive (false);
	}
	
	void Update () {
		// Moves 0.025 world units down per frame, so the fall speed depends on frame rate;
		// colliderobj is the matching area recorded in OnCollisionEnter2D.
		if (hit && colliderobj!=null && colliderobj.gameObject.tag!="base") {
			gameObject.transform.position = gameObject.transform.position + new Vector3 (0, -.025f, 0);
		}
	}
	void OnMouseDown(){
		// orgPos is taken before the guard, so even an ignored click resets the return point used
		// by a wrong drop.
		orgPos = gameObject.transform.position;
		if (!gameIns.helpset && gameObject.tag != "Finish" && Input.GetMouseButtonDown (0) && hit == false) {
			screenPosition = Camera.main.WorldToScreenPoint (transform.position);
			// offset keeps the grabbed point under the pointer, and reusing the object's own
			// screen depth keeps the drag on its current plane.
			offset = transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPosition.z));
			// A higher sorting order draws the dragged sprite above others at lower orders.
			gameObject.GetComponent <SpriteRenderer>().sortingOrder = 3;
		}
	}
	void OnMouseDrag(){
		if (!gameIns.helpset && gameObject.tag != "Finish") {
			Camera.main.WorldToScreenPoint (gameObject.transform.position);
			Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPosition.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;

			transform.position = curPosition;

			// temp holds the last dragged position and is the base that gotonextquestion adjusts.
			temp = gameObject.transform.position;
		}
	}
	IEnumerator hideWrongAnim(){
		yield return new WaitForSeconds (2f);
		wrong_anim.gameObject.SetActive (false);
	}
	IEnumerator hideRightAnim(){
		yield return new WaitForSeconds (2f);
		right_anim.gameObject.SetActive (false);
	}
	public void OnMouseUp(){
		Debug.Log ("OnMouseUp hit...OBJECTSCRIPT"+hit);
		// mouseup lets OnCollisionStay2D finish the placement only after release; a wrong drop
		// clears it again.
		mouseup = true;
		if (!gameIns.helpset && gameObject.tag != "Finish") {
			if (hit) {
				right_anim.gameObject.SetActive (true);
				StartCoroutine (hideRightAnim ());
			} else {
				wrong_anim.gameObject.SetActive (true);
				StartCoroutine (hideWrongAnim ());
				if (!speakerAndMusicController.speakerHit) {
					source.PlayOneShot (sound_wrong);
				}
				transform.position = orgPos;
				mouseup = false;
			}
		}
	}
	void OnCollisionEnter2D (Collision2D others){
		// Only a contact whose tag equals matter_value counts, e.g. matter_value "liquid" touching
		// an object tagged liquid sets hit.
		if (matter_value == others.gameObject.tag) {
			hit = true;
			colliderobj = others.gameObject;
		} else {

		}
	}
	void OnCollisionStay2D (Collision2D others){
		Debug.Log ("lollllllllllll" + others.gameObject + "hit" + hit + "mouseup" + mouseup + "mfkdmvgd" + gameObject);
		if (others.gameObject.tag == "base" || others.gameObject.tag == "Finish") {
			// Clearing hit stops Update's downward motion and keeps later stay events from
			// repeating this, and the Finish tag blocks further dragging.
			if (hit == true && mouseup) {
				hit = false;
				gameObject.tag = "Finish";
				temp = gameObject.transform.position;
				gotonextquestion ();
			}
		}
	}

	void OnCollisionExit2D (Collision2D others){
		if (hit && matter_value == others.gameObject.tag) {
			hit = false;
			colliderobj = null;
		}
	}

	/// <summary>
	/// Pulls temp back inside the column for the matched tag: too far left shifts right 0.7, below
	/// y -3 shifts up 0.8, too far right shifts left 0.7. Example: solid at x -5 gives -5 + 0.7 =
	/// -4.3, which is not above -3.2, so no left shift follows.
	/// </summary>
	void gotonextquestion(){
		if (colliderobj.gameObject.tag == "solid"){
			if (gameObject.transform.position.x < -4.7f)
				temp.x = temp.x + .7f;
			if (gameObject.transform.position.y < -3f)
				temp.y = temp.y + .8f;
			gameObject.transform.position = temp;
		}
		if (colliderobj.gameObject.tag == "liquid"){
			if (gameObject.transform.position.x < -0.3f)
				temp.x = temp.x + .7f;
			if (gameObject.transform.position.y < -3f)
				temp.y = temp.y + .8f;
			gameObject.transform.position = temp;
		}
		if (colliderobj.gameObject.tag == "gasses"){
			if (gameObject.transform.position.x < 4f)
				temp.x = temp.x + .7f;
			if (gameObject.transform.position.y < -3f)
				temp.y = temp.y + .8f;
			gameObject.transform.position = temp;
		}
		if (gameObject.transform.position.x > -3.2f && colliderobj.gameObject.tag == "solid") { 
			temp.x = temp.x - .7f;
			gameObject.transform.position = temp;
		}
		if (gameObject.transform.position.x > 1.3f && colliderobj.gameObject.tag == "liquid") { 
			temp.x = temp.x - .7f;
			gameObject.transform.position = temp;
		}
		if (gameObject.transform.position.x > 5.5f && colliderobj.gameObject.tag == "gasses") { 
			temp.x = temp.x - .7f;
			gameObject.transform.position = temp;
		}


		Debug.Log ("gotonextquestion");
		mouseup = false;
		if (!speakerAndMusicController.speakerHit) {
			source.PlayOneShot (sound_right);
		}
		// Below 11 the next problem is set up through initialization; otherwise the scene at build
		// index 2 loads.
		if (gameIns.currentProblem < 11) {
			gameIns.currentProblem += 1;
			gameIns.initialization ();

		} else {
			Application.LoadLevel (2);
		}
	}
}
