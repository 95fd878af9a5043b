/// <summary>
/// The parts of a car save that BuilderAll builds: body, wheel and colour ids, and the upgrades.
/// </summary>
public class BuilderData
{
    public byte body;
    public byte wheel;
    public byte color;
    public float[] upgrades;

    public BuilderData(AssetCarSave save)
    {
        body = save.id;
        wheel = save.curWheel;
        color = save.curColor;
        upgrades = save.upgrades;
    }
}
