/*
 * Feeds a RacingBody's state into the VehicleHud on the same object every frame.
 */
using UnityEngine;

public class VehicleHudHelper : MonoBehaviour {

    VehicleHud vehicleHud;
    RacingBody racingBody;

    void Awake()
    {
        vehicleHud = GetComponent<VehicleHud>();
        // GetComponentInParent also checks this object itself before moving up the hierarchy.
        racingBody = transform.GetComponentInParent<RacingBody>();
    }

    void Update()
    {
        // Forward velocity is scaled by 20, so 3 becomes a speed reading of 60.
        vehicleHud.SetSpeed (racingBody.velocity.z * 20f);
        // Scaled by 0.9, so a pitchFinal of 1 places the RPM needle at 90% of its sweep.
        vehicleHud.SetRPMRatio(racingBody.pitchFinal * 0.9f);
        vehicleHud.SetGear (racingBody.curGear);
    }
}
