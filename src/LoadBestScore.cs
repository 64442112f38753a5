/*
 * Shows the stored best time as mm:ss; with no saved value, 1800 seconds shows as 30:00.
 */
using UnityEngine;

public class LoadBestScore : MonoBehaviour {

	public UILabel bestScore;
	int timeInSeconds;
	int minutes;
	int seconds;

	void Start () {
		timeInSeconds = PlayerPrefs.GetInt("BestScore", 1800);
		seconds = timeInSeconds % 60;
		minutes = timeInSeconds / 60;
		bestScore.text = string.Format("{0:00}:{1:00}", minutes, seconds);
	}

}
