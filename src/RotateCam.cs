/*
 * Turns this transform by a delta scaled by speed: delta.y lowers the x angle and delta.x raises
 * the y angle. Both angles are then clamped with MyMathf.ClampAngle against min and max.
 */
using UnityEngine;

public class RotateCam : MonoBehaviour 
{
	public	Vector2 	min;
	public	Vector2 	max;
	public	float 		speed = 1f;

	public void Rotate(Vector3 delta)
	{
		Vector3 euler 	= transform.localEulerAngles;

		delta 			*= speed;
		
		euler.x 		-= delta.y;
		euler.y 		+= delta.x;
		
		euler.x 		= MyMathf.ClampAngle(euler.x, min.x, max.x);
		euler.y 		= MyMathf.ClampAngle(euler.y, min.y, max.y);
		
		transform.localEulerAngles = euler;	
	}
}
