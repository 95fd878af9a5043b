/*
 * Counts a near miss when a traffic car leaves this trigger.
 */
using UnityEngine;

public class MissCollider : MonoBehaviour
{
	public NearColliders nearColliders;

	void OnTriggerExit(Collider other)
	{
		if (other.name == "TrafficCar")
			nearColliders.Miss();
	}
}
