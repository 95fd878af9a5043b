/*
 * Flips this object's active state at Awake, then keeps flipping it at a fixed interval chosen
 * once between min and max.
 */
using UnityEngine;

public class RandomToggle : MonoBehaviour 
{
	public	float min = 0;
	public	float max = 1;

	void Awake()
	{
		gameObject.SetActive(!gameObject.activeSelf);

		InvokeRepeating("ToggleNow",0,Random.Range(min,max));
	}

	void ToggleNow()
	{
		gameObject.SetActive(!gameObject.activeSelf);
	}
}
