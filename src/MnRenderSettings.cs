/*
 * Applies a weather preset on load: if none is assigned it picks one at random, then sets skybox,
 * ambient light and fog, spawns an optional background box, and hands a random weather effect to
 * MnEffectsCam. The preset's emission drives material emission and turns the listed objects on or
 * off. On disable, emission goes to 0.75 and the objects are switched back on.
 */
using UnityEngine;

public class MnRenderSettings : Singleton<MnRenderSettings> 
{
	public AssetWheather [] assetWheathers;
	public AssetWheather assetWheather;
	public Material [] materials;
	public GameObject [] gameObjects;
	
	private void Awake () 
	{
		base.Awake();
		GetRandom();
		SetSettings();
	}
	
	private void GetRandom(){
		// A preset assigned in the inspector is kept; a random pick happens only when none is set
		// and the list is not empty.
		if (assetWheather == null && assetWheathers.Length > 0){
			assetWheather = assetWheathers[Random.Range(0, assetWheathers.Length)];		
		}
	}
	
	private void SetScene(){
		if (assetWheather == null)
		return;
		RenderSettings.skybox = assetWheather.skybox;
		RenderSettings.ambientLight = assetWheather.ambientColor;
		RenderSettings.ambientIntensity = assetWheather.ambientIntensity;
		RenderSettings.fogColor = assetWheather.fogColor;
		RenderSettings.fogDensity = assetWheather.fogDensity;
		if (assetWheather.bgBox)
		Instantiate(assetWheather.bgBox);

		// The render settings apply even without MnEffectsCam; only the weather effects need it.
		if (Singleton<MnEffectsCam>.ins == null)
		return;
		if (assetWheather.wheatherEffects == null || assetWheather.wheatherEffects.Length == 0)
		return;
		// One effect set is picked at random, and each of its three prefabs is optional.
		AssetWheatherEffect awe = assetWheather.wheatherEffects[Random.Range(0, assetWheather.wheatherEffects.Length)];
		if (awe.effectFX != null)
		Singleton<MnEffectsCam>.ins.Set2DSound(awe.effectFX);
		if (awe.effect2D != null)
		Singleton<MnEffectsCam>.ins.Set2D(awe.effect2D);
		if (awe.effect3D != null)
		Singleton<MnEffectsCam>.ins.Set3D(awe.effect3D);
		
	}
	
	private void SetEmissions(float value){
        foreach (Material m in materials){
	       // Every material gets the same float value under _EmissionColor.
	       m.SetFloat("_EmissionColor", value);
		}
	}
	
	private void SetFlares(bool value){
		
	}

	private void SetGameObjects(bool value){
		if (gameObjects.Length == 0)
		return;
	    foreach(GameObject go in gameObjects){
			go.SetActive(value);
		}
	}
	
	/// <summary>
	/// ContextMenu lets this be rerun from the inspector.
	/// </summary>
	[ContextMenu("SetSettings")]
	private void SetSettings(){
		SetScene();
		SetEmissions(assetWheather.emission);
		// Emission above 0.5 counts as lit, so 0.8 turns the objects on and 0.3 turns them off.
		SetFlares(assetWheather.emission > 0.5f);
		SetGameObjects(assetWheather.emission > 0.5f);
	}
	
	private void OnDisable(){
		 SetEmissions(0.75f);
		 SetFlares(true);
		 SetGameObjects(true);
	}
}
