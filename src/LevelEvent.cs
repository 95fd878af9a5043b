/*
 * At Awake, picks this level's flag from levelValues, or defaultValue past the end of the array.
 * It then fires onCall and/or sets this object's active state to that flag, as eventTarget
 * selects.
 */
using UnityEngine;
using UnityEngine.Events;

public class LevelEvent : MonoBehaviour
{
	public	EventTarget 	eventTarget;
	public	bool 			defaultValue = false;
	public	bool[]			levelValues;
	public	bool 			curValue;
	public	UnityEvent		onCall;
	
	// Use this for initialization
	void Awake () 
	{
		Adjust();
	}
	
	void Adjust()
	{
		curValue = defaultValue;
		
		if (levelValues.Length > MnLoader.loadedLevel)
		{
			curValue = levelValues[MnLoader.loadedLevel];
		}
		
		if (eventTarget.unityEvent) onCall.Invoke();
		if (eventTarget.objToggle) transform.gameObject.SetActive(curValue);
	}

}
