using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on TruckGamePlay.TimeObj: counts the level time down on TimeText from StartTimer and calls
/// TimesUp at zero.
/// </summary>
public class LevelTimer : MonoBehaviour {
	public Text TimeText;
	public TruckGamePlay gController;
	float timeLeft;
	bool isCounting;

	public void StartTimer (int seconds) {
		timeLeft = seconds;
		isCounting = true;
	}

	public void Update () {
		if(!isCounting)
			return;
		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0)
		{
			timeLeft = 0;
			isCounting = false;
			gController.TimesUp();
		}
		int seconds = (int)System.Math.Ceiling(timeLeft);
		TimeText.text = seconds / 60 + ":" + (seconds % 60).ToString("00");
	}
}
