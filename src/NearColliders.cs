/*
 * Plays a near-miss sound for any avatar, but only the locally owned avatar reports the miss to
 * MnMission.
 */
using UnityEngine;

public class NearColliders : Singleton<NearColliders> 
{
	public int serialMiss = 0;
	public float missTime = 0f;

    public AudioSourceX audiosource;

    OnlineAvatar onlineAvatar;

    void Awake()
    {
		base.Awake();
        onlineAvatar = GetComponentInParent<OnlineAvatar>();
    }

	public void Miss()
	{
		audiosource.Play();

        if (onlineAvatar.isMine)
        {
            MnMission.ins.NeadMissed();
        }
	}
}
