/*
 * Rotates about local z to an angle lerped between minMax.x and minMax.y by a value clamped to
 * 0–1.
 */
using UnityEngine;

public class NormalizedAngle : MonoBehaviour 
{
	public	Vector2 minMax;

	private float curValue;

	public void SetNormal(float value)
	{
		curValue = Mathf.Lerp(minMax.x, minMax.y, value);
		transform.localEulerAngles = new Vector3(0,0, curValue);
	}
}
