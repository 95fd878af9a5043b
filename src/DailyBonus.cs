/*
 * On start, compares the saved daily time with the current time and, after more than one day,
 * grants a cash bonus that grows with the streak and shows a popup.
 */
using UnityEngine;
using System;

public class DailyBonus : MonoBehaviour 
{
	
	void Start () 
	{
		TimeSpan serializedDate = TimeSpan.FromTicks(Singleton<MnPlayer>.ins.playerSave.dailyT.Ticks);
		TimeSpan unbiasedDate = TimeSpan.FromTicks(UnbiasedTime.Instance.Now().Ticks);
		// Counts fractional days: 1.5 keeps the streak, while 2.5 resets it to 0 before the
		// increment, so the bonus is 1 x 500.
		double daysDiff = unbiasedDate.TotalDays - serializedDate.TotalDays;
		MnDebug.Log("Days Diff: " + daysDiff);
		if (daysDiff > 1){
			if (daysDiff > 2){
				Singleton<MnPlayer>.ins.playerSave.dailySerie = 0;
			}
			Singleton<MnPlayer>.ins.playerSave.dailySerie ++;
			Singleton<MnPlayer>.ins.playerSave.dailyT = UnbiasedTime.Instance.Now();
			// The reward is the streak times 500, so a third day in a row gives 1500.
			Singleton<MnPlayer>.ins.AddCash(Singleton<MnPlayer>.ins.playerSave.dailySerie * 500, false, 0f);
			Singleton<MnPopup>.ins.Show(null);
			Singleton<MnPopup>.ins.headerLabel.text = Localization.Get("DailyBonus");
			Singleton<MnPopup>.ins.infoLabel.text = Localization.Format("Earned0DailyBonus", Singleton<MnPlayer>.ins.playerSave.dailySerie.ToString() + " x 500");
		}
	}
}
