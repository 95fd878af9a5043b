using UnityEngine;

public class InputCor : MonoBehaviour {

    public float gas;
    public float brake;

    public void SetGas(float value) {
        gas = value;
        SendVertical();
    }

    public void SetBrake(float value) {
        brake = value;
        SendVertical();
    }

    /// <summary>
    /// Any brake above 0 overrides gas with full reverse (-1). Releasing the brake restores the
    /// current gas value. The brake also goes to jump, which the car brakes by.
    /// </summary>
    void SendVertical() {

        MnInput.ins.SetJump(brake);
        if (brake > 0) {
            MnInput.ins.SetVertical(-1);
        } else {
            MnInput.ins.SetVertical(gas);
        }

    }
}
