/*
 * Sells a prefab into the first empty inventory slot, found by the Slot tag, and charges the
 * Player-tagged object's PlayerStats for it. Buy needs Awake to have filled slots and playerStats
 * first.
 */
using UnityEngine;

public class BuyItem : MonoBehaviour {
	public int price;
	public int amount;
	public GameObject itemBeingSold;
	public GameObject[] slots;
	PlayerStats playerStats;

	void Awake (){
		slots = GameObject.FindGameObjectsWithTag("Slot");
		playerStats = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();
	}

	public void Buy (){
		// Coins are spent only when stock and funds allow and a slot is empty.
		if( amount > 0 && playerStats.coins >= price ){
			for( int i = 0; i < slots.Length; i ++ ){
				// A slot with no child is empty, and the break keeps each call to one purchase.
				if( slots[i].transform.childCount == 0 ){
					playerStats.AdjustCoin(-price);
					amount--;
					GameObject go = Instantiate( itemBeingSold, slots[i].transform.position, Quaternion.identity ) as GameObject;
					go.transform.SetParent(slots[i].transform);
					break;
				}
			}
		}
	}
}
