/*
 * Copies the target's world position to this object every frame.
 */
using UnityEngine;

public class FollowPosition : MonoBehaviour 
{
	public Transform target;
	
	void Update () 
	{
		transform.position = target.position;
	}
}
