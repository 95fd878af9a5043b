/*
 * Runs a police chase on levels whose mission sets isPolice. The object creeps forward until the
 * round starts, then closes in on the player in step with the mission timer and shows its distance
 * to an avatar. An intro coroutine spawns the police car and briefly points the camera at it.
 */
using UnityEngine;
using System.Collections;

public class PoliceLevel : MonoBehaviour
{
    public GameObject policeCar;
    public Transform lookPos;

    private Vector3 startPos;
    private Vector3 targetPos;
    private Vector3 speed = new Vector3(0, 0, 1);

    private float timer = 0f;
    private float chaseProgress;

    private float distanceValue;

    void Start()
    {
        transform.SetParent(Singleton<MnWorld>.ins.transform);
        transform.position = new Vector3(0f, 0f, -6f);
        // Non-police levels disable the component, which stops Update, and return before anything
        // is spawned.
        enabled = Singleton<MnMission>.ins.targetInfo.isPolice;

        if (!enabled)
            return;

        StartCoroutine(PoliceStarting());

        Singleton<MnRound>.ins.policeCar = this.transform;
    }

    void Update()
    {
        if (!Singleton<MnArena>.ins.isStarted)
        {
            transform.localPosition += speed * MnTime.deltaTime;
            // startPos keeps the last pre-start position, the fixed origin of the chase.
            startPos = transform.localPosition;
        }

        if (Singleton<MnArena>.ins.isAction)
        {
            // Elapsed over total mission time: at 30 of 60 seconds the car is halfway to 0.6
            // behind the player, and Lerp clamps so it stays there past the limit.
            chaseProgress = Singleton<MnMission>.ins.timer / Singleton<MnMission>.ins.targetInfo.missionTime;

            targetPos = Singleton<MnArena>.ins.myAvatar.transform.localPosition;
            targetPos.z -= 0.6f;

            transform.localPosition = Vector3.Lerp(startPos, targetPos, chaseProgress);

            distanceValue = Singleton<MnArena>.ins.onlineAvatars[1].transform.localPosition.z - transform.localPosition.z;
            // The z gap to avatar index 1 is scaled by 0.01 for display, so 250 units shows 2.5
            // KM.
            distanceValue *= 0.01f;

            Singleton<MnUiControl>.ins.policeDistanceLb.text = distanceValue.ToString("F1") + " KM";
        }
    }

    public IEnumerator PoliceStarting()
    {
        GameObject spawnedCar = Instantiate(policeCar, transform.position, transform.rotation);
        spawnedCar.transform.SetParent(transform);
        yield return new WaitForSeconds(0.5f);

        Singleton<MnMainCam>.ins.ChangeCam(lookPos, 1.25f);
        yield return new WaitForSeconds(3f);
        Singleton<MnMainCam>.ins.ChangeCam(Singleton<MnMainCam>.ins.CamNo(Singleton<MnPlayer>.ins.playerSave.cam));
        
        yield return null;
    }
}
