/*
 * While enabled, sets target to startState and then flips its active state every toggleTime
 * seconds through a repeating invoke that is cancelled on disable.
 */
using UnityEngine;

public class ToggleCoroutine : MonoBehaviour 
{
	public	bool startState = false;
	public	GameObject target;
	public	float toggleTime = 1;

	void OnEnable () 
	{
		target.SetActive(startState);

		if (!IsInvoking("Invoke"))
		{
			InvokeRepeating("Invoke", toggleTime, toggleTime);
		}
	}

	void OnDisable()
	{
		if (IsInvoking("Invoke"))
		{
			CancelInvoke("Invoke");	
		}
	}

	void Invoke()
	{
		target.SetActive(!target.activeSelf);
	}
}
