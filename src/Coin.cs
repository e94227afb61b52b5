/*
 * Adds its value to a touching Player's coins, then removes itself.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	public int value;

	void OnTriggerStay2D (Collider2D other){
		if(other.CompareTag("Player")){
			other.GetComponent<PlayerStats>().AdjustCoin(value);
			Destroy(gameObject);
		}
	}
}
