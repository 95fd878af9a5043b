using UnityEngine;

/// <summary>
/// Unlocks game service achievements at thresholds: level 10, 20 and 30, overtakes 20, 30 and 40,
/// and a top speed of 180.
/// </summary>
public class MnAchs : Singleton<MnAchs> 
{
    
	/// <summary>
	/// Each check is independent, so a high value unlocks every lower tier too; level 25 unlocks
	/// td_level10 and td_level20, and repeated calls request them again.
	/// </summary>
	public void UnlockLevel(int value){
		if (value >= 10){
			SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("td_level10");
		} 
		if (value >= 20){
			SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("td_level20");
		}
		if (value >= 30){
			SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("td_level30");
		}	
	}
	
	public void Overtakes(int value){
		if (value >= 20){
			SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("td_driver");
		} 
		if (value >= 30){
			SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("td_overtaker");
		}
		if (value >= 40){
			SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("td_roadking");
		}	
	}
	
	public void TopSpeed(float value){
		if (value >= 180f){
			SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("td_speed");
		} 
	}

	
}
