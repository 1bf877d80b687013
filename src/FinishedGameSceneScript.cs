using UnityEngine;

public class FinishedGameSceneScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GoToMainMenu () {
		// The scene must be named exactly this in the build settings.
		Application.LoadLevel ("MainMenu");
	}
}
