using UnityEngine;

public class Menu : MonoBehaviour {

	/// <summary>
	/// Reloads the current scene by its build index, which rebuilds all scene state. The time scale
	/// is not scene state, so the pause menu's 0 is undone here.
	/// </summary>
	public void Restart (){
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void Quit (){
		Application.Quit();
	}
}
