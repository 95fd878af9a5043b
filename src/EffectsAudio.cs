/*
 * Registers itself on the parent RacingBody and maps car sound events to fixed slots of an
 * AudioSources list: engine, gear, horn, hit, crash, skid, brake and nos, so the list order must
 * match.
 */
using UnityEngine;

public class EffectsAudio : MonoBehaviour 
{
	public AudioSources audioSources;
	
	private void Awake(){
		GetComponentInParent<RacingBody>().effectsAudio = this;
	}
	
	public void EnginePitch(float value){
		audioSources.audioSources[0].Pitch(value);
	}

	public void GearSound(){
		audioSources.audioSources[1].Play();
	}
	
	public void HornSound(){
		audioSources.audioSources[2].Play();
	}
	
	public void HitSound(){
		audioSources.audioSources[3].Play();
	}
	
	public void CrashSound(){
		audioSources.audioSources[4].Play();
	}
	
	public void SkidSound(bool value){
		audioSources.audioSources[5].Activate(value);
	}
	
	/// <summary>
	/// Shares slot 6 with BrakeSound and acts only on true; false leaves the sound as it is.
	/// </summary>
	public void SpeedBreak(bool value){
		if (value){
			audioSources.audioSources[6].ActivateWay(false,true); 
		}
	}

	public void BrakeSound(bool value){
		audioSources.audioSources[6].Activate(value);
	}
	
	public void NosSound(bool value){
		audioSources.audioSources[7].Activate(value);
	}
}
