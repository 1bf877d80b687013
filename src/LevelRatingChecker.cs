/*
 * Sets up one level-menu button from saved progress. Start turns the local index into a global
 * level number, shows it, hides stars beyond the saved count, shows the A-plus mark and locks the
 * button when the level isn't unlocked. A normal level is locked while its LevelData entry is -1,
 * and an insane level is locked until its normal counterpart has an A-plus. The developer flag
 * shows locked levels without stars instead. LoadSelectedLevel loads the scene named by the
 * number, with the insane suffix when needed, but only if the button isn't locked.
 */
using UnityEngine;
using System.Collections;

public class LevelRatingChecker : MonoBehaviour {

	public UILabel levelNumberLabel;
	public GameObject locker;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public GameObject aPlus;
	public int levelNumber;
	public bool isInsane;
	public bool canBeLoaded = true;

	string insanePostfix = "_Insane";
	// Use this for initialization
	void Start () 
	{

		if (!isInsane)
		{
			int[] levelData = PlayerPrefsX.GetIntArray("LevelData");
			// Each world holds 12 levels: local index 3 in world 2 gives 27.
			levelNumber += 12 * gameObject.transform.GetComponentInParent<LevelBase>().worldNumber;
			levelNumberLabel.text = levelNumber.ToString();
			int levelStars = levelData [levelNumber];
			// -1 marks a locked level. Outside developer mode the locker shows and loading is
			// blocked.
			if (levelStars == -1 && !GUIController.isDeveloper)
			{
				star1.SetActive(false);
				star2.SetActive(false);
				star3.SetActive(false);
				locker.SetActive(true);
				canBeLoaded = false;
			}
			else if (levelStars == -1 && GUIController.isDeveloper)
			{
				star1.SetActive(false);
				star2.SetActive(false);
				star3.SetActive(false);

			}
			else if (levelStars == 0)
			{
				star1.SetActive(false);
				star2.SetActive(false);
				star3.SetActive(false);
			}
			else if (levelStars == 1)
			{
				// Stars start active, so only those above the saved count are hidden.
				star2.SetActive(false);
				star3.SetActive(false);
			}
			else if (levelStars == 2)
			{
				star3.SetActive(false);
			}
			else if (levelStars == 3)
			{

			}
			bool[] levelPlusArr = PlayerPrefsX.GetBoolArray("LevelPlusData");
			if (levelPlusArr[levelNumber]) {
				aPlus.SetActive(true);
			}
		}
		else
		{
			int[] levelData = PlayerPrefsX.GetIntArray("LevelInsaneData");
			levelNumber += 12 * gameObject.transform.GetComponentInParent<LevelBase>().worldNumber;
			levelNumberLabel.text = levelNumber.ToString();
			int levelStars = levelData [levelNumber];

			bool[] levelNormalPlusArr = PlayerPrefsX.GetBoolArray("LevelPlusData");

			// An insane level unlocks through the A-plus flag of the same normal level, not
			// through its own entry.
			if (!levelNormalPlusArr[levelNumber] && !GUIController.isDeveloper)
			{
				star1.SetActive(false);
				star2.SetActive(false);
				star3.SetActive(false);
				locker.SetActive(true);
				canBeLoaded = false;
			}
			else if (!levelNormalPlusArr[levelNumber] && GUIController.isDeveloper)
			{
				star1.SetActive(false);
				star2.SetActive(false);
				star3.SetActive(false);
				
			}
			else if (levelStars == 0 || levelStars == -1)
			{
				star1.SetActive(false);
				star2.SetActive(false);
				star3.SetActive(false);
			}
			else if (levelStars == 1)
			{
				star2.SetActive(false);
				star3.SetActive(false);
			}
			else if (levelStars == 2)
			{
				star3.SetActive(false);
			}
			else if (levelStars == 3)
			{
				
			}

			bool[] levelPlusArr = PlayerPrefsX.GetBoolArray("LevelInsanePlusData");
			if (levelPlusArr[levelNumber]) {
				aPlus.SetActive(true);
			}
		}


	}
	
	public void LoadSelectedLevel()
	{

		StartCoroutine(StartLoadingProcess());
	}

	IEnumerator StartLoadingProcess()
	{
		if(canBeLoaded)
		{
			// Restores the normal time scale because the one-second wait that follows runs in
			// scaled time.
			Time.timeScale = 1;
			GameObject.Find("TransitionPanel").GetComponent<TweenAlpha>().PlayReverse();
			yield return new WaitForSeconds(1);
			if (isInsane)
			{
				Application.LoadLevel(levelNumber.ToString() + insanePostfix);
			}
			else
			{
				Application.LoadLevel(levelNumber.ToString());
			}
		}
	}

}
