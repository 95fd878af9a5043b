/*
 * Counts down the career wait each frame and, once it ends, refills energy, saves, and shows the
 * start button instead of the wait group.
 */
using UnityEngine;
using System;

public class CareerWaitingInfo : MonoBehaviour 
{
	public UILabel label;
	
	private TimeSpan timeSpan;

	private void Update () 
	{
		// DateTime.MinValue marks that no wait is running, so nothing is shown or reset.
		if (Singleton<MnPlayer>.ins.playerSave.waitT == DateTime.MinValue){
			return;
		}
		
		timeSpan = (Singleton<MnPlayer>.ins.playerSave.waitT-UnbiasedTime.Instance.Now());
		// Only the minutes and seconds parts are shown, so a wait of 1:05:30 reads 05:30.
		label.text = timeSpan.Minutes.ToString("00") + ":";
		label.text += timeSpan.Seconds.ToString("00") + " " + Localization.Get("Waiting");
		if (timeSpan.TotalSeconds <= 0){
			Singleton<MnUiMain>.ins.refStartCareerButton.SetActive(true);
			Singleton<MnUiMain>.ins.refCareerWaitGroup.SetActive(false);
			Singleton<MnPlayer>.ins.playerSave.energy = 100;
			// Clearing waitT stops this block from running again on the next frame.
			Singleton<MnPlayer>.ins.playerSave.waitT = DateTime.MinValue;
			Singleton<MnPlayer>.ins.playerSave.Save ();
		}
	}
}
