/*
 * Moves the player to levelPos when E is pressed at a door. It first shows changeSprite and
 * freezes movement for 0.2 seconds, then turns every camera in allCams off and levelCam on.
 */
using UnityEngine;
using System.Collections;

public class FakeLevelLoader : MonoBehaviour {
	public GameObject[] allCams;
	public GameObject levelCam;
	public Vector2 levelPos;
	public Sprite changeSprite;
	Sprite startSprite;
	Transform near;

	void Start (){
		startSprite = GetComponent<SpriteRenderer>().sprite;
	}

	void Update (){
		// A physics step may skip a frame, so E is read here. None runs while paused.
		if( near != null && Time.timeScale > 0 && Input.GetKeyDown(KeyCode.E) ){
			StartCoroutine(Open(near));
		}
	}

	void OnTriggerStay2D (Collider2D other){
		if( other.CompareTag("Player") ){
			// Storing the transform marks the player as near and also gives Open its target.
			near = other.transform;
		}
	}

	void OnTriggerExit2D (Collider2D other){
		if( other.CompareTag("Player") ){
			near = null;
		}
	}

	IEnumerator Open (Transform player){
		transform.GetComponent<SpriteRenderer>().sprite = changeSprite;
		player.GetComponent<PlayerMovement>().canMoveOverride = false;
		yield return new WaitForSeconds(0.2f);
		transform.GetComponent<SpriteRenderer>().sprite = startSprite;
		player.GetComponent<PlayerMovement>().canMoveOverride = true;
		player.position = levelPos;
		// Cameras are turned off before levelCam is turned on, so levelCam stays on even if
		// allCams lists it.
		for( int i = 0; i < allCams.Length; i ++ ){
			allCams[i].SetActive(false);
		}
		levelCam.SetActive(true);
	}
}
