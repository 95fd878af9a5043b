/*
 * Hitting a RoadBorder trigger disables that road piece and spawns a new one.
 */
using UnityEngine;

public class RoadBorder : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "RoadBorder")
		{
			other.GetComponentInParent<Road>().gameObject.SetActive(false);
			MnRoad.ins.SpawnNewRoad();
		}
	}
}
