/*
 * Day-time button that stores its value in the game mode and then loads the race. Arena also needs
 * 500 cash and a Photon connection; without the connection it shows a wait popup, and with too
 * little cash it passes -500 to AddCash instead of loading.
 */
using UnityEngine;

public class ButtonDayTime : MonoBehaviour
{
	public string value;

	void OnClick()
	{
		MnAssets.ins.gameMode.dayTime = value;

		if (MnAssets.ins.gameMode.mode != "Arena")
		{
			UIHelper.LoadRacingLevel();
		}
		else
		{
			if (MnPlayer.ins.playerSave.cash >= 500)
			{
				if (PhotonNetwork.connected)
				{
					UIHelper.LoadRacingLevel();
				}
				else
				{
					MnPopup.ins.Show(null);
					MnPopup.ins.headerLabel.text = Localization.Get("Warning");
					MnPopup.ins.infoLabel.text = Localization.Get("PleaseWait");
				}
			}
			else
			{
				MnPlayer.ins.AddCash(-500);
			}
		}
	}
}
