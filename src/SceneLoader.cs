/*
 * On awake, starts an asynchronous load of build scene index 3 in Single mode, which replaces the
 * open scenes, and polls its progress once per frame until the load is nearly done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneLoader : MonoBehaviour
{
	private AsyncOperation asyncLoad;
	private float progress;

	void Awake ()
	{
		StartCoroutine (LoadLevelAsync (3));
	}

	IEnumerator LoadLevelAsync (int sceneIndex)
	{
		asyncLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (sceneIndex, UnityEngine.SceneManagement.LoadSceneMode.Single);

		progress = 0f;

		while (progress < 1f) {
			// Unity's load progress stops at 0.9 until the scene activates, so adding 0.1 ends the
			// loop at that point.
			progress = asyncLoad.progress + 0.1f;
		
			yield return new WaitForEndOfFrame ();
		}

		yield return asyncLoad;
	}
}
