/*
 * Applies the item's strength to the player's health, where a positive value counts as a hit that
 * armor reduces.
 */
using UnityEngine;

public class Consumable : MonoBehaviour {
	PlayerStats playerStats;

	void Start (){
		playerStats = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();
	}

	public void Consume (){
		print("CONSUMED SOME SHIT");
		playerStats.AdjustHealth(gameObject.GetComponent<Item>().strength);
	}
}
