/*
 * Each frame, tilts the car body from the parent RacingBody's sideways velocity, brake and gas,
 * smooths the angles, and turns the steering wheel by the steering direction.
 */
using UnityEngine;

public class EffectsBody : MonoBehaviour 
{
	private BodyRefs bodyRefs;
	private RacingBody racingCar;
	
	private Vector3 speedEuler;
	private Vector3 smoothEuler;
	
	private void Start(){
		bodyRefs = GetComponent<BodyRefs>();
		racingCar = GetComponentInParent<RacingBody>();
	}
	
	private void Update () 
	{
		BodyEuler();
		SteeringWheel();
	}
	
	private void BodyEuler(){
		speedEuler.z = racingCar.velocity.x * 2f;
			   
		// Braking tips the body by the brake amount and lights the second back light; otherwise
		// gas pitches it the other way by twice pitchGas.
		if (racingCar.brake > 0){
			speedEuler.x = racingCar.brake * 1f;
			bodyRefs.backLights[1].SetActive(true);
		} else {
			speedEuler.x = racingCar.pitchGas * -2f;
			bodyRefs.backLights[1].SetActive(false);
		}
		
		// With a deltaTime of 1/60, the factor is about 0.17, so the body covers roughly a sixth
		// of the remaining angle each frame.
		smoothEuler = Vector3.Lerp(smoothEuler,speedEuler,MnTime.deltaTime * 10f); 
		
		bodyRefs.body.localEulerAngles = smoothEuler;
		// This object only yaws by the smoothed roll value.
		transform.localEulerAngles = Vector3.up * smoothEuler.z;
	}
	
	private void SteeringWheel(){
		bodyRefs.steeringWh.Rotation(Vector3.back * racingCar.dir * 100f);
	}
	

}
