/*
 * Moves the world root by the negative of the offset; (0, 0, 100) moves it 100 back on Z.
 */
using UnityEngine;

public class MnWorld : Singleton<MnWorld> {

    public void Reposition(Vector3 value) {
        transform.position -= value;
    }
}
