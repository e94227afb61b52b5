using UnityEngine;

public class GoldenSword : MonoBehaviour {

	BuyItem bi;
	public GameObject enemiesToSpawn;
	bool near;

	void Start (){
		bi = GetComponent<BuyItem>();
	}

	void Update (){
		// A physics step may skip a frame, so E is read here. None runs while paused.
		if( near && Time.timeScale > 0 && Input.GetKeyDown(KeyCode.E) ){
			BuySword();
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

	void BuySword (){
		// The flag is set and enemies spawn only when Buy took the sword from stock. The flag
		// switches signs to messageTwo.
		int left = bi.amount;
		bi.Buy();
		if( bi.amount == left ){
			return;
		}
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().hasGoldSword = true;
		Instantiate(enemiesToSpawn, enemiesToSpawn.transform.position, enemiesToSpawn.transform.rotation );
		Destroy(gameObject);
	}
}
