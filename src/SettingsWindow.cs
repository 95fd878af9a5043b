/*
 * Shows the player's saved settings in toggles and popup lists and writes user changes back,
 * saving through MnPlayer after each change. Awake fills the language list before Refresh selects
 * the current language. A quality change is two-phase: the window subscribes to MnQuality's events
 * and requests the level, and the save changes only on confirm, while on cancel the popup reverts.
 * The window also resets the game after a confirm popup and picks a first-run flag from the system
 * language.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingsWindow : Singleton<SettingsWindow>
{
	public ToggleObjects music;
	public ToggleObjects effects;
	public ToggleObjects facebook;
	public UIPopupList cam;
	public UIPopupList control;
	public UIPopupList layout;
	public UIPopupList language;
	public UIPopupList quality;
	public UILabel flag;

	public override void Awake ()
	{
		base.Awake ();

		AddLanguages ();
		Refresh ();
	}

	void Start ()
	{
		SetInitialFlag ();
	}

	public void Refresh ()
	{
		// Only exactly 1 counts as on; any other stored value shows as off.
		music.SetStatus (Singleton<MnPlayer>.ins.playerSave.music == 1f);
		effects.SetStatus (Singleton<MnPlayer>.ins.playerSave.effects == 1f);

		facebook.SetStatus (Singleton<MnPlayer>.ins.profile.fbLog);

		cam.value = Singleton<MnPlayer>.ins.playerSave.cam;
		control.value = Singleton<MnPlayer>.ins.playerSave.control;
		layout.value = Singleton<MnPlayer>.ins.playerSave.layout;
		language.value = Localization.language;
		quality.value = Singleton<MnPlayer>.ins.playerSave.quality;
	}

	public void Music ()
	{
		// Stored as 1 or 0 to match the check in Refresh, then applied to the scene audio straight
		// away.
		Singleton<MnPlayer>.ins.playerSave.music = (music.status) ? 1 : 0;	
		SetAudio ();

		Save ();
	}

	public void Effects ()
	{
		Singleton<MnPlayer>.ins.playerSave.effects = (effects.status) ? 1 : 0;				
		SetAudio ();

		Save ();
	}

	public void Facebook ()
	{
		// The current login state picks the action; the fbLog flag is not changed here.
		if (Singleton<MnPlayer>.ins.profile.fbLog) {
			Singleton<MnFacebook>.ins.Logout();
		}
		else {
			Singleton<MnFacebook>.ins.Login();
		}
	}

	public void Cam ()
	{
		Singleton<MnPlayer>.ins.playerSave.cam = cam.value;

		Save ();
		Singleton<MnAudio>.ins.button.Play ();
	}

	public void Control ()
	{
		Singleton<MnPlayer>.ins.playerSave.control = control.value;

		Save ();
		Singleton<MnAudio>.ins.button.Play ();
	}

	public void Layout ()
	{
		Singleton<MnPlayer>.ins.playerSave.layout = layout.value;

		Save ();
		Singleton<MnAudio>.ins.button.Play ();
	}

	public void Language ()
	{
		Localization.language = language.value;

		Save ();
		Singleton<MnAudio>.ins.button.Play ();
	}

	void AddLanguages ()
	{
		// Skipped when either is null; clearing first keeps repeated calls from adding duplicate
		// entries.
		if (language != null && Localization.knownLanguages != null) {
			language.Clear ();
			
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i) {
				language.items.Add (Localization.knownLanguages [i]);
			}
		}
	}

	public void Quality ()
	{
		// An unchanged value sends no request and subscribes no handlers.
		if(quality.value != Singleton<MnPlayer>.ins.playerSave.quality) {
			// Whichever handler fires first unsubscribes both, so repeated changes don't add more.
			Singleton<MnQuality>.ins.OnQualityChange += OnQualityChange;
			Singleton<MnQuality>.ins.OnQualityCancel += OnQualityCancel;
			Singleton<MnQuality>.ins.SetQualityLevel (Singleton<MnQuality>.ins.GetQualityLevel(quality.value));
		}

		Singleton<MnAudio>.ins.button.Play ();
	}

	void OnQualityChange ()
	{
		Debug.Log ("QualitySet");

		Singleton<MnQuality>.ins.OnQualityChange -= OnQualityChange;
		Singleton<MnQuality>.ins.OnQualityCancel -= OnQualityCancel;

		// Only a confirmed change records the QualitySet key and the new quality string.
		PlayerPrefs.SetInt("QualitySet", 1);
		Singleton<MnPlayer>.ins.playerSave.quality = quality.value;
		Save ();
	}

	void OnQualityCancel ()
	{
		Singleton<MnQuality>.ins.OnQualityCancel -= OnQualityCancel;
		Singleton<MnQuality>.ins.OnQualityChange -= OnQualityChange;

		// Puts the popup back to the last saved value.
		quality.value = Singleton<MnPlayer>.ins.playerSave.quality;
	}

	public void ResetGame ()
	{
		List<EventDelegate> onEnd = new List<EventDelegate>();
		// ResetNow runs only when the popup fires its accept delegates.
		EventDelegate.Set(onEnd, () => {
			ResetNow();
		});

		Singleton<MnPopup>.ins.Show(onEnd, null);
		Singleton<MnPopup>.ins.headerLabel.text = Localization.Get("Warning");
		Singleton<MnPopup>.ins.infoLabel.text = Localization.Get("AllSaveFilesWillRemoved");
		Singleton<MnPopup>.ins.acceptLabel.text = Localization.Get("Accept");
	}

	void ResetNow ()
	{
		// Tagged singletons are destroyed first, then ResetGame is set through PlayerPrefs,
		// StPlayerPrefs.DeleteAll runs, and scene 0 reloads.
		DeleteAllSingleton();
		PlayerPrefs.SetInt("ResetGame", 1);
		StPlayerPrefs.DeleteAll();
		Application.LoadLevel(0);
	}

	public void DeleteAllSingleton ()
	{
		// Only objects tagged "Singleton" are destroyed; other objects are left to the scene
		// reload.
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Singleton");
		
		foreach(GameObject go in gameObjects) {
		    Destroy(go);
		}
	}

	public void SetAudio ()
	{
		if (Singleton<MnSceneAudio>.ins != null)
			Singleton<MnSceneAudio>.ins.SetNow ();
	}

	public void Save ()
	{
		Singleton<MnPlayer>.ins.Save ();
	}

	void SetInitialFlag ()
	{
		// Upper-cased so it can match the flag atlas sprite names exactly.
		var region = Regions.ToRegionCodeISO3(Application.systemLanguage).ToUpper();

		MnDebug.Log("SetInitialFlag: " + region);

		// Runs once: FlagSet is stored even when no sprite matches, and the saved flag then stays
		// unchanged.
		if(PlayerPrefs.GetInt("FlagSet", 0) == 0) {
			PlayerPrefs.SetInt("FlagSet", 1);

			foreach(UISpriteData uisd in Singleton<FlagGrid>.ins.flagAtlas.spriteList) {
				if(region == uisd.name) {
					Singleton<MnPlayer>.ins.playerSave.flag = region;
					break;
				}
			}
		}
	}
}
