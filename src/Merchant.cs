using UnityEngine;

public class Merchant : MonoBehaviour {
	public GameObject buyOptions;
	GameController gameController;
	bool near;

	void Start (){
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	/// <summary>
	/// The E press toggles the shop through the shared pause flag.
	/// </summary>
	void Update (){
		// A physics step may skip a frame, so E is read here. None runs while paused.
		if( near && Time.timeScale > 0 && Input.GetKeyDown(KeyCode.E) ){
			gameController.Pause(buyOptions);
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
		}
	}
}
