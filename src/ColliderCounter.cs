/*
 * Counts the trigger colliders now overlapping, up on enter and down on exit.
 */
using UnityEngine;

public class ColliderCounter : MonoBehaviour 
{
	public	int colCount = 0;

	void OnTriggerEnter(Collider other)
	{
		colCount++;
	}

	void OnTriggerExit(Collider other)
	{
		colCount--;
	}
}
