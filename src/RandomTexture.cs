/*
 * Each time it is enabled, sets the main texture of whichever sibling mesh and skinned mesh
 * renderers exist to a random entry from textures, drawn separately for each renderer.
 */
using UnityEngine;

public class RandomTexture : MonoBehaviour 
{
	public	Texture[] textures;

	private MeshRenderer 		mRenderer;
	private	SkinnedMeshRenderer sRenderer;

	// Use this for initialization
	void Awake() 
	{
		mRenderer =  GetComponent<MeshRenderer>();
		sRenderer = GetComponent<SkinnedMeshRenderer>();
	}

	void OnEnable()
	{
		if (mRenderer) mRenderer.material.mainTexture = textures[Random.Range(0,textures.Length)];
		if (sRenderer) sRenderer.material.mainTexture = textures[Random.Range(0,textures.Length)];
	}
}
