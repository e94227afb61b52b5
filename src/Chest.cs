using UnityEngine;

public class Chest : MonoBehaviour {
	public GameObject chestInv;
	public GameObject inv;
	GameController gm;
	bool near;



	void Start (){
		gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	/// <summary>
	/// Closing the chest depends on Pause's unpause pass, because inv is shown directly and not
	/// passed to Pause.
	/// </summary>
	void Update (){
		// A physics step may skip a frame, so E is read here. None runs while paused.
		if( near && Time.timeScale > 0 && Input.GetKeyDown(KeyCode.E) ){
			gm.Pause(chestInv);
			inv.SetActive(true);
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
