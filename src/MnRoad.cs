/*
 * Builds an endless road from a pool: one instance per prefab is made under MnWorld, six pieces
 * are placed on start, and each SpawnNewRoad moves the next pooled piece to the end and advances
 * by its length.
 */
using UnityEngine;

public class MnRoad : Singleton<MnRoad> 
{
	public GameObject[] prefabs;
	public GameObject[] pool;
	private int lastSpawn;
	/// <summary>
	/// The first piece starts 5 units behind the origin.
	/// </summary>
	private Vector3 lastPos = new Vector3(0,0,-5f);
	
	void Start () 
	{
		SetPool();
		SetScene();
	}
	
	private void SetPool(){
		pool = new GameObject[prefabs.Length];
		for (int i = 0; i < prefabs.Length; i ++){
			pool[i] = Instantiate(prefabs[i]);
			pool[i].transform.SetParent(Singleton<MnWorld>.ins.transform);
		    pool[i].SetActive(false);
		}
	}
	
	private void SetScene(){
		for (int i = 0 ; i < 6 ; i ++){
		    SpawnNewRoad();
		}
	}
	
	public void SpawnNewRoad(){
		GameObject go = pool[lastSpawn];
		go.transform.localPosition = lastPos;
		go.SetActive(true);
		lastPos.z += go.GetComponent<Road>().lenght;
		lastSpawn++;
		// Wraps around the pool, so with 4 prefabs the fifth spawn reuses piece 0; with fewer than
		// six prefabs, the start already moves pieces again.
		lastSpawn = lastSpawn % prefabs.Length;
	}
	
}
