/*
 * Runs the matchmaking panel, switching between the room list and the waiting view and filling in
 * avatar and name for the player and the opponent. Each Set method calls HideAll first, so at most
 * one of the two views shows. StartLoad keeps the panel object alive across the scene change, so
 * FadeOut and Destroy can still act on it after loading.
 */
using UnityEngine;
using System.Collections;

public class RoomSelection : Singleton<RoomSelection>
{
	public TweenAlpha panelAlpha;

	public GameObject rooms;
	public GameObject waiting;
	public GameObject cancelButton;

	public TweenAlpha bgAlpha;

	public UI2DSprite playerAvatar;
	public UILabel playerName;

	public UI2DSprite opponentAvatar;
	public UILabel opponentName;

	public UI2DSprite roomSprite;
	public UILabel priceLabel;

	public UI2DSprite playerPremium;
	public UI2DSprite opponentPremium;

	public TweenAlpha randomAlpha;

	public UIButton backButton;

	void OnEnable ()
	{
		// Refilled each time the panel is enabled, so a changed picture or nick shows on
		// reopening.
		playerAvatar.sprite2D = Singleton<MnPlayer>.ins.profile.pPicS;
		playerName.text = Singleton<MnPlayer>.ins.playerSave.nick;
	}

	void HideAll ()
	{
		rooms.SetActive (false);
		waiting.SetActive (false);
	}

	public void SetRoomSelection ()
	{
		HideAll ();
		rooms.SetActive (true);
	}

	public void SetWaitingScreen ()
	{
		HideAll ();
		waiting.SetActive (true);
	}

	public void CancelWaiting ()
	{
		Singleton<MnRoom>.ins.CancelWaiting ();
		SetRoomSelection ();
	}

	public void SetOpponentInfo (string opName, Sprite opSprite, int premType)
	{
		// Once an opponent is set, the cancel button is hidden, so the waiting view can no longer
		// be left.
		cancelButton.SetActive (false);

		opponentAvatar.sprite2D = opSprite; 
		opponentName.text = opName;

		randomAlpha.enabled = true;
	}

	public IEnumerator StartLoad (byte levelNo)
	{
		// Waits 1.5 s in all while the background fade plays; the caller runs the actual load.
		yield return new WaitForSeconds (0.5f);

		DontDestroyOnLoad (panelAlpha.gameObject);

		bgAlpha.PlayForward ();

		yield return new WaitForSeconds (1f);

		yield return null;
	}

	public void FadeOut ()
	{
		panelAlpha.enabled = true;
	}

	public void Destroy ()
	{
		// This passes the panel object to UnityEngine.Object.Destroy, not to this parameterless
		// method.
		Destroy (panelAlpha.gameObject);
	}
}
