/*
 * Maps gamepad buttons to GameManager actions each frame. It restarts the level or returns to the
 * menu, zooms the camera out while ZoomOut is held and back in on release, and hides the EasyTouch
 * controls on the first horizontal input.
 */
using UnityEngine;

public class GamepadHelper : MonoBehaviour
{
	bool wasHidden = false;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetButtonDown("Restart Level"))
		{
			GameManager.Instance.RestartLevel();
		}
		else if (Input.GetButtonDown("Return to main menu"))
		{
			GameManager.Instance.GoToMenu();
		}

		if (Input.GetButtonDown("ZoomOut"))
		{
			GameManager.Instance.playerCcamera.SendMessage("ZoomOut");
		}
		else if (Input.GetButtonUp("ZoomOut"))
		{
			GameManager.Instance.playerCcamera.SendMessage("ZoomIn");
		}

		// wasHidden makes the search and hide happen only once.
		if (!wasHidden && Input.GetAxis("Horizontal") != 0)
		{
			wasHidden = true;
			var tc = GameObject.Find("EasyTouch");
			if (tc != null)
			{
				tc.SetActive(false);
			}
		}
	}
}
