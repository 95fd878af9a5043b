/*
 * One level tile on the selection board: on each board Refresh event, it shows itself only if its
 * level is unlocked, with either its score or its mission text; a click sets up career mode for
 * that level and opens the level info popup.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour 
{
	public int levelIndex;
	private AssetLevel assetLevel;
	public UISprite sceneBG;
	public UISprite sceneSprite;
	public UISprite missionBG;
	public UILabel missionLabel;
	public GameObject arrow;
		

	private void Awake(){
		// It subscribes in Awake and unsubscribes in OnDestroy, so a tile hidden by Refresh stays
		// subscribed and can reappear once its level is unlocked.
		LevelSelectionBoard.Refresh += Refresh;
	}
	
	private void Refresh(){
		assetLevel = (AssetLevel)Singleton<MnAssets>.ins.dbLevels.GetByIndex(levelIndex);
		bool unlocked = Singleton<MnPlayer>.ins.levelSave.unlocked.Get(assetLevel.id);
		gameObject.SetActive(unlocked);
		if (!unlocked)
		return;
		
		sceneSprite.spriteName = assetLevel.scene;
		int score = Singleton<MnPlayer>.ins.levelSave.score.Get(assetLevel.id);
		// A positive score turns both backgrounds green and shows the score; otherwise the mission
		// number is 1-based, so index 0 shows mission 1.
		if (score > 0){
			sceneBG.color = new Color(0.27f,0.48f,0.07f);
			missionBG.color = sceneBG.color;
			missionLabel.text = score.ToString();
			missionLabel.applyGradient = false;
		} else {
			missionLabel.text = Localization.Format("Mission0", levelIndex + 1);
		}
		// The arrow marks only the tile whose index equals maxLevel.
		arrow.SetActive(levelIndex == Singleton<MnPlayer>.ins.levelSave.maxLevel);
	}
	
	/// <summary>
	/// Relies on assetLevel having been set by an earlier Refresh.
	/// </summary>
	private void OnClick (){
		Singleton<MnPlayer>.ins.levelSave.curLevel = levelIndex;
        
		Singleton<MnAssets>.ins.gameMode.mode = "Career";
		Singleton<MnAssets>.ins.gameMode.scene = assetLevel.scene;
		Singleton<MnAssets>.ins.gameMode.dayTime = assetLevel.dayTime;
		Singleton<MnUiMain>.ins.refPopups.SetActive(true);
		Singleton<MnUiMain>.ins.refPopupLevelInfo.SetActive(true);
		// Energy decides which group shows: above 0 the start button, otherwise the wait
		// countdown.
		Singleton<MnUiMain>.ins.refStartCareerButton.SetActive(Singleton<MnPlayer>.ins.playerSave.energy > 0);
		Singleton<MnUiMain>.ins.refCareerWaitGroup.SetActive(Singleton<MnPlayer>.ins.playerSave.energy <= 0);
	}
	
	private void OnDestroy(){
		LevelSelectionBoard.Refresh -= Refresh;
	}
}
