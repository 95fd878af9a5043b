/*
 * Destroys any traffic car whose collider enters this trigger by removing its rigidbody's object.
 */
using UnityEngine;

public class CarDestroyer : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "TrafficCar")
		{
			Destroy(other.attachedRigidbody.gameObject);
		}
	}
}
