using UnityEngine;

public class UIController : MonoBehaviour {
	public GameObject DefuseButton, DefuseText;
	public GameObject levelCompletePanel;

	public void LevelComplete()
	{
		levelCompletePanel.SetActive(true);
		// LevelsUnlocked only grows, so replaying an earlier level keeps the later ones open.
		if(PlayerPrefs.GetInt("CurrentLevel") > PlayerPrefs.GetInt("LevelsUnlocked"))
		{
			PlayerPrefs.SetInt("LevelsUnlocked", PlayerPrefs.GetInt("CurrentLevel"));
		}
	}
}
