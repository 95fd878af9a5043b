/*
 * Runs the local mission. Awake picks the level asset for the game mode, places the checkpoint and
 * finish triggers, and starts the countdown from missionTime. While the arena is in action, Update
 * runs the clocks, losing when the countdown hits zero, and tracks distance and speed from the
 * local avatar. Checkpoint and near-miss reports feed in, and the level ends once every checkpoint
 * is passed.
 */
using UnityEngine;

public class MnMission : Singleton<MnMission> 
{
	public MissionInfo currentInfo;
	public MissionInfo targetInfo;

	public float totalScore = 0f;
	public float totalDistance = 0f;

	public float curSpeed = 0f;
	public float topSpeed = 0f;

	public AssetLevel assetLevel;

	public float timeLeft = 0f;
	public float timer;

	int curCheckpoint = 0;

	public int remainingLife = 1;

	void Awake()
	{
		base.Awake();

		if (MnAssets.ins.gameMode.mode == "Career")
		{
			assetLevel = MnAssets.ins.dbLevels.GetByIndex(MnPlayer.ins.levelSave.curLevel) as AssetLevel;
		}
		else if (MnAssets.ins.gameMode.mode == "Arena")
		{
			assetLevel = MnAssets.ins.assetLevelArena;
		}
		else if (MnAssets.ins.gameMode.mode == "Endless")
		{
			assetLevel = MnAssets.ins.assetLevelEndless;
		}

		targetInfo = assetLevel.missionInfo;

		SetCheckpoints();

		timeLeft = targetInfo.missionTime;
	}

	void Update()
	{
		if (!MnArena.ins.isAction)
			return;

		timer += MnTime.deltaTime;

		// A missionTime of 0 leaves timeLeft at 0, so no countdown runs and time never runs out.
		if (timeLeft > 0)
		{
			timeLeft -= MnTime.deltaTime;

			if (timeLeft <= 0f)
			{
				timeLeft = 0f;
				MnArena.ins.myAvatar.Win(false);
			}

			MnUiControl.ins.timerLabel.text = timeLeft.ToString("F1");
		}

		if (MnArena.ins.myAvatar != null)
		{
			// Scales the raw values: a z of 25000 gives a distance of 250, and a velocity.z of 5
			// gives a speed of 100.
			totalDistance = MnArena.ins.myAvatar.transform.localPosition.z * 0.01f;

			curSpeed = MnArena.ins.myAvatar.racingBody.velocity.z * 20f;
			if (curSpeed > topSpeed)
				topSpeed = curSpeed;
		}
	}

	void SetCheckpoints()
	{
		if (targetInfo.checkPoints.Length == 0)
		{
			return;
		}

		// Every entry but the last becomes a checkpoint trigger and the last becomes the finish.
		// For example, distances 1000, 2000 and 3000 give triggers at 1000 and 2000 and the finish
		// at 3000.
		for (int i = 0; i < targetInfo.checkPoints.Length - 1; i++)
		{
			GameObject go = Instantiate(MnAssets.ins.checkpointTrigger);
			go.transform.SetParent(MnWorld.ins.transform);
			go.transform.Reset();
			go.transform.localPosition = new Vector3(0, 0, targetInfo.checkPoints[i].distance);
		}

		GameObject gof = Instantiate(MnAssets.ins.finishTrigger);
		gof.transform.SetParent(MnWorld.ins.transform);
		gof.transform.Reset();
		gof.transform.localPosition = new Vector3(0, 0, targetInfo.checkPoints[targetInfo.checkPoints.Length - 1].distance);
	}

	public void CheckpointTrigged()
	{
		if (timeLeft > 0)
			timeLeft += targetInfo.checkPoints[curCheckpoint].bonusTime;

		curCheckpoint++;

		// Completion needs one report per entry, the finish included.
		if (curCheckpoint == targetInfo.checkPoints.Length)
		{
			LevelCompleted();
		}
	}

	public void NeadMissed()
	{
		// Misses below a speed of 75 are ignored.
		if (curSpeed < 75f)
			return;

		currentInfo.overtakes++;
		MnUiControl.ins.nearMissLabel.text = currentInfo.overtakes.ToString();

		// Without an overtake target, misses only count and never end the mission early.
		if (targetInfo.overtakes == 0)
			return;

		if (CheckMissionSucceed())
		{
			MnArena.ins.myAvatar.Win(true);
		}
	}

	public bool CheckMissionSucceed()
	{
		// Each goal applies only when its target is nonzero.
		if (targetInfo.missionTime != 0 && currentInfo.missionTime > targetInfo.missionTime)
			return false;

		if (targetInfo.overtakes != 0 && currentInfo.overtakes < targetInfo.overtakes)
			return false;

		return true;
	}
	private void LevelCompleted()
	{
		MnDebug.Log("LevelCompleted");

		if (CheckMissionSucceed())
		{
			MnArena.ins.myAvatar.Win(true);
		}
		else
		{
			MnArena.ins.myAvatar.Win(false);
		}
	}
}
