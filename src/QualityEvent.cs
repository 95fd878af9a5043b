/*
 * At Awake, invokes onCall when the quality level equals qualityLevel; under any other condition
 * it does so when the level is below qualityLevel. Also declares the serializable EventTarget
 * flags that LevelEvent reads.
 */
using UnityEngine;
using UnityEngine.Events;

public class QualityEvent : MonoBehaviour
{
	public	int						qualityLevel;
	public	QualityCondition 		condition;
	public	UnityEvent				onCall;

	void Awake () 
	{
		Adjust();
	}
	
	void Adjust()
	{
		if (condition == QualityCondition.EQUAL)
		{
			if (QualitySettings.GetQualityLevel() == qualityLevel) onCall.Invoke();
		}
		
		else
		{
			if (QualitySettings.GetQualityLevel() < qualityLevel) onCall.Invoke();
		}
	}
}

[System.Serializable]
public class EventTarget
{
	public	bool	objToggle;
	public	bool	unityEvent;
}
