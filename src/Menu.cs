using UnityEngine;

public class Menu : MonoBehaviour {

	/// <summary>
	/// Reloads the current scene by its build index, which rebuilds all scene state.
	/// </summary>
	public void Restart (){
		Application.LoadLevel(Application.loadedLevel);
	}

	public void Quit (){
		Application.Quit();
	}
}
