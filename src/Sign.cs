using UnityEngine;
using UnityEngine.UI;

public class Sign : MonoBehaviour {
	public Transform signText;
	public string[] message, messageTwo;
	GameController gameController;

	void Start (){
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	void OnTriggerStay2D (Collider2D other){
		if( other.CompareTag("Player") && Input.GetKeyDown(KeyCode.E)){
			WriteMessage();
		}
	}

	void OnTriggerExit2D (Collider2D other){
		if( other.CompareTag("Player") ){
			signText.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// message and messageTwo each need at least two entries. messageTwo replaces message once the
	/// golden sword is bought.
	/// </summary>
	public void WriteMessage(){
		signText.gameObject.SetActive(true);
		string mess = message[0] + "\n" + message[1];
		if( gameController.hasGoldSword ){
			mess = messageTwo[0] + "\n" + messageTwo[1];
		}
		signText.GetComponent<Text>().text = mess;
	}
}
