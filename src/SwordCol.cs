/*
 * Passes every trigger contact, on entry and on each stay, to PlayerAttack.Attack, which decides
 * what a hit does.
 */
using UnityEngine;

public class SwordCol : MonoBehaviour {
	PlayerAttack playerAttack;

	void Start (){
		playerAttack = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAttack>();
	}

	void OnTriggerEnter2D (Collider2D other){
		playerAttack.Attack(other.transform);
	}

	void OnTriggerStay2D (Collider2D other){
		playerAttack.Attack(other.transform);
	}
}
