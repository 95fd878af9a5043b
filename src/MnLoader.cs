using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Loads scenes; enabled only while a load runs.
/// </summary>
public class MnLoader : Singleton<MnLoader>
{
    /// <summary>
    /// Build index of the scene loaded last; set before the new scene wakes.
    /// </summary>
    public static int loadedLevel;

    public override void Awake()
    {
        base.Awake();
        enabled = false;
    }

    public void LoadLevel(int index, bool showLoading)
    {
        loadedLevel = index;
        enabled = true;
        StartCoroutine(Load(SceneManager.LoadSceneAsync(index)));
    }

    public void LoadLevel(string name, bool showLoading)
    {
        loadedLevel = SceneUtility.GetBuildIndexByScenePath(name);
        enabled = true;
        StartCoroutine(Load(SceneManager.LoadSceneAsync(name)));
    }

    IEnumerator Load(AsyncOperation operation)
    {
        yield return operation;
        enabled = false;
    }

    public void Quit()
    {
        Application.Quit();
    }
}
