using UnityEngine;

public class Merchant : MonoBehaviour {
	public GameObject buyOptions;
	GameController gameController;

	void Start (){
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	/// <summary>
	/// The E press toggles the shop through the shared pause flag.
	/// </summary>
	void OnTriggerStay2D (Collider2D other){
		if( other.CompareTag("Player") && Input.GetKeyDown(KeyCode.E)){
			gameController.Pause(buyOptions);
		}
	}
}
