using UnityEngine;

/// <summary>
/// In-game tutorial of the early levels. Game.CheckTutorial shows a level's first step; each time
/// the board settles with no popup open, BlockUtil.allBlockCheck moves on through the isTuto*
/// flags (one step a settled board). A level's last step stays until the skip button or the level
/// clear (GameManager) calls skipTutorial.
/// </summary>
public class GameTutorialManage : MonoBehaviour
{
	public GameObject Tuto1_1;
	public GameObject Tuto1_2;
	public GameObject Tuto1_3;
	public GameObject Tuto2_1;
	public GameObject Tuto2_2;
	public GameObject Tuto3_1;
	public GameObject Tuto3_2;
	public GameObject Tuto4_1;
	public GameObject Tuto4_2;
	public GameObject Tuto4_3;
	public GameObject Tuto5_1;
	public GameObject Tuto5_2;
	public GameObject Tuto6_1;
	public GameObject Tuto6_2;
	public GameObject Tuto7_2;
	public GameObject Tuto14_1;
	public GameObject Tuto14_2;
	public GameObject Tuto15_2;
	public GameObject TutoBoss_2;
	public GameObject TutoBoss_3;
	public GameObject SkipButton;

	public bool isGameTutorial;
	public bool isTuto1_1;
	public bool isTuto1_2;
	public bool isTuto2_1;
	public bool isTuto3_1;
	public bool isTuto3_2;
	public bool isTuto4_1;
	public bool isTuto4_2;
	public bool isTuto5_1;
	public bool isTuto6_1;
	public bool isTuto7_2;
	public bool isTuto14_1;
	public bool isTuto15_2;
	public bool isTutoBoss_2;

	void Start()
	{
		skipTutorial();
	}

	/// <summary>
	/// First step of the level's tutorial, if it has one.
	/// </summary>
	public void ShowTutorial(int __level, int __mission)
	{
		if(__level == 1)		{ isTuto1_1 = true;		showStep(Tuto1_1); }
		else if(__level == 2)	{ isTuto2_1 = true;		showStep(Tuto2_1); }
		else if(__level == 3)	{ isTuto3_1 = true;		showStep(Tuto3_1); }
		else if(__level == 4)	{ isTuto4_1 = true;		showStep(Tuto4_1); }
		else if(__level == 5)	{ isTuto5_1 = true;		showStep(Tuto5_1); }
		else if(__level == 6)	{ isTuto6_1 = true;		showStep(Tuto6_1); }
		else if(__level == 7)	{ isTuto7_2 = true;		showStep(Tuto7_2); }
		else if(__level == 14)	{ isTuto14_1 = true;	showStep(Tuto14_1); }
		else if(__level == 15)	{ isTuto15_2 = true;	showStep(Tuto15_2); }
		else if(__mission == GameDefine.MISSION_TYPE_BOSS)	{ isTutoBoss_2 = true; showStep(TutoBoss_2); }
	}

	public void ShowLevel1_2Tuto()
	{
		isTuto1_1 = false;
		isTuto1_2 = true;
		showStep(Tuto1_2);
	}

	public void ShowLevel1_3Tuto()
	{
		isTuto1_2 = false;
		showStep(Tuto1_3);
	}

	public void ShowLevel2_2Tuto()
	{
		isTuto2_1 = false;
		showStep(Tuto2_2);
	}

	public void ShowLevel3_2Tuto()
	{
		isTuto3_1 = false;
		isTuto3_2 = true;
		showStep(Tuto3_2);
	}

	public void ShowLevel4_2Tuto()
	{
		isTuto4_1 = false;
		isTuto4_2 = true;
		showStep(Tuto4_2);
	}

	public void ShowLevel4_3Tuto()
	{
		isTuto4_2 = false;
		showStep(Tuto4_3);
	}

	public void ShowLevel5_2Tuto()
	{
		isTuto5_1 = false;
		showStep(Tuto5_2);
	}

	public void ShowLevel6_2Tuto()
	{
		isTuto6_1 = false;
		showStep(Tuto6_2);
	}

	public void ShowLevel14_2Tuto()
	{
		isTuto14_1 = false;
		showStep(Tuto14_2);
	}

	public void ShowLevelBoss_3Tuto()
	{
		isTutoBoss_2 = false;
		showStep(TutoBoss_3);
	}

	public void CloseLevel3Tuto()
	{
		skipTutorial();
	}

	public void CloseLevel7Tuto()
	{
		skipTutorial();
	}

	public void CloseLevel15Tuto()
	{
		skipTutorial();
	}

	/// <summary>
	/// Hides every step and clears every flag; also the skip button's message.
	/// </summary>
	public void skipTutorial()
	{
		hideSteps();
		SkipButton.SetActive(false);

		isGameTutorial = false;
		isTuto1_1 = isTuto1_2 = isTuto2_1 = isTuto3_1 = isTuto3_2 = isTuto4_1 = isTuto4_2 = false;
		isTuto5_1 = isTuto6_1 = isTuto7_2 = isTuto14_1 = isTuto15_2 = isTutoBoss_2 = false;
	}

	private void showStep(GameObject __step)
	{
		hideSteps();
		__step.SetActive(true);
		SkipButton.SetActive(true);
		isGameTutorial = true;
	}

	private void hideSteps()
	{
		GameObject[] steps = { Tuto1_1, Tuto1_2, Tuto1_3, Tuto2_1, Tuto2_2, Tuto3_1, Tuto3_2, Tuto4_1, Tuto4_2, Tuto4_3,
			Tuto5_1, Tuto5_2, Tuto6_1, Tuto6_2, Tuto7_2, Tuto14_1, Tuto14_2, Tuto15_2, TutoBoss_2, TutoBoss_3 };
		foreach(GameObject step in steps)
		{
			step.SetActive(false);
		}
	}
}
