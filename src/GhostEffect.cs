/*
 * Hides a set of objects for a while, blinking part of it, then restores it. SetGhostTime hides
 * everything, flips toggleObjects every toggleTime seconds, and schedules SetVisible, which shows
 * every object and stops the blinking.
 */
using UnityEngine;


public class GhostEffect : MonoBehaviour
{
	public GameObject[] toggleObjects;
	public GameObject[] objects;

	public float toggleTime = 1f;

	public void SetGhostTime(float value)
	{
		// Cancelling first restarts the timer when this is called again mid-effect.
		CancelInvoke("SetVisible");
		SetVisible(false);
		Invoke("SetVisible", value);
	}

	public void SetVisible()
	{
		SetVisible(true);
	}

	public void SetUnvisible()
	{
		SetVisible(false);
	}

	public void SetVisible(bool value)
	{
		if (value)
		{
			CancelInvoke("Toggle");
		}
		else
		{
			CancelInvoke("Toggle");
			InvokeRepeating("Toggle", toggleTime, toggleTime);
		}

		for (int i = 0; i < toggleObjects.Length; i++)
		{
			toggleObjects[i].SetActive(value);
		}

		for (int i = 0; i < objects.Length; i++)
		{
			objects[i].SetActive(value);
		}
	}

	void Toggle()
	{
		for (int i = 0; i < toggleObjects.Length; i++)
		{
			toggleObjects[i].SetActive(!toggleObjects[i].activeSelf);
		}
	}
}
