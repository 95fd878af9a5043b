/*
 * Turns drag deltas into RotateTarget rotation, vertical drag about x and horizontal drag about y,
 * and relays the press state as selection.
 */
using UnityEngine;

public class DragRotateObject : MonoBehaviour 
{
	public RotateTarget 	target;

	private Vector3 		deltaN;
	
	void Start()
	{
		OnPress(false);
	}
	
	void OnDrag(Vector2 delta)
	{
		deltaN.x = -delta.y;
		deltaN.y = delta.x;	

		target.Rotate(deltaN);
	}
	
	void OnPress(bool pressed)
	{
		target.Selected(pressed);
	}
}
