/*
 * Weather asset with skybox, emission, ambient and fog settings, background and sun flare objects,
 * and effect assets.
 */
using UnityEngine;

public class AssetWheather : AssetMainM
{
	public Material skybox;
	public float emission;

	public Color ambientColor;
	public float ambientIntensity;

	public Color fogColor;
	public float fogDensity;

	public GameObject bgBox;

	public GameObject sunFlare;

	public AssetWheatherEffect[] wheatherEffects;
}
