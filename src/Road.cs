/*
 * Marks a road piece and holds its lenght value.
 */
using UnityEngine;

public class Road : MonoBehaviour
{
	public float lenght;
}
