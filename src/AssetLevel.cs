/*
 * Data for one level: its scene name, time-of-day value and mission goals.
 */
using UnityEngine;

public class AssetLevel : AssetMainM
{
	public string scene;
	public string dayTime;

	public MissionInfo missionInfo;
}
