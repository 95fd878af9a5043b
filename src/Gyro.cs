/*
 * Turns the device accelerometer into a smoothed, calibrated tilt in curAc, clamped on each axis
 * to -1..1. ResetAxes takes the current reading as zero only when autoCalibrate is set or
 * calibration is forced; Start and each level load call it unforced.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Gyro : MonoBehaviour {

    public float sens = 1;
    public bool autoCalibrate;
    public float lerpSpeed = 10;
    public Vector3 curAc;
    Vector3 zeroAc;
    Vector3 smtAc;

    void Start() {
        ResetAxes(false);
    }
    void OnLevelWasLoaded(int level) {
        ResetAxes(false);
    }

    public void ResetAxes(bool forceCalib) {
        if (autoCalibrate || forceCalib) {
            zeroAc = Input.acceleration;
            smtAc = Vector3.zero;
        }
    }

    void FixedUpdate() {
        Gyros();
    }

    void Gyros() {
        // Each step moves deltaTime × lerpSpeed of the way toward the calibrated reading.
        smtAc = Vector3.Lerp(smtAc, (Input.acceleration - zeroAc), Time.deltaTime * lerpSpeed);
        curAc = smtAc * sens;
        curAc.x = Mathf.Clamp(curAc.x, -1, 1);
        curAc.y = Mathf.Clamp(curAc.y, -1, 1);
        curAc.z = Mathf.Clamp(curAc.z, -1, 1);
    }

    void OnDisable() {
        curAc = Vector3.zero;
    }
}
