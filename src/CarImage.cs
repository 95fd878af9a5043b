/*
 * Shows the current saved car's body sprite, named from its id, and its name as looked up in the
 * parts database.
 */
using UnityEngine;

public class CarImage : MonoBehaviour 
{
	public UISprite carImage;
	public UILabel carName;
	
	public void Set (){
		carImage.spriteName = "body_"+ Singleton<MnAssets>.ins.currentCarSave.id.ToString();
		carName.text = Singleton<MnAssets>.ins.dbParts.GetByID(0,Singleton<MnAssets>.ins.currentCarSave.id).assetName;
	}
}
