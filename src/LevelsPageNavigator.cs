/*
 * Pages the level menu by sliding a scroll bar, driven by gamepad buttons while the levels section
 * is open or by button callbacks. Next and previous move the bar by half its range over a quarter
 * second. The hell and normal switches forward OnClick to their buttons, and every action then
 * returns gamepad focus to a default button after a short delay.
 */
using UnityEngine;
using System.Collections;

public class LevelsPageNavigator : MonoBehaviour
{

	public UIScrollBar levelsScrollBar;
	public UIButton bNext;
	public UIButton bPrev;
	public UIButton bDefaultFocusButton;
	/// <summary>
	/// Cleared while a slide runs, so presses during the animation don't stack.
	/// </summary>
	private bool isTransitionAvailable;
    public GameObject[] bGoToHell;
    public GameObject[] bGoToNormal;
    public GUIController myGUIController;
	// Use this for initialization
	void Start ()
	{
	    isTransitionAvailable = true;
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if (myGUIController.isInLevelsSection)
	    {

	        if (Input.GetButtonDown("Next Page"))
	        {
	            GoToNextPage();
	        }
	        else if (Input.GetButtonDown("Prev Page"))
	        {
	            GoToPrevPage();
	        }
	        else if (Input.GetButtonDown("Show Hell Levels"))
	        {
	            GoToHellPage();
	        }
	        else if (Input.GetButtonDown("Show Normal Levels"))
	        {
	            GoToNormalPage();
	        }
	    }
	}

	public void GoToNextPage()
	{
		if (isTransitionAvailable) {
						StartCoroutine (ChangePageCoroutine (0.5f));
				}
		FocusFirstLevel();
	}

    public void GoToPrevPage()
    {
        if (isTransitionAvailable)
        {
            StartCoroutine(ChangePageCoroutine(-0.5f));
        }
        FocusFirstLevel();
    }

    public void GoToHellPage()
    {
        // Sends OnClick to each listed object as if it had been clicked.
        foreach (var hellButton in bGoToHell)
        {
            hellButton.SendMessage("OnClick");
        }
        FocusFirstLevel();
    }

    public void GoToNormalPage()
    {
        foreach (var normalButton in bGoToNormal)
        {
            normalButton.SendMessage("OnClick");
        }
        FocusFirstLevel();
    }

    IEnumerator ChangePageCoroutine(float changeValue)
    {
        isTransitionAvailable = false;
        float curTime = 0;
        float maxTime = 0.25f;
        float startValue = levelsScrollBar.value;
        while (curTime < maxTime)
        {
            // Steps by this frame's share of changeValue: a 0.05 s frame adds 0.1 toward a 0.5
            // page change.
            levelsScrollBar.value += changeValue*Time.deltaTime/maxTime;
            curTime+=Time.deltaTime;
            yield return new WaitForSeconds(0);
        }
        // Snaps to the exact target because the per-frame steps can overshoot or fall short.
        levelsScrollBar.value = startValue + changeValue;
        isTransitionAvailable = true;
    }

    public void FocusFirstLevel()
    {
        StartCoroutine(FocusFirstLevelCoroutine());
    }

    IEnumerator FocusFirstLevelCoroutine()
    {
        // Waits past the slide before moving the focus.
        yield return new WaitForSeconds(0.4f);
        Debug.Log("Changing");
        UICamera.selectedObject = bDefaultFocusButton.gameObject;
    }
}
