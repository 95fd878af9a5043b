/*
 * Serializable mission goals plus a checkpoint list; finish is the last checkpoint's distance, or
 * 0 when there are none.
 */
using UnityEngine;
using System;

[Serializable]
public class MissionInfo
{
	public float missionTime;

	public int overtakes;

	public int missionBonus = 500;

	public bool isPolice;

	public bool isReverse;	

	public Checkpoint[] checkPoints;

	public float finish
	{
		get
		{
			if (checkPoints.Length > 0)
			{
				return checkPoints[checkPoints.Length - 1].distance;
			}
			else
			{
				return 0;
			}
		}
	}
}

/// <summary>
/// One checkpoint: its distance along the road and the time it adds.
/// </summary>
[Serializable]
public class Checkpoint
{
	public float distance;

	public float bonusTime;
}
