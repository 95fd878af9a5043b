/*
 * Spawns a new road piece when a RoadBorder collider enters this trigger.
 */
using UnityEngine;

public class RoadMaker : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "RoadBorder")
		{
			MnRoad.ins.SpawnNewRoad();
		}
	}
}
