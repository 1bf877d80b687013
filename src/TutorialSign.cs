/*
 * Spawns a hidden tutorial dialog at the helper panel. It uses the swipe version when swipes are
 * enabled and one is assigned. The dialog fades in while the player is inside the trigger and
 * fades out on exit.
 */
using UnityEngine;

public class TutorialSign : MonoBehaviour
{
	public GameObject dialog;
	public GameObject swipeDialog;
	private TweenAlpha dialogAlpha;
	
	void Start()
	{
		if (PlayerPrefs.GetInt("IsSwipesEnabled") == 1 && swipeDialog != null) {
			dialog = swipeDialog;
		}
		dialog = Instantiate(dialog) as GameObject;
		dialog.transform.position = GameManager.Instance.helperPanel.transform.position;
		dialog.GetComponent<UISprite>().alpha = 0f;
		dialogAlpha = dialog.GetComponent<TweenAlpha>();
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player") {
			// The position is read again on each entry, so the dialog appears wherever the helper
			// panel is at that moment.
			dialog.transform.position = GameManager.Instance.helperPanel.transform.position;
			dialogAlpha.PlayForward();
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player") {
			dialogAlpha.PlayReverse();
		}
	}
}
