/*
 * Counts colliders named exactly "TrafficCar" inside this trigger, so the spawner treats the point
 * as free while the count is below 1. spawnChance is this point's own percent chance.
 */
using UnityEngine;

public class TrafficSpawnPoint : MonoBehaviour {
	public int count;

	public int spawnChance = 100;

	void OnTriggerEnter (Collider other)
	{
		if(other.name == "TrafficCar") {
			count++;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if(other.name == "TrafficCar") {
			count--;
		}
	}
}
