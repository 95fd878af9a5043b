/*
 * Whenever this object's z is above 100, the world root is set another 100 units back on Z.
 */
using UnityEngine;

public class WorldMove : MonoBehaviour {

    Vector3 offset;
    void FixedUpdate() {

        if (transform.position.z > 100) {
            offset.z -= 100;
            MnWorld.ins.transform.position = offset;
        }

    }

}
