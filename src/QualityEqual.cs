/*
 * Deactivates this object at Awake unless the current quality level equals qualityLevel.
 */
using UnityEngine;
using UnityEngine.Events;

public class QualityEqual : MonoBehaviour 
{
	public	int qualityLevel;
	
	void Awake () 
	{
		Adjust();
	}
	
	void Adjust()
	{
		if (QualitySettings.GetQualityLevel() != qualityLevel) this.gameObject.SetActive(false);
	}
}
