/*
 * Wraps a sibling AudioSource so that a clip and a base pitch from an AssetAudio can be applied,
 * and the pitch then offset by a clamped fraction of that base.
 */
using UnityEngine;

public class AudioSourceX : MonoBehaviour
{
	[HideInInspector]
	public	AudioSource source;

	public float maxPitchPercent = 1f;
	
	private	float defaultPitch;

	public void Awake()
	{
		source = GetComponent<AudioSource>();
		defaultPitch = source.pitch;
	}
	
	public void SetAudio(AssetAudio audio)
	{
		Debug.Log(name);
		
		source.clip = audio.clip;
		defaultPitch = audio.pitch;
		
		Pitch (0);
		
		if ( source.playOnAwake ) 
		{
			Play();
		}
	}
	
	public void Pitch(float value)
	{
		value = Mathf.Clamp(value, -maxPitchPercent, maxPitchPercent);
		// Example: base 1.2, maxPitchPercent 1 and value 0.5 give 1.2 + 0.6 = 1.8; value -1 gives
		// 0.
		source.pitch = defaultPitch + defaultPitch * value;
	}

	public void Play()
	{
		// Play is skipped while the object or the source is off.
		if (!gameObject.activeSelf) return;
		if (!source.enabled) return;

		source.Play();
	}

	public void Stop()
	{
		source.Stop();
	}

	public void Activate(bool value)
	{
		gameObject.SetActive(value);
	}

	public void ActivateWay(bool condition, bool value)
	{
		if (gameObject.activeSelf == condition) gameObject.SetActive(value);
	}

	public void Enable(bool value)
	{
		source.enabled = value;
	}

	public void SetClip(AudioClip clip)
	{
		source.clip = clip;
	}
}
