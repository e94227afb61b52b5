/*
 * Toggles pause. Pausing sets timeScale to 0 and shows the given object; resuming sets timeScale
 * to 1 and hides every pausedUIElements entry and the given object.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	public bool paused;
	public GameObject[] pausedUIElements;
	public GameObject playerPrefab;
	public GameObject canvasPrefab;
	public bool hasGoldSword;

	public void Pause (GameObject whatToTurnOnOrOff){
		paused = !paused;
		if( paused ){
			Time.timeScale = 0f;
		}else{
			Time.timeScale = 1f;
			for( int i = 0; i < pausedUIElements.Length; i ++ ){
				pausedUIElements[i].SetActive(false);
			}
		}
		whatToTurnOnOrOff.SetActive(paused);


	}
}
