/*
 * After Enable, waits a random delay between min and max, then gives each child a one-in-three
 * chance to be active, and repeats until Disable.
 */
using UnityEngine;

public class ChildRandomToggle : MonoBehaviour
{
	public	GameObject[] childs;
	public	float min = 0.25f;
	public	float max = 1f;

	public void Enable () 
	{
		Invoke("Work", Random.Range(min,max));
	}
	
	public void Disable () 
	{
		CancelInvoke("Work");		
	}

	void Work()
	{
		foreach (GameObject g in childs) g.SetActive(Random.Range(0,3) == 0 ?  true : false);

		Invoke("Work", Random.Range(min,max));
	}
}
