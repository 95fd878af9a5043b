/*
 * When the game service reports a connected player, stores that player's name as the nick, saves,
 * and loads the big photo into the profile picture.
 */
using UnityEngine;

public class MnHelper : Singleton<MnHelper> 
{
	private void Start () 
	{
		UM_GameServiceManager.OnPlayerConnected += OnGameServiceLogin;  
	}
	
	private void OnGameServiceLogin(){       
		MnDebug.Log("OnGameServiceLogin");
		Singleton<MnPlayer>.ins.playerSave.nick = SA_Singleton<UM_GameServiceManager>.Instance.Player.Name;
		Singleton<MnPlayer>.ins.playerSave.Save();
		// The photo handler detaches itself after one call, so each connection loads the photo
		// once.
		SA_Singleton<UM_GameServiceManager>.Instance.Player.BigPhotoLoaded += ProfilePhotoLoaded;
		SA_Singleton<UM_GameServiceManager>.Instance.Player.LoadBigPhoto();
	}

	private void ProfilePhotoLoaded(Texture2D tex){
		SA_Singleton<UM_GameServiceManager>.Instance.Player.BigPhotoLoaded -= ProfilePhotoLoaded;
		Singleton<MnPlayer>.ins.profile.SetProfilePicture(tex);
		Singleton<MnPlayer>.ins.profile.Save();
	}
	
	private void OnDestroy(){
		// Removes the connection handler that Start added.
		UM_GameServiceManager.OnPlayerConnected -= OnGameServiceLogin;  
	}
}
