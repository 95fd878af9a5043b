/*
 * Every two seconds, starting immediately, shows four minus the stored giftCount in the label.
 */
using UnityEngine;

public class GiftCounter : MonoBehaviour
{
	public UILabel label;
	
	private void Start()
	{
		InvokeRepeating("UpdateTime", 0, 2);
	}
	
	private void UpdateTime()
	{
		// A missing key counts as zero, so the label shows 4.
		label.text = (4 - PlayerPrefs.GetInt("giftCount", 0)).ToString();
	}
}
