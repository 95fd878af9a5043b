/*
 * On click, copies its value string into the shared game mode's scene.
 */
using UnityEngine;

public class ButtonScene : MonoBehaviour 
{
	public string value;

	private void OnClick(){
		Singleton<MnAssets>.ins.gameMode.scene = value;
	}
}
