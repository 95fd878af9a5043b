/*
 * Fills the level info popup from the last used car and the current level's mission data.
 */
using UnityEngine;

public class PopupLevelInfo : MonoBehaviour
{
    public UILabel rewardLabel;
    public UILabel missionInfoLabel;
    public UILabel carName;
    public UISprite carSprite;

    public void Refresh()
    {
        // The car is looked up by its ID in dbParts with first argument 0, and its sprite name is
        // "body_" plus that ID.
        AssetBody body = Singleton<MnAssets>.ins.dbParts.GetByID(0, Singleton<MnPlayer>.ins.playerSave.lastCar) as AssetBody;
        carName.text = body.assetName;
        carSprite.spriteName = "body_" + body.id.ToString();

        AssetLevel level = Singleton<MnAssets>.ins.dbLevels.GetByIndex(Singleton<MnPlayer>.ins.levelSave.curLevel) as AssetLevel;

        rewardLabel.text = level.missionInfo.missionBonus.ToString();

        // Mission text takes the first match: police, then overtakes above 0, then any
        // checkpoints, else a plain finish-in-time text.
        if (level.missionInfo.isPolice)
        {
            missionInfoLabel.text = Localization.Get("RunFromPolice");
        }
        else
        if (level.missionInfo.overtakes > 0)
        {
            // missionTime is passed as argument 0 and the overtake count as argument 1.
            missionInfoLabel.text = Localization.Format("Overtake1In0Secs", level.missionInfo.missionTime, level.missionInfo.overtakes);
        }
        else
        if (level.missionInfo.checkPoints.Length > 0)
        {
            // Distance comes from the last checkpoint, scaled by 0.01, so 350 shows as 3.5.
            float distance = level.missionInfo.checkPoints[level.missionInfo.checkPoints.Length - 1].distance * 0.01f;

            missionInfoLabel.text = Localization.Format("Drive1KmIn0Secs", level.missionInfo.missionTime, distance.ToString("F1"));
        }
        else
        {
            missionInfoLabel.text = Localization.Get("FinishInTime");
        }
    }
}
