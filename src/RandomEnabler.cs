/*
 * Deactivates every object in objs, then activates one of them chosen at random.
 */
using UnityEngine;

public class RandomEnabler : MonoBehaviour 
{
	public	GameObject[] objs;

	public void RandomEnable () 
	{
		for (int i = 0; i < objs.Length; i++) 
		{
			objs[i].SetActive(false);
		}

		objs[Random.Range(0, objs.Length)].SetActive(true);
	}
}
