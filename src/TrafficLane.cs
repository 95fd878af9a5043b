/*
 * Moves this object each frame by speed times game delta time along its own local axes. Reverse
 * turns it 180° around Y, so the same translation then runs the opposite way.
 */
using UnityEngine;

public class TrafficLane : MonoBehaviour {

	public Vector3 speed = new Vector3(0f, 0f, 25f);

	void Update () {
		transform.Translate(speed * MnTime.deltaTime);
	}

	public void Reverse ()
	{
		transform.localEulerAngles = new Vector3(0f, 180f, 0f);
	}
}
