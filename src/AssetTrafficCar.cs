/*
 * Traffic car asset entry carrying a single integer spawn rate.
 */
using UnityEngine;

public class AssetTrafficCar : AssetMainM
{
	public int spawnRate;
}
