/*
 * Activates or deactivates this object, either by a flag or by fixed true or false.
 */
using UnityEngine;

public class SetActive : MonoBehaviour 
{
	public void Value(bool value)
	{
		gameObject.SetActive(value);
	}

	public void True()
	{
		gameObject.SetActive(true);
	}
	
	public void False()
	{
		gameObject.SetActive(false);
	}

}
