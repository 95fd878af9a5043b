/*
 * Holds a followOrder value; its FixedUpdate does nothing.
 */
using UnityEngine;

public class FollowElement : MonoBehaviour 
{
	public int followOrder;
	
	private void FixedUpdate(){
	}
}
