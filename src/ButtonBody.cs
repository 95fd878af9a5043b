/*
 * Garage button for one car body that shows its sprite and name plus a gift, lock or selection
 * mark, and sets up the shared garage buttons. If the body is the player's last car, it selects
 * itself during setup and clones its save into MnAssets.ins.tempCarSave, which the color, wheel
 * and upgrade buttons then read and edit. Buying charges cash, marks that copy owned, saves, and
 * refreshes the body grid.
 */
using UnityEngine;

public class ButtonBody : MonoBehaviour
{
	public byte index;
	
	public UISprite assetSprite;
	public UILabel assetName;

	public GameObject selectionMark;
	public GameObject lockMark;
	public GameObject giftMark;

	public AssetBody asset;
	public AssetCarSave assetSave;


	public void SetButton()
	{
		asset = MnAssets.ins.dbParts.db0[0].GetByIndex(index) as AssetBody;

		assetSprite.spriteName = "body_" + asset.id;
		assetName.text = asset.assetName;

		// The save is looked up by the body's id, not by the grid index.
		assetSave = MnAssets.ins.carSaves.GetByIndex(asset.id) as AssetCarSave;

		SetMarks();
	}

	void SetMarks()
	{
		selectionMark.SetActive(false);
		lockMark.SetActive(false);
		giftMark.SetActive(false);

		if (!assetSave.owned)
		{
			// For an unowned body the gift mark wins over the lock, and a free body with no gift
			// level shows neither.
			if (asset.giftLevel != -1)
			{
				giftMark.SetActive(true);
			}
			else if(asset.price != 0)
			{
				lockMark.SetActive(true);
			}
		}

		if (MnPlayer.ins.playerSave.lastCar == asset.id)
		{
			selectionMark.SetActive(true);
			AutoSelect();
		}
	}

	void AutoSelect()
	{
		SetSelect();
		BuildSelection();
		SelectionButtons();
	}

	void BuildSelection()
	{
		MnDebug.Log("BuildBody");
		
		MnAssets.ins.tempCarSave = (AssetCarSave)assetSave.Clone();
		MnGarage.ins.BuildSelection();
	}

	void SelectionButtons()
	{
		MnUiGarage.ins.DisableGarageButtons();

		if (asset.price == 0 ||	assetSave.owned)
		{
			MnUiGarage.ins.selectButton.enabled = true;
		}
		else
		{

			MnUiGarage.ins.coinPriceLabel.text = asset.price.ToString("F0");
			MnUiGarage.ins.coinPriceObj.SetActive(true);
			MnUiGarage.ins.buyButton.SetActive(true);
			EventDelegate.Set(MnGarage.ins.buyButtonDelegates, () => {
				BuyButtonDeleg();
				});
		}

		if (asset.giftLevel > -1)
		{
			// A gift level overrides the price path, because clearing the buttons again hides the
			// buy button set above. The label shows giftLevel + 1, so gift level 4 reads as level
			// 5 until maxLevel reaches 4.
			MnUiGarage.ins.DisableGarageButtons();
			if (asset.giftLevel <= MnPlayer.ins.levelSave.maxLevel)
			{
				MnUiGarage.ins.selectButton.enabled = true;
			}
			else
			{
				MnUiGarage.ins.giftLabelObj.SetActive(true);
				MnUiGarage.ins.giftLabel.text = Localization.Format("RequiresLevel0", (asset.giftLevel + 1).ToString());
			}
		}
		MnUiGarage.ins.selectButton.gameObject.SetActive(true);
	}

	public void Select()
	{
		AutoSelect();

		// Saving happens only for a body the player can use: one that is free, owned, or gifted at
		// a level already reached.
		if (asset.price == 0 || assetSave.owned)
		{
			MnGarage.ins.SaveSelection();
		}
		else if (asset.giftLevel > -1 && MnPlayer.ins.levelSave.maxLevel >= asset.giftLevel)
		{
			MnGarage.ins.SaveSelection();
		}
	}

	void SetSelect()
	{
		Messenger<string, bool>.Broadcast("Toggle", "ButtonBody", false);
		selectionMark.SetActive(true);
	}

	void BuyButtonDeleg()
	{
		if (MnPlayer.ins.AddCash(-asset.price))
		{
			MnAssets.ins.tempCarSave.owned = true;
			MnGarage.ins.SaveSelection();

			MnUiGarage.ins.gridBody.UpdateButtons();

			Select();
		}
	}
}
