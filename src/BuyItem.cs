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
		// Coins are spent whenever stock and funds allow, even when no slot is empty and nothing
		// gets placed.
		if( amount > 0 && playerStats.coins >= price ){
			playerStats.AdjustCoin(-price);
			amount--;
			// The item goes into the first empty slot in the order FindGameObjectsWithTag returned
			// the slots.
			for( int i = 0; i < slots.Length; i ++ ){
				if( slots[i].transform.childCount == 0 ){
					GameObject go = Instantiate( itemBeingSold, slots[i].transform.position, Quaternion.identity ) as GameObject;
					go.transform.SetParent(slots[i].transform);
					break;
				}
			}
		}
	}
}
