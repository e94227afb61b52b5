using UnityEngine;

public class GoldenSword : MonoBehaviour {

	BuyItem bi;
	public GameObject enemiesToSpawn;

	void Start (){
		bi = GetComponent<BuyItem>();
	}

	void OnTriggerStay2D (Collider2D other){
		if(other.CompareTag("Player")&& Input.GetKeyDown(KeyCode.E)){
			DoStuff();
		}
	}

	void DoStuff (){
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
