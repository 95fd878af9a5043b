/*
 * At Awake, unloads unused assets, then loads everything under each entry of paths from Resources
 * and logs the number found.
 */
using UnityEngine;

public class ResourcesLoader : MonoBehaviour 
{
	public	string[] paths;

	void Awake()
	{
		LoadResources();
	}

	void LoadResources()
	{
		Resources.UnloadUnusedAssets();

		foreach (string p in paths)
		{
			Object[] loaded = Resources.LoadAll(p);
			Debug.Log("Resources "+p+": "+loaded.Length);
		}
	}
}
