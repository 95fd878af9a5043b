/*
 * Each frame, pins the chosen world-space axes of this object's position to the matching
 * components of target and leaves the other axes free.
 */
using UnityEngine;

public class FreezeWorldPos : MonoBehaviour {
	
	public Vector3 target;
	
	public bool freezeX;
	public bool freezeY;
	public bool freezeZ;
	
	private Vector3 temp;
	
	
	// Update is called once per frame
	void Update () {
		
		temp = this.transform.position;
		
		if(freezeX) temp.x = target.x;
		if(freezeY) temp.y = target.y;
		if(freezeZ) temp.z = target.z;
		
		this.transform.position = temp;
		
	}
}
