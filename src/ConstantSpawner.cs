/*
 * Returns a preset transform for each index, so index must lie inside the array.
 */
using UnityEngine;

public class ConstantSpawner : MultiSpawner {

    public Transform[] tranforms;

    public override Transform ParentTransform(int index, int max) {
        return tranforms[index];
    }

}
