/*
 * Spins an object by a fixed rate per axis while an arena round is in action.
 */
using UnityEngine;

public class WheelSpinTraffic : MonoBehaviour
{
	public Vector3 speed;

	void  Awake()
	{
		// Decided once in Awake: without a MnRound instance, the component stays disabled and
		// Update never runs.
		enabled = (Singleton<MnRound>.ins != null);
	}

	void  Update()
	{
        if (Singleton<MnArena>.ins.isAction)
        {
            // Scaled by frame time, so speed is in degrees per second per axis.
            transform.Rotate(speed * MnTime.deltaTime);
        }
	}
}
