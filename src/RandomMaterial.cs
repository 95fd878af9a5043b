/*
 * Each time it is enabled, gives the sibling mesh renderer and the skinned mesh renderer,
 * whichever exist, a material picked at random from the list, drawn separately for each.
 */
using UnityEngine;

public class RandomMaterial : MonoBehaviour 
{
	public	Material[] materials;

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
		if (mRenderer) mRenderer.material = materials[Random.Range(0,materials.Length)];
		if (sRenderer) sRenderer.material = materials[Random.Range(0,materials.Length)];
	}
}
