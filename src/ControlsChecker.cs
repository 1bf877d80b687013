/*
 * At start, if the saved IsSwipesEnabled setting equals 1, it hides the three rotation buttons and
 * switches the shared gravity controller to swipe input.
 */
using UnityEngine;

public class ControlsChecker : MonoBehaviour {

	public GameObject rotLeftGO;
	public GameObject rotRightGO;
	public GameObject rotUpGO;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("IsSwipesEnabled") == 1) { // cheking for settings
			ChangeSchemeToSwipes();
		}
	}

	void ChangeSchemeToSwipes () {
		rotLeftGO.SetActive (false);
		rotRightGO.SetActive (false);
		rotUpGO.SetActive (false);
		GameManager.Instance.gravityController.isSwipesEnabled = true;
	}
}
