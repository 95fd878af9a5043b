using UnityEngine;

/// <summary>
/// Also runs in the editor. Needs a camera tagged MainCamera, or Camera.main is null.
/// </summary>
[ExecuteInEditMode]
public class LookAtCam : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		Look();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Look();
	}

	void Look()
	{
		transform.LookAt(Camera.main.transform);
	}
}
