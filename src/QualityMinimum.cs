/*
 * Deactivates this object at Awake when the quality level is below qualityLevel.
 */
using UnityEngine;

public class QualityMinimum : MonoBehaviour 
{
	public	int qualityLevel;
	
	void Awake () 
	{
		Adjust();
	}
	
	void Adjust()
	{
		if (QualitySettings.GetQualityLevel() < qualityLevel) this.gameObject.SetActive(false);
	}
}
