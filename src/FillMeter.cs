/*
 * Sets the sprite's fill to the given value scaled by maxFill.
 */
using UnityEngine;

public class FillMeter : MonoBehaviour 
{
	public	UISprite fill;
	public	UILabel label;

	public	float	maxFill = 1f;

	public void Fill(float value)
	{
		fill.fillAmount = value * maxFill;
	}
}
