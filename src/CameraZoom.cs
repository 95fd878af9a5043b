/*
 * Sets localPosition to (0, 0, z), with z eased between min and max by how closely the forward
 * axis lines up with world forward.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour 
{
	public	float min;
	public	float max;

	private	Vector3 pos;
	private	float dot = 1;

	void Update()
	{
		dot = Mathf.Lerp(dot, Mathf.Abs(Vector3.Dot(this.transform.forward, Vector3.forward)), MnTime.unscaledDeltaTime * 2f);
		
		pos.z = Mathf.Lerp(min, max, dot);
		transform.localPosition = pos;
	}
}
