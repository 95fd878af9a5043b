/*
 * Spawns traffic cars over Photon once a round starts. The master client may reverse the traffic
 * and runs a loop that picks a lane and a car through chained percent checks. It then sends
 * rSpawnTraffic with the car index and the lane to all clients, buffered, and each client
 * instantiates the car itself. In Career mode, every client applies the reverse setting from its
 * mission target.
 */
using UnityEngine;
using System.Collections;

public class TrafficSpawner : MonoBehaviour {

	public TrafficSpawnPoint[] spawnPoints;

	PhotonView photonView;

	int lane;

	AssetTrafficCar trafficCar;

	float minTime = 0.25f;
	float maxTime = 2f;

	int spawnChance = 75;
	int reverseChance = 50;

	void Start () {
		Singleton<MnArena>.ins.OnRoundStarted += Init;
	}

	void Init ()
	{
		MnRound.isReverse = false;
		
		photonView = GetComponent<PhotonView>();

		if(PhotonNetwork.isMasterClient) {
			// Random.Range(0, 100) yields 0..99, so a chance of 50 passes on 50 of the 100 values.
			if(Singleton<MnAssets>.ins.gameMode.mode != "Career" && reverseChance > Random.Range(0, 100)) {
				photonView.RPC("rReverse", PhotonTargets.AllBuffered);
			}

			MnDebug.Log("TrafficSpawnChance: " + spawnChance);

			StartCoroutine(SpawnInvoke());
		}

		// This check runs on every client, not only on the master.
		if(Singleton<MnAssets>.ins.gameMode.mode == "Career" && Singleton<MnMission>.ins.targetInfo.isReverse) {
			photonView.RPC("rReverse", PhotonTargets.AllBuffered);
		}
	}

	IEnumerator SpawnInvoke ()
	{
		photonView.RPC("rResetPos", PhotonTargets.AllBufferedViaServer);

		float invokeTime = 2f;

		while(!Singleton<MnArena>.ins.isFinished) {
			yield return new WaitForFixedUpdate();

			Flow ();

			// The wait eases from 2 s at standstill to 0.25 s at a forward speed of 30 or more; at
			// 15 it is 1.125 s. The speed comes from the first entry of onlineAvatarsDistance.
			invokeTime = Mathf.Lerp(maxTime, minTime, Mathf.Clamp01(Singleton<MnRound>.ins.onlineAvatarsDistance[0].rigidBody.velocity.z / 30));

			yield return new WaitForSeconds(invokeTime);
		}

		yield return null;
	}

	/// <summary>
	/// The first failed check ends the step with no spawn; RandomLane moves the lane on even when a
	/// later check fails.
	/// </summary>
	void Flow ()
	{
		if(!Singleton<MnArena>.ins.isAction)
			return;

		if(MnTime.isPaused)
			return;
		
		if(!GeneralChance())
			return;

		if(!RandomLane())
			return;

		if(!LaneChance())
			return;
		
		if(!RandomCar())
			return;
		

		// The byte casts carry the asset index and the lane in one byte each.
		photonView.RPC("rSpawnTraffic", PhotonTargets.AllBufferedViaServer, (byte)Singleton<MnAssets>.ins.dbTraffic.curIndex, (byte)lane);
	}

	bool GeneralChance ()
	{
		return spawnChance > Random.Range(0, 100);
	}

	bool RandomLane ()
	{
		lane++;
		// Lanes are tried in turn; a point that still holds a traffic car counts as taken.
		lane %= spawnPoints.Length;

		return spawnPoints[lane].count < 1;
	}

	bool LaneChance ()
	{
		return spawnPoints[lane].spawnChance > Random.Range(0, 100);
	}

	bool RandomCar ()
	{
		trafficCar = (AssetTrafficCar)Singleton<MnAssets>.ins.dbTraffic.GetByOrder(1);

		// The chosen asset's spawnRate works as a further percent check.
		return trafficCar.spawnRate > Random.Range(0, 100);
	}

	[PunRPC]
	void rResetPos ()
	{
		MnDebug.Log("rResetPos");
		
		foreach(TrafficLane tl in Singleton<MnTrafficLanes>.ins.lanes) {
			var newPos = tl.transform.localPosition;
			newPos.z = 0f;
			tl.transform.localPosition = newPos;
		}

	}

	[PunRPC]
	void rSpawnTraffic (byte index, byte lane)
	{
		var asset = Singleton<MnAssets>.ins.dbTraffic.GetByIndex(index);

		GameObject clone = Instantiate(asset.gameObject, spawnPoints[lane].transform.position, spawnPoints[lane].transform.rotation);
		clone.transform.SetParent(Singleton<MnWorld>.ins.transform);
		clone.SetActive (true);

		// With more than one player, the car is frozen and parented to the matching TrafficLane,
		// so it moves with that lane on every client.
		if(Singleton<MnPhoton>.ins.maxPlayers > 1) {
			clone.GetComponent<TrafficCar>().enabled = false;
			clone.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			clone.transform.SetParent(Singleton<MnTrafficLanes>.ins.lanes[lane].transform);
			clone.transform.localEulerAngles = Vector3.zero;
		}

	}

	[PunRPC]
	void rReverse ()
	{
		MnDebug.Log("rReverse");

		MnRound.isReverse = true;
		// Only the first two spawn points and lanes are turned.
		spawnPoints[0].transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		spawnPoints[1].transform.localEulerAngles = new Vector3(0f, 180f, 0f);

		Singleton<MnTrafficLanes>.ins.lanes[0].Reverse();
		Singleton<MnTrafficLanes>.ins.lanes[1].Reverse();
	}

	void OnDestroy ()
	{
		// Unsubscribes so the arena does not call Init on a destroyed spawner.
		Singleton<MnArena>.ins.OnRoundStarted -= Init;
	}
}
