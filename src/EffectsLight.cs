/*
 * Drives a car's light objects: it disables itself when there is no parent RacingBody, registers
 * with the parent PlayerEffects, and on each physics step picks one of two brake light states from
 * the sign of gas.
 */
using UnityEngine;
using System.Collections;

public class EffectsLight : MonoBehaviour 
{

	public GameObject[] lights;
	
	private RacingBody racingCar;
        
	private void Start () 
	{
		racingCar = GetComponentInParent<RacingBody>();
		if (!racingCar){
		this.enabled = false;
		return;
		}

		GetComponentInParent<PlayerEffects>().effectsLight = this;
		// The spot light starts on only when no MnRound instance exists.
		LightsSpot(Singleton<MnRound>.ins == null);
	}
	
	private void FixedUpdate(){
		if (racingCar.gas < 0)
		LightsBrake(true);
		else 
		LightsBrake(false);
	}
    
	public void LightsSpot(bool value){
		lights[0].SetActive(value);
	}

	/// <summary>
	/// lights[1] and lights[2] are always opposite, and negative gas shows lights[2].
	/// </summary>
	public void LightsBrake(bool value){
		lights[1].SetActive(!value);
		lights[2].SetActive(value);
	}
	
	/// <summary>
	/// Sets the spot light, waits 0.4 s, toggles it every 0.4 s until about 1.6 s are counted, then
	/// turns it off; it must be run with StartCoroutine.
	/// </summary>
	public IEnumerator LightsSpotSignal(bool value){
		float signalT = 0.4f;
		float timer = 0f;
		lights[0].SetActive(value);
		yield return new WaitForSeconds(signalT);
		while (timer < signalT * 4f){
	    	timer += signalT;
			lights[0].SetActive(!lights[0].activeSelf);
			yield return new WaitForSeconds(signalT);
			
		}
		lights[0].SetActive(false);
		yield return null;
	}
}
