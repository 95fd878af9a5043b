using UnityEngine;
using System.Collections;

public class UIGame : Singleton<UIGame>
{
	public UILabel timerLabel;

	public FillMeter speed;
	public FillMeter distance;
	public FillMeter slowMo;
	public FillMeter nosMeter;
	public float slowMoCash = 1f;
	public float nosCash = 1f;

	public Color[] distanceColor;

	public GameObject speed100;

	private float spd;
	private float dist;

	private bool isSlowMo;
	private bool isNos;
	private bool isGreen = true;
	private bool spdShown = true;

	public GameObject missObj;
	public UILabel missLabel;

	void Start ()
	{
		if (Singleton<MnPhoton>.ins.maxPlayers == 1) {
			distance.gameObject.SetActive (false);
		}
	}
	
	void Update ()
	{
		Speed ();
		Distance ();
	}

    //-------------------------------
	void Speed ()
	{
		spd = Singleton<MnArena>.ins.myAvatar.racingBody.velocity.z; // m/s
		// The meter fills by the ratio to maxSpeed; with nos the ratio can go past 1.
		speed.Fill (spd / Singleton<MnArena>.ins.myAvatar.racingBody.maxSpeed);

		// Shown as km/h at x 20, as the score screen's top speed; 5 units/s shows as 100.
		spd = spd * 20f;

		speed.label.text = spd.ToString ("F0");

		if (spd > 100) {
			// spdShown starts true, so the badge only shows after speed first drops to 100 or
			// below and then rises above it.
			if (!spdShown) {
				spdShown = true;
				speed100.SetActive (true);

				StartCoroutine (SpeedLabel ());
			}
		} else if (spdShown) {
			spdShown = false;
			speed100.SetActive (false);
		}
	}

	IEnumerator SpeedLabel ()
	{
		yield return new WaitForSeconds (2f);

		speed100.SetActive (false);
			
		yield return null;
	}

	void Distance ()
	{
		// The gap to the rival in metres: z x 0.01 km, as MnMission counts distance.
		foreach (OnlineAvatar rival in Singleton<MnRound>.ins.onlineAvatarsDistance)
			if (rival != Singleton<MnArena>.ins.myAvatar)
				dist = (Singleton<MnArena>.ins.myAvatar.transform.localPosition.z - rival.transform.localPosition.z) * 10f;

		// The sign decides the colour: positive is green, negative red. The shown value is the
		// absolute distance.
		DistanceColor (dist);

		dist = Mathf.Abs (dist);

		distance.label.text = (dist / 1000f).ToString ("F1");
	}

	void DistanceColor (float value)
	{
		if (!isGreen && value > 0f) {
			distance.label.color = distanceColor [0];
			distance.fill.color = distanceColor [0];

			isGreen = true;
		} else if (isGreen && value < 0f) {
			distance.label.color = distanceColor [1];
			distance.fill.color = distanceColor [1];

			isGreen = false;
		}
	}

	public void Horn ()
	{
		Singleton<MnArena>.ins.myAvatar.Horn ();
	}

	public void ActivateNOS ()
	{
		if (!isNos) {
			Singleton<MnPlayer>.ins.Save ();
			StartCoroutine (NOS ());
		}
	}

	private IEnumerator NOS ()
	{
		isNos = true;

		while (nosCash > 0f) {
			// Drains at 0.2 per second of game time, so a full meter lasts about 5 s. The meter
			// is then hidden, so nos is used once.
			nosCash -= MnTime.deltaTime * 0.2f;
			nosMeter.Fill (nosCash);
			yield return new WaitForEndOfFrame ();
		}

		nosCash = 0f;
		isNos = false;

		nosMeter.gameObject.SetActive (false);
		
		yield return null;
	}

}
