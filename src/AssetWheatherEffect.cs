/*
 * Weather effect asset grouping three object slots: 2D, 3D and FX.
 */
using UnityEngine;

public class AssetWheatherEffect : AssetMainM 
{
	public GameObject effect2D;
	public GameObject effect3D;
	public GameObject effectFX;
}
