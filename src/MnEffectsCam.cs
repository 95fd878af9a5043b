/*
 * Holds at most one each of a 2D sound effect, a 2D effect and a 3D effect, destroying the old one
 * on replacement; the 2D ones are children of this object, the 3D one of point3D.
 */
using UnityEngine;

public class MnEffectsCam : Singleton<MnEffectsCam> 
{
	public Transform point3D;
	
	private GameObject temp2DSound;
	private GameObject temp2D;
	private GameObject temp3D;
	
	public void Set2DSound(GameObject prefab){
		if (temp2DSound)
		Destroy(temp2DSound);
		temp2DSound = Instantiate(prefab);
		temp2DSound.transform.SetParent(transform);
		temp2DSound.transform.Reset();
	}

	public void Set2D(GameObject prefab){
		if (temp2D)
		Destroy(temp2D);
		temp2D = Instantiate(prefab);
		temp2D.transform.SetParent(transform);
		temp2D.transform.Reset();
	}
	
	public void Set3D(GameObject prefab){
		if (temp3D)
		Destroy(temp3D);
		temp3D = Instantiate(prefab);
		temp3D.transform.SetParent(point3D);
		temp3D.transform.Reset();
	}
	
	/// <summary>
	/// Requires Set2D and Set3D to have run, since both effects are toggled; the sound effect is
	/// left alone.
	/// </summary>
	public void SetEffects(bool value){
		temp2D.SetActive(value);
		temp3D.SetActive(value);
	}
}
