/*
 * Rotates this object each frame by speed scaled by MnTime.deltaTime.
 */
using UnityEngine;

public class Rotate : MonoBehaviour 
{
	public	Vector3 speed;
	
	void Update () 
	{
		transform.Rotate(speed * MnTime.deltaTime);
	}
}
