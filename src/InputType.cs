public enum InputType
{
    keyboard,
    gyro,
    hardware,
    other
}
