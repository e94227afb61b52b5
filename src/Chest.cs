using UnityEngine;

public class Chest : MonoBehaviour {
	public GameObject chestInv;
	public GameObject inv;
	GameController gm;



	void Start (){
		gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	/// <summary>
	/// Closing the chest depends on Pause's unpause pass, because inv is shown directly and not
	/// passed to Pause.
	/// </summary>
	void OnTriggerStay2D (Collider2D other){
		if(other.CompareTag("Player") && Input.GetKeyDown(KeyCode.E)){
			gm.Pause(chestInv);
			inv.SetActive(true);
		}
	}
}
