/*
 * Polls a named input axis through UICamera each frame and turns it into NGUI press and click
 * notifications on this object, and, while the axis is held, into onAxisUpdate callbacks. A press
 * starts when the axis leaves zero in the allowed direction. It ends, with a release and a click,
 * only when the axis returns exactly to zero. Instances register with MnBinding while enabled, and
 * isFront false stops all polling.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns an input axis into press, click and range events on this object.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Axis Binding")]
public class UIAxisBinding : MonoBehaviour
{
	public enum PressIf
	{
		All,
		Greater,
		Smaller,
	}
	
	public enum Action
	{
		PressAndClick,
		Range,
		All
	}
	public string axisName;

	public PressIf pressIf;
	
	public Action action;
	
	public bool isDepth;

	[HideInInspector]
	public float axisValue;
	
	[HideInInspector]
	public bool isFront = true;
	
	bool mPress = false;
	
	public List<EventDelegate> onAxisUpdate = new List<EventDelegate>();

	/// <summary>
	/// Simulate a mouse or touch press.
	/// </summary>

	protected virtual void Update ()
	{
		if (isFront == false) return;
		
		axisValue = UICamera.GetAxis(axisName);

		bool pressed = false,
			 unpressed = false;
		
		if (!mPress && axisValue != 0) 
		{
			
			if (pressIf == PressIf.All) pressed = true;
			if (pressIf == PressIf.Greater && axisValue > 0) pressed = true;
			// Example: with Greater, a value of -0.5 starts nothing, and mPress stays false until
			// a positive value arrives.
			if (pressIf == PressIf.Smaller && axisValue < 0) pressed = true;
				
			mPress = pressed;
		}
		
		// A value in the opposite direction does not end the press; only zero does.
		if(mPress && axisValue == 0)
		{
			unpressed = true;
			mPress = false;
		}
			
		if(action == Action.PressAndClick || action == Action.All)
		{
			if (pressed) OnBindingPress (true);
			if (unpressed)
			{
				OnBindingPress(false);
				OnBindingClick();
			}
		}
		
		if(action == Action.Range ||  action == Action.All)
		{
			OnBindingRange();
		}
	}

	protected virtual void OnBindingPress (bool pressed) 	
	{
		UICamera.Notify(gameObject, "OnPress", pressed); 
	}
	
	protected virtual void OnBindingClick () 				
	{ 
		UICamera.Notify(gameObject, "OnClick", null); 
	}
	
	void OnBindingRange() 
	{ 
		if (mPress)
		EventDelegate.Execute(onAxisUpdate);
	}

	protected virtual void OnEnable () { MnBinding.Add(this); }
	protected virtual void OnDisable () { MnBinding.Remove(this); }
}
