/*
 * Takes hits for an enemy, pushes it away from the player and shows a floating number. After a
 * knockback delay it drops loot and dies if health is at or below 0. hasBeenHit blocks further
 * hits until the KnockBack coroutine clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EnemyHealth : MonoBehaviour {
	public float curHealth;
	public bool hasBeenHit;
	public GameObject damageThing;
	public GameObject deadSlime;
	public GameObject loot;
	Rigidbody2D rb;
	Transform player;
	Animator anim;

	void Start (){
		anim = GetComponent<Animator>();
		player = GameObject.FindGameObjectWithTag("Player").transform;
		rb = GetComponent<Rigidbody2D>();
	}

	public void AdjustHealth (float damage){
		if( !hasBeenHit ){
			// Damage arrives negative from PlayerAttack, so adding it lowers health.
			curHealth += damage;
			float spotOnPlayerSide = player.position.x - transform.position.x;
			// The distance is reduced to a sign, so the push is always 100 away from the player,
			// whatever the gap.
			if( spotOnPlayerSide >= 0 ){
				spotOnPlayerSide = 1;
			} else{
				spotOnPlayerSide = -1;
			}
			rb.AddForce(new Vector2(spotOnPlayerSide * -100, 0));
			hasBeenHit=true;
			StartCoroutine(KnockBack());
			print("HIT");
			
			
			// Created far off screen; ShowDamage moves it onto the target in its first Update.
			GameObject dmg = Instantiate( damageThing, new Vector2(0,10000), damageThing.transform.rotation ) as GameObject;
			dmg.transform.SetParent(GameObject.Find("Canvas").transform);
			dmg.GetComponent<Text>().text = damage.ToString("F0");
			dmg.GetComponent<ShowDamage>().hurtObj = transform;
			dmg.GetComponent<ShowDamage>().offset = -25;
		}
	}

	IEnumerator KnockBack(){
		yield return new WaitForSeconds(0.4f);
		if( curHealth <= 0 ){
			Instantiate( loot, transform.position - new Vector3(0, 0.1f, 0), transform.rotation );
			GameObject go = Instantiate( deadSlime, transform.position, transform.rotation ) as GameObject;
			Destroy(go, 5f);
			Destroy(gameObject);
		}
		anim.SetTrigger("KnockBack");
		yield return new WaitForSeconds(0.5f);
		hasBeenHit = false;
		print("KNOCKBACK DONE");
	}
}
