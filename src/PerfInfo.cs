/// <summary>
/// One base stat of a body, 0 to 1: speed, acceleration, handling.
/// </summary>
[System.Serializable]
public class PerfInfo
{
    public float value;
}
