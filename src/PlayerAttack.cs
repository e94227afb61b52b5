/*
 * Resolves sword contacts. Enemies lose health equal to damage. A strong hit on the quest guy
 * changes his sign text and sprite and places his shirt in the first empty slot, once.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour {
	public float damage;
	public Sprite nekkidQuestGuy;
	public GameObject questGuysShirt;
	public GameObject[] slots;
	bool strongAttack, lightAttack, hasHitOldGuy;

	void Start (){
		slots = GameObject.FindGameObjectsWithTag("Slot");
	}

	public void StrongAttack (){
		strongAttack = true;
	}

	public void LightAttack (){
		lightAttack = true;
	}

	public void Attack (Transform enemy){
		if( strongAttack && enemy.CompareTag("Enemy") ){
			// Damage is passed negative because EnemyHealth adds it to health.
			enemy.GetComponent<EnemyHealth>().AdjustHealth(-damage);
		} else if( strongAttack && enemy.CompareTag("Quest guy") && !hasHitOldGuy){
			enemy.GetComponent<Sign>().message[0] = "Please! Just take this.";
			enemy.GetComponent<Sign>().message[1] = "It's all I have. Please don't hurt me.";
			enemy.GetComponent<Sign>().WriteMessage();
			enemy.GetComponent<SpriteRenderer>().sprite = nekkidQuestGuy;
			// hasHitOldGuy is set only when a slot was free, so with a full inventory the shirt is
			// offered again on a later hit.
			for( int i = 0; i < slots.Length; i ++ ){
				if( slots[i].transform.childCount == 0 ){
					GameObject go = Instantiate( questGuysShirt, slots[i].transform.position, Quaternion.identity ) as GameObject;
					go.transform.SetParent(slots[i].transform);
					hasHitOldGuy = true;
					break;
				}
			}
		}
		if( lightAttack && enemy.CompareTag("Enemy") ){
			enemy.GetComponent<EnemyHealth>().AdjustHealth(-damage);
		}
	}
}
