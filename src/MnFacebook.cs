/*
 * Wraps the Facebook plugin: login chains authentication, then user data, then profile image
 * loading, and each handler detaches itself once it runs. The nick and picture go into the player
 * save and profile, with the main UI refreshed when present. Logout clears the PlayerPrefs login
 * flag and the profile flag.
 */
using UnityEngine;

public class MnFacebook : Singleton<MnFacebook> 
{
	private void Start()
	{
		SA_Singleton<SPFacebook>.instance.Init();
	}
	
	public void Login(){
		// The auth handler is added on each login and removed in OnAuth, so each call waits for a
		// single result.
		SPFacebook.OnAuthCompleteAction += OnAuth;
		SA_Singleton<SPFacebook>.instance.Login();
	}
	
	public void Logout(){
		SA_Singleton<SPFacebook>.instance.Logout();
		PlayerPrefs.SetInt("FacebookLogin", 0);
		Singleton<MnPlayer>.ins.profile.fbLog = false;
		Singleton<MnPlayer>.ins.profile.Save();
	}

	private void OnAuth(FB_LoginResult result) {
		SPFacebook.OnAuthCompleteAction -= OnAuth;
		if (SA_Singleton<SPFacebook>.instance.IsLoggedIn) {
			SA_StatusBar.text = "user Login -> true";
			LoadUserData();
			// The FacebookLogin preference is 1 only after a successful login, and Logout sets it
			// to 0.
			PlayerPrefs.SetInt("FacebookLogin", 1);
		} else {
			Debug.Log ("Failed to log in");
		}
		// fbLog follows the plugin's login state whether or not login succeeded.
		Singleton<MnPlayer>.ins.profile.fbLog = SA_Singleton<SPFacebook>.instance.IsLoggedIn;
	} 
	
	public void LoadUserData()
	{
		SPFacebook.OnUserDataRequestCompleteAction += OnUserDataLoaded;
		SA_Singleton<SPFacebook>.instance.LoadUserData();
	}
	
	private void OnUserDataLoaded(FB_Result result)
	{
		SPFacebook.OnUserDataRequestCompleteAction -= OnUserDataLoaded;
		// On success the nick is saved at once, and the picture arrives later in
		// ProfileImageLoaded.
		if(result.Error == null) {
			SA_StatusBar.text = "User data loaded";
			Singleton<MnPlayer>.ins.playerSave.nick = SA_Singleton<SPFacebook>.Instance.userInfo.Name;
			Singleton<MnPlayer>.ins.playerSave.Save();
			SA_Singleton<SPFacebook>.instance.userInfo.OnProfileImageLoaded += ProfileImageLoaded;
			SA_Singleton<SPFacebook>.instance.userInfo.LoadProfileImage(FB_ProfileImageSize.large);
			// When no MnUiMain instance exists, the UI refresh is skipped.
			if (Singleton<MnUiMain>.ins){
				Singleton<MnUiMain>.ins.UpdateAll();
			}
		} else {
			SA_StatusBar.text = "Opps, user data load failed, something was wrong";
			Debug.Log ("Opps, user data load failed, something was wrong");
		}
	}
	
	private void ProfileImageLoaded(FB_UserInfo userInfo) 
	{
		SA_Singleton<SPFacebook>.instance.userInfo.OnProfileImageLoaded -= ProfileImageLoaded;
		Singleton<MnPlayer>.ins.profile.SetProfilePicture(userInfo.GetProfileImage(FB_ProfileImageSize.large));
		Singleton<MnPlayer>.ins.profile.Save();
		if (Singleton<MnUiMain>.ins){
			Singleton<MnUiMain>.ins.UpdateAll();
		}
	}
}
