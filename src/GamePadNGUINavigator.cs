using UnityEngine;

/// <summary>
/// All navigation comes from UIKeyNavigation; the empty Update adds nothing.
/// </summary>
public class GamePadNGUINavigator : UIKeyNavigation
{
	// Update is called once per frame
	void Update ()
    {
	
	}
}
