/*
 * Keeps a working copy of the current car: tempCarSave is cloned from currentCarSave on reset and
 * built into the garage preview, then cloned back on save.
 */
using UnityEngine;
using System.Collections.Generic;

public class MnGarage : Singleton<MnGarage> 
{
	public BuilderAll builderAll;
	public List<EventDelegate> buyButtonDelegates;
	public List<EventDelegate> upgradeButtonDelegates;
	public GameObject menuCam;
	public GameObject garageCam;
	
	private void Start () 
	{
		ResetSelection();
	}
	
	public void BuildSelection(){
		builderAll.BuildData(new BuilderData(Singleton<MnAssets>.ins.tempCarSave));
		builderAll.BuildAll();
		Singleton<MnUiGarage>.ins.powersPanel.Set();
	}
	
	public void SaveSelection(){
		MnDebug.Log("SaveSelection");
		// Only copies the data; the preview and the powers panel are not rebuilt here.
		Singleton<MnAssets>.ins.currentCarSave = (AssetCarSave)Singleton<MnAssets>.ins.tempCarSave.Clone();
	}
	
	public void ResetSelection(){
		// Discards unsaved edits by copying the saved car back, then rebuilds the preview and the
		// powers panel.
		Singleton<MnAssets>.ins.tempCarSave = (AssetCarSave)Singleton<MnAssets>.ins.currentCarSave.Clone();
		BuildSelection();
	}
}
