/*
 * Pages across a horizontal row of boards by tweening to x = gap * curBoard. The prev and next
 * buttons show only where another page exists, and RefreshBoard runs the static Refresh listeners
 * before re-applying the page.
 */
using UnityEngine;

public class SlideBoard : MonoBehaviour
{
	public int maxBoard;
	public float gap = 1920f;

	private int curBoard;

	public GameObject prevButton;
	public GameObject nextButton;

	public TweenPosition tween;

	public static System.Action Refresh = delegate {};

	private static System.Action arf;

    //-------------------------------
	public void PrevBoard ()
	{
		// No clamp here; hiding the buttons at the ends keeps curBoard within 0..maxBoard.
		curBoard--;
		SetBoard ();
	}

	public void NextBoard ()
	{
		curBoard++;
		SetBoard ();
	}

	public void RefreshBoard ()
	{
		Refresh();
		SetBoard ();
	}

	private void SetBoard ()
	{
		prevButton.SetActive (curBoard > 0);
		nextButton.SetActive (curBoard < maxBoard);

		tween.enabled = false;
		// For example, board 2 at the default gap tweens to x = 3840.
		tween.to = new Vector3 (gap * curBoard, 0f, 0f);
		// Starting from the current value lets a tween cut off mid-move carry on from where it
		// stopped.
		tween.SetStartToCurrentValue ();
		tween.ResetToBeginning ();
		tween.Play (true);
	}
}
