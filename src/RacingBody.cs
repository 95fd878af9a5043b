/*
 * Steers and drives a car body in each physics step by building a target velocity and writing it
 * to the Rigidbody. The sideways part eases toward the steering input. The forward part eases
 * toward a gear-limited target speed when gas is held, drops toward minSpeed when braking, and
 * coasts down otherwise. GearBox then updates the gear band and the shift delay, and EngineSound
 * derives the engine pitch. Other code sets gas, brake, dir and nos as inputs. Drive reads
 * speedFinal and accFinal as NOS left them on the previous step, because NOS runs after Drive.
 */
using UnityEngine;

public class RacingBody : MonoBehaviour
{
	public int curGear = 1;

	Rigidbody rigid;
	public EffectsAudio effectsAudio;
	public BodyRefs bodyRefs;

	public float minSpeed;
	public float maxSpeed;
	public float acceleration;
	public float breakForce;
	public float steerSpeed;

	public float gearPassTime;

	public GearInfo[] gearInfos;

	public float pitchGas;
	public float pitchEngine;
	public float pitchFinal;

	public float gearTime;

	public float minGearSpeed;

	public float maxGearSpeed;

	public float gearAcc;

	// Inputs
	public float speedFinal;

	public float accFinal;

	// Steering
	public float dir;

	public float gas;
	public float brake;
	public float nos;

	public Vector3 velocity;

	public bool skidBrake;

	void Start ()
	{
		rigid = GetComponent<Rigidbody>();

		// The bool assignment uses the conversion of the MnRound instance, so the component runs
		// only when that conversion yields true.
		enabled = Singleton<MnRound>.ins;

		GearBox ();

		// Cleared after the GearBox call above, so a shift triggered at start does not block gas
		// on the first steps.
		gearTime = 0f;
	}
	
	public void FixedUpdate ()
	{
		if(Singleton<MnArena>.ins.isAction) {
			Drive ();
			Steer ();
			NOS ();

			rigid.velocity = velocity;
		}

		EngineSound ();
	}

	void Steer ()
	{
		// The blend factor is 4 times the step; at a 0.02 s step the sideways speed closes 8% of
		// its gap to dir * steerSpeed each step.
		velocity.x = Mathf.Lerp (rigid.velocity.x, dir * steerSpeed, MnTime.fixedDeltaTime * 4f);
	}

	void Drive ()
	{
		if(gas > 0f) {
			// While a shift is in progress, gas is zeroed and the timer runs down, so the coast
			// branch below applies and EngineSound uses its shift pitch.
			if(gearTime > 0f) {
				gearTime -= MnTime.fixedDeltaTime;
				gas = 0f;
			}
			else {
				// The blend factor is fixedDeltaTime * accFinal, so a higher gear acceleration or
				// NOS closes the gap to speedFinal faster.
				velocity.z = Mathf.Lerp (rigid.velocity.z, speedFinal, MnTime.fixedDeltaTime * accFinal);
			}
			skidBrake = false;
		}

		// Braking applies only while the target is more than 1 unit above minSpeed; closer than
		// that, the code falls to the coast check instead.
		if (brake > 0f && velocity.z - minSpeed > 1f) {
			velocity.z = Mathf.Lerp (rigid.velocity.z, minSpeed, MnTime.fixedDeltaTime * breakForce);
			if (!skidBrake) {
				// Once set, the skid stays on while braking continues and clears only on gas or
				// coasting; it turns on only when braking above 2.5.
				skidBrake = (velocity.z > 2.5f);
			}
		} else if (gas == 0f) {
			// Coasting decays very slowly, with a factor of 0.1 * step.
			velocity.z = Mathf.Lerp (rigid.velocity.z, minSpeed, MnTime.fixedDeltaTime * 0.1f);
			skidBrake = false;
		}
				
		effectsAudio.BrakeSound (skidBrake);

		GearBox ();
	}

	void EngineSound ()
	{
		pitchGas = Mathf.Lerp (pitchGas, gas + nos * 0.25f, 0.1f);

		pitchEngine = MyMathf.Normalize (0.25f, 1f, minGearSpeed, maxGearSpeed, velocity.z);


		// During a shift the pitch sinks toward 20% of the speed term and ignores gas; otherwise
		// it blends 60% speed and 40% gas.
		if(gearTime > 0f) {
			pitchFinal = Mathf.Lerp (pitchFinal, pitchEngine * 0.2f, 0.1f);
		}
		else {
			pitchFinal = Mathf.Lerp (pitchFinal, pitchEngine * 0.6f + pitchGas * 0.4f, 0.5f);
		}

		if (effectsAudio)
			effectsAudio.EnginePitch (pitchFinal);
	}

	void GearBox ()
	{
		if (velocity.z >= maxGearSpeed) {

			// At the last entry of gearInfos no upshift happens, so curGear never passes
			// gearInfos.Length - 1.
			if(curGear + 1 == gearInfos.Length)
				return;

			curGear++;
			// Each GearInfo holds fractions; for example minSpeed 0.3 with maxSpeed 40 gives a
			// band floor of 12.
			minGearSpeed = gearInfos [curGear].minSpeed * maxSpeed;
			maxGearSpeed = gearInfos [curGear].maxSpeed * maxSpeed;
			gearAcc = gearInfos [curGear].acceleration * acceleration;

			gearTime = gearPassTime;

			// The gear sound and the exhaust burst fire halfway through the shift delay;
			// downshifts set the delay but play no effect.
			Invoke ("LateGearEffect", gearPassTime * 0.5f);
			
		} else if (velocity.z < minGearSpeed) {

			if(curGear == 0)
				return;

			curGear--;
			minGearSpeed = gearInfos [curGear].minSpeed * maxSpeed;
			maxGearSpeed = gearInfos [curGear].maxSpeed * maxSpeed;
			gearAcc = gearInfos [curGear].acceleration * acceleration;

			gearTime = gearPassTime;
		}
	}

	void LateGearEffect()
	{
		if (effectsAudio)
			effectsAudio.GearSound ();

		if (bodyRefs)
			bodyRefs.builderExhaust [0].OneShot ();
	}

	public void OnGamePause (object value)
	{
		// The value must be a boxed bool, or the cast throws; a kinematic body keeps its pose
		// while paused.
		var state = (bool)value;

		enabled = !state;
		rigid.isKinematic = state;

		if(state) {
			effectsAudio.EnginePitch (0f);
			effectsAudio.BrakeSound (false);
			effectsAudio.SkidSound (false);
		}
	}

	public void NOS ()
	{
		// With nos at 1, speedFinal is 1.25 * maxSpeed and accFinal is 1.5 * gearAcc; with nos at
		// 0, both equal their base values.
		speedFinal = maxSpeed + maxSpeed * nos * 0.25f;
		accFinal = gearAcc + gearAcc * nos * 0.5f;

		bodyRefs.builderExhaust [1].Emission (nos > 0f);
		effectsAudio.NosSound (nos > 0f);
	}
}
