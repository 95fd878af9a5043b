/*
 * While the arena is in action, takes the z of the first entry in onlineAvatarsDistance; x and y
 * stay zero.
 */
using UnityEngine;


public class FollowFirst : MonoBehaviour 
{
	private Vector3 pos;
	
	private void FixedUpdate () 
	{	
		if (!Singleton<MnArena>.ins.isAction)
		return;
		pos.z = Singleton<MnRound>.ins.onlineAvatarsDistance[0].transform.position.z;
		transform.position = pos;
	}
}
