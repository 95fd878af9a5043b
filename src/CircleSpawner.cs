/*
 * Spreads max spawn slots evenly round a circle by turning the pivot about Y; index 1 of 4 gives
 * 90 degrees.
 */
using UnityEngine;

public class CircleSpawner : MultiSpawner {

    public Transform spawnPivot;
    public Transform spawnParent;

    public override Transform ParentTransform(int index, int max) {
        float playerDegree = (360.0f / max) * index;
        spawnPivot.eulerAngles = new Vector3(0, playerDegree, 0);
        MnDebug.Log("playerDegree: " + playerDegree);
        return spawnParent;
    }

}
