/*
 * Holds an item's strength and look. Equip puts its sprite and its animator controller, saved in
 * Start for wearables, onto the inventory image and the player's animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour {
	public float strength;
	public bool isWearable;
	public Sprite itemSprite;
	RuntimeAnimatorController localAnimCtrl;
	
	void Start (){
		if( isWearable ){
			localAnimCtrl = GetComponent<Animator>().runtimeAnimatorController;
		}
	}

	public void Equip(Image invImage, Animator globalAnim){
		print ("Equiping");
		globalAnim.runtimeAnimatorController = localAnimCtrl;
		invImage.sprite = itemSprite;
	}
}
