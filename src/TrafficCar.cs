/*
 * Drives one AI traffic car. Each physics step resets the frame's velocity, steers sideways toward
 * targetX, then drives forward and writes the sum to the rigidbody. A coroutine now and then sets
 * a new targetX from a free side sensor, and SetWarning flashes the headlights. Pausing disables
 * the script and makes the body kinematic.
 */
using UnityEngine;
using System.Collections;

public class TrafficCar : MonoBehaviour 
{
	public Rigidbody rigid;
	public ColliderCounter[] colAvoid;

	public GameObject frontLight;
	public GameObject backLight;
	public GameObject brakeLight;

	public GameObject[] signals;

	public float minSpeed = 35f;
	public float defSpeed = 45;
	public float maxSpeed = 60f;

	Vector3 velocity;
	Vector3 localVelocity;

	public bool isSteering;
	float targetX;

	public float steerSpeed = 1f;

	public int steerChance = 5;

	Coroutine warningCoroutine;

	void Start()
	{
		frontLight.SetActive(true);
		backLight.SetActive(true);

		// Randomizes cruise speed between its set value and maxSpeed, for example from 45 to 60.
		defSpeed = UnityEngine.Random.Range(defSpeed, maxSpeed);
		velocity.z = defSpeed;

		targetX = transform.position.x;

		StartCoroutine(CheckSteer());

		// Applies the current pause state at spawn.
		OnPause();
	}

	void FixedUpdate()
	{
		localVelocity = Vector3.zero;

		// Steer must run before Drive, since Drive writes localVelocity, lateral part included, to
		// the rigidbody.
		Steer();
		Drive();
	}

	void Drive()
	{
		// While colAvoid[0] detects something, speed eases toward minSpeed and the brake light is
		// on; once clear, it eases back toward defSpeed.
		if (colAvoid[0].colCount > 0)
		{
			velocity.z = Mathf.Lerp(velocity.z, minSpeed, MnTime.deltaTime);
		}
		else
		{
			velocity.z = Mathf.Lerp(velocity.z, defSpeed, MnTime.deltaTime);
		}

		brakeLight.SetActive(colAvoid[0].colCount > 0);

		// Forward speed is halved, so a speed of 50 moves the body at 25.
		localVelocity += transform.forward * velocity.z * 0.5f;

		rigid.velocity = localVelocity;
	}

	void Steer()
	{
		velocity.x = targetX - transform.position.x;

		// Within 0.002 of the target, the car snaps to targetX and ends the lane change.
		if (Mathf.Abs(velocity.x) > 0.002f)
		{
			localVelocity.x = Mathf.Clamp(velocity.x, -steerSpeed, steerSpeed);
		}
		else
		{
			Vector3 p = transform.position;
			p.x = targetX;
			transform.position = p;

			isSteering = false;
		}


		signals[0].SetActive(velocity.x < -0.03f);
		signals[1].SetActive(velocity.x > 0.03f);
	}

	IEnumerator CheckSteer()
	{
		yield return new WaitForSeconds(1f);

		do
		{
			if (!isSteering)
			{
				// The int Range excludes its upper bound, so this picks sensor 1 or 2. With
				// steerChance 5, a free side is taken in about 5% of the one-second checks.
				int colNo = UnityEngine.Random.Range(1, 3);
				if (colAvoid[colNo].colCount == 0 && UnityEngine.Random.Range(0, 100) < steerChance)
				{
					isSteering = true;
					targetX = colAvoid[colNo].transform.position.x;
				}
			}

			yield return new WaitForSeconds(1f);
		}
		while (true);
	}

	public void SetWarning()
	{
		if (warningCoroutine != null)
			StopCoroutine(warningCoroutine);

		warningCoroutine = StartCoroutine(Warning());
	}

	IEnumerator Warning()
	{
		for (int i = 0; i < 5; i++)
		{
			frontLight.SetActive(!frontLight.activeSelf);
			yield return new WaitForSeconds(0.25f);
		}
		frontLight.SetActive(true);
		yield return null;
	}

	#region Pause

	void OnPause()
	{
		enabled = !MnTime.isPaused;
		GetComponent<Rigidbody>().isKinematic = MnTime.isPaused;
	}

	void Awake()
	{
		MnTime.OnPause += OnPause;
	}

	void OnDestroy()
	{
		MnTime.OnPause -= OnPause;
	}

	#endregion
}
