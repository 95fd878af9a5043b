/*
 * One flag entry: on start it shows its sprite and region name and marks itself if it is the saved
 * flag; on click it stores its id as the player's flag and updates the settings label.
 */
using UnityEngine;

public class FlagButton : MonoBehaviour 
{
	public string id;
	public UISprite flagSprite;
	public UILabel flagName;
	public GameObject selectionMark;

	void Start () {
		selectionMark.SetActive(id == Singleton<MnPlayer>.ins.playerSave.flag);
		flagSprite.spriteName = id;
		flagName.text = Singleton<MnAssets>.ins.dbRegions.GetByName(id).assetName;
		this.transform.name = flagName.text;
		// Id 000 keeps its raw id as the object name instead of the region name.
		if (id == "000")
		this.transform.name = "000";
		if (selectionMark.activeSelf)
		OnClick();
	}

	private void OnClick(){
		Singleton<MnPlayer>.ins.playerSave.flag = id;	
		Singleton<SettingsWindow>.ins.flag.text = flagName.text;	
		Singleton<MnAudio>.ins.button.Play();
	}
}
