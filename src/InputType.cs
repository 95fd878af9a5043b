public enum InputType
{
    keyboard,
    gyro,
    other,
    // The settings' "Hardware" control is the keyboard that MnInput polls.
    hardware = keyboard
}
