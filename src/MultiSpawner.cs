/*
 * Base spawner whose slot parent is its own transform for any index; subclasses override it.
 */
using UnityEngine;

public class MultiSpawner : MonoBehaviour {

    public virtual Transform ParentTransform(int index, int max) {
        return transform;
    }
}
