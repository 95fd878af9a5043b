/*
 * Clicking stores this button's mode and sets max players to two for "Arena", otherwise one.
 */
using UnityEngine;

public class ButtonMode : MonoBehaviour	{
	public string value;

	private void OnClick()
	{
		Singleton<MnAssets>.ins.gameMode.mode = value;
		
		if(value == "Arena")
			Singleton<MnPhoton>.ins.SetMaxPlayer(2);
		else
			Singleton<MnPhoton>.ins.SetMaxPlayer(1);
	}
}
