// Stand-in for the ad service: it logs and counts the ads it is asked to show.
using UnityEngine;

public class AdDisplayer
{
	public static readonly AdDisplayer instance = new AdDisplayer();
	public int shownCount;
	public void DisplayAds() { shownCount++; Debug.Log("Ad shown (" + shownCount + ")"); }
}
