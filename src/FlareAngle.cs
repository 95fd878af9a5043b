/*
 * Fades a lens flare by how directly its forward axis faces the main camera. Brightness moves
 * toward a target at the flare's own fade speed in unscaled time, and this also runs in the
 * editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FlareAngle : MonoBehaviour 
{
	public	float minDot;
	public	float defaultBrightness = 1f;
	
	private float curDot;
	public 	LensFlare flare;
	private	float targetBright;

	// Use this for initialization
	void Awake () 
	{
		flare.brightness = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		CheckVisible();
	}
	
	void CheckVisible()
	{
		Vector3 dir = (Camera.main.transform.position - transform.position).normalized;
		curDot = Vector3.Dot(transform.forward, dir);

		targetBright = MyMathf.Normalize(0, defaultBrightness, minDot, 1, curDot);
		flare.brightness =  Mathf.MoveTowards(flare.brightness, targetBright, MnTime.unscaledDeltaTime * flare.fadeSpeed);
	}
}
