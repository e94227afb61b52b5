/*
 * Runs a click-to-move inventory: a click on a filled slot picks its item up, and the item follows
 * the mouse. The next click drops it, swapping with any item already there. A wearable slot equips
 * an item whose tag matches the slot, updating the inventory image, animator, stat text and the
 * player's armor or damage. Taking the item out resets those to their defaults.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour {
	public Transform movedChild;
	public GameObject buyOptions;
	Vector2 lastSlotPos;
	Transform lastSlot;
	bool movingItem;
	public Animator chestAnim, swordAnim;
	RuntimeAnimatorController chestController, swordController;

	public Sprite chest, sword, ring, shield, helmet;
	public Image invChest, invSword, invRing, invShield, invHelmet;
	public Text chestText, swordText;
	PlayerAttack playerAttack;
	PlayerStats playerStats;

	/// <summary>
	/// The default animator controllers are saved so that unequipping can restore them; the
	/// inventory and buy options start hidden.
	/// </summary>
	void Start (){
		chestController = chestAnim.runtimeAnimatorController;
		swordController = swordAnim.runtimeAnimatorController;
		playerAttack = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAttack>();
		playerStats = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();
		gameObject.SetActive(false);
		buyOptions.SetActive(false);
	}

	void Update(){
		//FOLOWS MOUSE
		if( movingItem ){
			Vector2 mousePos = Input.mousePosition;
			movedChild.position = mousePos;
		}
	}

	public void Slot(Transform slot){
		print("Pressed");
		// Dropping onto a filled slot sends that slot's item back to where the carried item came
		// from.
		if( movingItem ){
			if( slot.childCount > 0 ){
				Transform child = slot.GetChild(0);
				child.position = lastSlotPos;
				child.SetParent(lastSlot, true);
				lastSlot = slot;
				lastSlotPos = child.position;
			}
			movedChild.SetParent(slot, true);
			movedChild.position = slot.position;
			movingItem = false;
		}else if ( slot.childCount > 0 ){
			// A shift-click on a consumable uses it and removes it instead of picking it up.
			if( slot.GetChild(0).CompareTag("Consumable") && Input.GetKey(KeyCode.LeftShift) ){
				slot.GetChild(0).GetComponent<Consumable>().Consume();
				Destroy( slot.GetChild(0).gameObject );
			}else{
				movingItem = true;
				movedChild = slot.GetChild(0);
				movedChild.SetParent(movedChild, true);
				lastSlotPos = movedChild.position;
				lastSlot = slot;
				print(slot.GetChild(0).name);
			}
		}

	}

	public void WearableSlot (Transform slot){
		// A slot's tag names its wearable kind, so only an item with the same tag is accepted.
		if( movingItem && movedChild.CompareTag(slot.tag) ){
			switch(slot.tag){
				case "Chest":
					Item item = movedChild.GetComponent<Item>();
					item.Equip(invChest, chestAnim);
					chestText.text = "Armor\n" + item.strength;
					playerStats.armorStrength = item.strength;
					break;
				case "Ring":
					break;
				case "Sword":
					Item item2 = movedChild.GetComponent<Item>();
					item2.Equip(invSword, swordAnim);
					swordText.text = "Damage\n" + item2.strength;
					playerAttack.damage = item2.strength;
					break;
				case "Shield":
					break;
				case "Helmet":
					break;
			}
			Slot(slot);			
		} else if( !movingItem ){
			switch(slot.tag){
				case "Chest":
					chestAnim.runtimeAnimatorController = chestController;
					invChest.sprite = chest;
					chestText.text = "Armor\n" + 0;
					playerStats.armorStrength = 0;
					break;
				case "Ring":
					break;
				case "Sword":
					swordAnim.runtimeAnimatorController = swordController;
					invSword.sprite = sword;
					swordText.text = "Damage\n" + 0;
					playerAttack.damage = 0;
					break;
				case "Shield":
					break;
				case "Helmet":
					break;
			}
			Slot(slot);
		} else if( !movedChild.CompareTag(slot.tag) ){
			movedChild.position = lastSlotPos;
			movedChild.SetParent(lastSlot, true);
			movingItem = false;
		}
	}
}
