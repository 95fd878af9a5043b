/*
 * Switches two groups of objects against each other: True shows true_ and hides false_, and False
 * does the reverse. status records which one ran last so that Toggle can flip it.
 */
using UnityEngine;

public class ToggleObjects : MonoBehaviour 
{
	public GameObject[] true_;
	public GameObject[] false_;
	public	bool status = true;

	public void SetStatus(bool value)
	{
		if (value) True();
		else False();
	}
	
	public void True()
	{
		status = true;

		foreach (GameObject g in true_)
		{
			g.SetActive(true);
		}
		
		foreach (GameObject g in false_)
		{
			g.SetActive(false);
		}	
	}

	public void False()
	{
		status = false;

		foreach (GameObject g in true_)
		{
			g.SetActive(false);
		}
		
		foreach (GameObject g in false_)
		{
			g.SetActive(true);
		}
	}

	public void Toggle()
	{
		if (!status) True();
		else False();
	}
}
