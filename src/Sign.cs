/*
 * Shows a sign's two-line text when the player is near and presses E, and hides it when the player
 * leaves. Once the gold sword is owned, messageTwo replaces message.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sign : MonoBehaviour {
	public Transform signText;
	public string[] message, messageTwo;
	GameController gameController;
	bool near;

	void Start (){
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	void Update (){
		// A physics step may skip a frame, so E is read here. None runs while paused.
		if( near && Time.timeScale > 0 && Input.GetKeyDown(KeyCode.E) ){
			WriteMessage();
		}
	}

	void OnTriggerStay2D (Collider2D other){
		if( other.CompareTag("Player") ){
			near = true;
		}
	}

	void OnTriggerExit2D (Collider2D other){
		if( other.CompareTag("Player") ){
			near = false;
			signText.gameObject.SetActive(false);
		}
	}

	public void WriteMessage(){
		signText.gameObject.SetActive(true);
		// Only the first two entries of each array are used, joined by a line break.
		string mess = message[0] + "\n" + message[1];
		if( gameController.hasGoldSword ){
			mess = messageTwo[0] + "\n" + messageTwo[1];
		}
		signText.GetComponent<Text>().text = mess;
	}
}
