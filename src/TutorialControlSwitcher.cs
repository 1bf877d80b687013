/*
 * Shows the touch helpers when IsSwipesEnabled is 0 and the swipe helpers when it is 1, hiding the
 * other set. Any other value leaves all helpers as they are.
 */
using UnityEngine;

public class TutorialControlSwitcher : MonoBehaviour {
	public GameObject[] touchControlHelpers;
	public GameObject[] swipeControlHelpers;

	void Start()
	{
		if (PlayerPrefs.GetInt("IsSwipesEnabled") == 0) {
			foreach (var item in touchControlHelpers) {
				item.SetActive(true);
			}
			foreach (var item in swipeControlHelpers) {
				item.SetActive(false);
			}
		} else if (PlayerPrefs.GetInt("IsSwipesEnabled") == 1) {
			foreach (var item in touchControlHelpers) {
				item.SetActive(false);
			}
			foreach (var item in swipeControlHelpers) {
				item.SetActive(true);
			}
		}
	}
}
