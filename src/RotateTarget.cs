/*
 * Rotates an object with momentum. Drag input, and autoSpeed while the object is neither selected
 * nor focused, add to lastDelta. lastDelta decays each frame and pushes targetEuler within the min
 * and max limits, while the shown rotation eases toward targetEuler. SetAngle jumps the target and
 * clears momentum; the focus it sets stays until Selected is called.
 */
using UnityEngine;

public class RotateTarget : MonoBehaviour 
{
	public	bool		autoRotate = true;
	
	public	Vector2 	min;
	public	Vector2 	max;
	public	float 		speed = 1f;
	
	public	Vector3 	autoSpeed;
	
	private	bool 		isSelected;
	private	bool 		isFocus;
	
	private	Vector3 	targetEuler;
	private	Vector3 	lastDelta;
	
	// Use this for initialization
	void Start () 
	{
		targetEuler 			= transform.localEulerAngles;
	}

	public void Selected(bool value)
	{
		isSelected 				= value;
		isFocus 				= value;
	}

	// Update is called once per frame
	void Update () 
	{
		// Momentum shrinks toward zero each frame before it is applied, by a share of about twice
		// the frame time.
		lastDelta = Vector3.Lerp(lastDelta, Vector3.zero, MnTime.deltaTime * 2f);
		
		if (autoRotate) AutoRotate();
		
		RotateNormalized(lastDelta * MnTime.deltaTime);
	}
	
	void AutoRotate()
	{
		// autoSpeed is added every frame, so it builds up against the decay instead of setting a
		// fixed rate.
		if (!isSelected && !isFocus) 
			lastDelta += autoSpeed;	
	}
	
	public void Rotate(Vector3 delta)
	{
		lastDelta 				+= delta * speed;
	}
	
	void RotateNormalized(Vector3 delta)
	{
		targetEuler 			+= delta;
		
		targetEuler.x 			= MyMathf.ClampAngle(targetEuler.x, min.x, max.x);
		targetEuler.y 			= MyMathf.ClampAngle(targetEuler.y, min.y, max.y);

		transform.localEulerAngles 	= MyVector3.LerpAngle( transform.localEulerAngles, targetEuler,   MnTime.deltaTime * 2f);
	}
	
	public void SetAngle(Vector3 angle)
	{
		isFocus 				= true;
		
		targetEuler 			= angle;
		lastDelta 				= Vector3.zero;
	}
}
