/*
 * Plays a coin reward effect: it shows and rewinds every coin tween, then after one second starts
 * them and counts the label from 0 to 1000 over two seconds while a cash sound loops.
 */
using UnityEngine;
using System.Collections;


public class CoinsAnimationTweens : MonoBehaviour 
{
	public UILabel valueLabel;
	public TweenPosition[] tweens;

	public void Play(){
		valueLabel.text = "0";
	    foreach (TweenPosition t in tweens){
			t.gameObject.SetActive(true);
			t.ResetToBeginning();
		}
		StartCoroutine(Animations());
	}
	
	/// <summary>
	/// Hides every coin object and leaves the count label as it is.
	/// </summary>
	public void DisableCoins(){
		SetCoinsVisible(false);
	}

	private void SetCoinsVisible(bool value){
       foreach (TweenPosition t in tweens){
			t.gameObject.SetActive(value);
		}
	}

	private IEnumerator Animations(){
		yield return new WaitForSeconds(1f);
		foreach (TweenPosition t in tweens){
			t.Play(true);
		}
		float timer = 0f;
		float progress = 0f;
		float totalTime = 2f;
		Singleton<MnAudio>.ins.cashLoop.Play();
		while(timer < totalTime){
			timer += MnTime.unscaledDeltaTime;
			// The last frame can push progress slightly past 1, but Lerp clamps it, so the label
			// ends at 1000.
			progress = timer/totalTime;
			valueLabel.text = Mathf.Lerp(0f, 1000f, progress).ToString("F0");
			yield return new WaitForEndOfFrame();
		}
		Singleton<MnAudio>.ins.cashLoop.Stop();
		yield return null;
	}

}
