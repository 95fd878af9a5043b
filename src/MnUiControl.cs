/// <summary>
/// The race HUD's labels that the mission and the police chase write.
/// </summary>
public class MnUiControl : Singleton<MnUiControl>
{
    public UILabel timerLabel;
    public UILabel nearMissLabel;
    public UILabel policeDistanceLb;
}
