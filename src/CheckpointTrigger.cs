/*
 * Reports checkpoint hits to MnMission only for the locally owned avatar, so remote avatars never
 * advance the mission.
 */
using UnityEngine;

public class CheckpointTrigger : MonoBehaviour
{
	OnlineAvatar onlineAvatar;

	void Awake()
	{
		onlineAvatar = GetComponentInParent<OnlineAvatar>();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Checkpoint")
		{
			if (!onlineAvatar.isMine)
				return;

			MnMission.ins.CheckpointTrigged();
		}
	}
}
