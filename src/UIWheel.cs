/*
 * Turns a dial under pointer drags. Each drag step adds the change in pointer angle around pivot
 * to angle, clamps or wraps it, rotates pivot about z, derives value and fires trigger. When
 * released with isLerp set, the dial eases back to defValue. SetValue works the other way and
 * places the dial from a value.
 */
using UnityEngine;

public class UIWheel : MonoBehaviour 
{
	public	Transform pivot;
	
	public 	float 	min = -360;
	public	float 	max = 360;
	public	float	defValue = 0;
	public	float	lerpSpeed = 3f;

	public	float	angle;
	public	float	value;
	
	public	bool 	isLooping;
	public 	bool 	isLerp;
	
	private bool 	isPressed;
	private	float 	prevAngle;
	
	public	EventCall	trigger;

	private	Vector2	pivotPos;
	
	void OnPress(bool pressed)
	{
		isPressed = pressed;
	}                     		
	                                                         		
	void OnDragStart()
	{
		pivotPos 		= UICamera.currentCamera.WorldToScreenPoint(pivot.transform.position);	
		prevAngle 		= 0;
	}

	void OnDrag()
	{		
		float touchAngle = Vector2.Angle(Vector2.up, UICamera.currentTouch.pos - pivotPos);
		
		// Vector2.Angle is unsigned, so points right of the pivot are made negative, which gives a
		// signed angle from up.
		if (UICamera.currentTouch.pos.x > pivotPos.x) touchAngle = -touchAngle;
		// After OnDragStart clears prevAngle, the first step uses the current angle as its base,
		// so its delta is zero.
		if (prevAngle == 0) prevAngle = touchAngle;
		
		
		float delta =  touchAngle - prevAngle;
		
		prevAngle = touchAngle;
	
		// Example: a previous angle of 170 and a current angle of -170 give a delta of -340,
		// corrected to 20, so passing straight down counts as a small step.
		if (delta > 180) 
		{
			delta -= 360;	
		}
		
		else if (delta < -180) 
		{
			delta += 360;	
		}
		
		angle += delta;
		
		if (!isLooping)
		{
			angle = Mathf.Clamp(angle, min, max);
		}
		
		else
		{
			angle += 360;	
			angle %= 360;
		}
		
		ApplyAngle( angle);
	}
		
	void Update()
	{
		if (!isPressed && isLerp)
		{
			if ( Mathf.Abs(angle - defValue) > 1)
			{
				angle = Mathf.Lerp(angle, defValue, MnTime.unscaledDeltaTime * lerpSpeed);
				ApplyAngle(angle);	
			}
			
			else
			if (angle != defValue) ApplyAngle(defValue);
		}
	}
	
	public void SetValue(float _value)
	{
		value = _value;
		SetAngle( MyMathf.Normalize(min,max,1f,-1f, value));

		trigger.OnCall();
	}
	
	public void SetAngle(float _angle)
	{
		Vector3 euler = pivot.localEulerAngles;
		
		angle 	= _angle;
		euler.z 	= _angle;

		pivot.localEulerAngles = euler;
	}

	public void ApplyAngle(float _angle)
	{
		SetAngle(_angle);

		value = MyMathf.Normalize(1, -1, min, max, _angle);
		trigger.OnCall();
	}
	
}
