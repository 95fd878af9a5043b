/*
 * Passes a value with the in and out bounds to MyMathf.Normalize and keeps the result in output.
 */
using UnityEngine;

public class NormalizeValue : MonoBehaviour 
{
	public	float minIn;
	public	float maxIn;
	
	public	float minOut;
	public	float maxOut;

	public float output;

	public void LerpTo(float value)
	{
		output = MyMathf.Normalize(minOut, maxOut, minIn, maxIn, value);
	}
}
