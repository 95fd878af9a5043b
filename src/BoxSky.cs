/*
 * Spins a set of skybox layers and keeps a separate skybox camera aligned with the main camera.
 * Each frame, Update first copies the main camera's rotation and field of view, then turns each
 * layer about Y. All layers share one randomly chosen speed, scaled by a per-layer multiplier.
 */
using UnityEngine;

[ScriptOrder(1000)]
public class BoxSky : Singleton<BoxSky>
{
	public Camera boxCam;
	public BoxSkyLayer[] boxSkyLayer;

	public float maxRotSpeed = 1f;
	float curRotSpeed;
	Vector3 curRotVector;

	void Start()
	{
		// Picked once per run, anywhere from -maxRotSpeed to maxRotSpeed, so the sky may turn
		// either way. A result of exactly 0 leaves it still.
		curRotSpeed = UnityEngine.Random.Range(-maxRotSpeed, maxRotSpeed);
	}

	void Update()
	{
		Sync();
		BoxRotation();
	}

	void Sync()
	{
        // Only rotation and field of view are copied, so the box camera follows where the player
        // looks but not their position.
        boxCam.transform.localRotation = Camera.main.transform.rotation;
        boxCam.fieldOfView = Camera.main.fieldOfView;
	}

	void BoxRotation()
	{
		if (curRotSpeed == 0)	return;

		// Degrees to add this frame. With speed 0.6 and a frame time of 0.02, each layer gains
		// 0.012 × its multiplier.
		curRotVector.y = curRotSpeed * MnTime.deltaTime;

		foreach (BoxSkyLayer bsl in boxSkyLayer)
		{
			bsl.pivot.transform.localEulerAngles += curRotVector * bsl.multiplier; 
		}
	}
}

[System.Serializable]
public class BoxSkyLayer
{
	public Transform pivot;

	/// <summary>
	/// A multiplier of 0.5 turns a layer at half the shared speed, which gives depth between
	/// layers.
	/// </summary>
	public float multiplier = 1f;
}
