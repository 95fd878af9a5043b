/*
 * Holds one shared set of control values that avatars read: horizontal, vertical, jump and four
 * fire slots. In keyboard mode FixedUpdate overwrites them from Unity's input axes each physics
 * step. In gyro mode only horizontal comes from the Gyro, and the other values change only through
 * the Set and Add calls. Every value is zeroed on enable and on disable.
 */
using UnityEngine;

public class MnInput : Singleton<MnInput> {

    public float horizontal;
    public float vertical;
    public float jump;
    public InputType inputType;
    public Gyro gyro;
    public float[] fires = new float[4];

    void FixedUpdate() {

        if (inputType == InputType.keyboard) {
            horizontal = Input.GetAxis("Horizontal");
            vertical = Input.GetAxis("Vertical");
            jump = Input.GetAxis("Jump");
            
            // Slot 0 is never filled from the keyboard.
            fires[1] = Input.GetAxis("Fire1");
            fires[2] = Input.GetAxis("Fire2");
            fires[3] = Input.GetAxis("Fire3");

        } else if (inputType == InputType.gyro) {
            horizontal = gyro.curAc.x;
        }
    }

    void OnEnable() {
        Reset();
    }

    void OnDisable() {
        Reset();
    }

    public void Reset() {
        horizontal = 0;
        vertical = 0;
        jump = 0;
        for (byte i = 0; i < fires.Length; i++) {
            fires[i] = 0;
        }
    }

    public void SetHorizontal(float value) {
        horizontal = value;
    }

    public void SetVertical(float value) {
        vertical = value;
    }

    public void SetJump(float value) {
        jump = value;
    }

    public void SetFire(byte index, float value) {
        fires[index] = value;
    }

    public void AddHorizontal(float value) {
        horizontal += value;
    }

    public void AddVertical(float value) {
        vertical += value;
    }

    public void AddJump(float value) {
        jump += value;
    }

    /// <summary>
    /// In keyboard mode the next FixedUpdate overwrites added values, except in fire slot 0.
    /// </summary>
    public void AddFire(byte index, float value) {
        fires[index] += value;
    }
}
