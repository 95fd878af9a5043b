/*
 * While the arena is in action, takes the z of the last entry in onlineAvatarsDistance; x and y
 * stay zero.
 */
using UnityEngine;
using System.Linq;

public class FollowLast : MonoBehaviour 
{
	private Vector3 pos;
	
	private void FixedUpdate () 
	{	
		if (!Singleton<MnArena>.ins.isAction)
		return;
		pos.z = Singleton<MnRound>.ins.onlineAvatarsDistance.Last().transform.position.z;
		transform.position = pos;
	}
}
