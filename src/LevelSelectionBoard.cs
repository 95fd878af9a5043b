/*
 * Pages through level boards by sliding one tween horizontally by gap per page and toggles the
 * prev and next buttons at the ends; opening it fires the static Refresh event so every
 * LevelButton updates.
 */
using UnityEngine;
using System;

public class LevelSelectionBoard : MonoBehaviour 
{
	/// <summary>
	/// Starts as an empty delegate so it can be invoked when nothing has subscribed.
	/// </summary>
	public static Action Refresh = delegate() { };
	
	public int maxBoard;
	public int curBoard;
	public GameObject prevButton;
	public GameObject nextButton;
	public TweenPosition tween;
	public float gap = 1920f;


	public void PrevBoard(){
		curBoard--;
		prevButton.SetActive(curBoard > 0);
		nextButton.SetActive(curBoard < maxBoard);
		SetBoard();
	}
	
	public void NextBoard(){
		curBoard++;
		prevButton.SetActive(curBoard > 0);
		nextButton.SetActive(curBoard < maxBoard);
		SetBoard();
	}
	
	public void OpenBoard(){
		curBoard = 0;
		nextButton.SetActive(true);
		Refresh();
		SetBoard();
	}
	
	public void CloseBoard(){
		// A value of -1 slides the strip one gap to the right, to x = 1920 by default.
		curBoard = -1;
		prevButton.SetActive(false);
		nextButton.SetActive(false);
		SetBoard();
	}
	
	private void SetBoard(){
		// Disabling the tween and starting from the current value lets a new move begin mid-slide
		// without a jump.
		tween.enabled = false;
		tween.to = new Vector3(-gap * curBoard, 0f, 0f);
		tween.SetStartToCurrentValue();
		tween.ResetToBeginning();
		tween.Play(true);
	}
	
}
