/*
 * Garage button for one wheel set, taken from db0[1] by grid index and shown as a Wh_ sprite. A
 * lock appears when the wheel has a price and tempCarSave.wheels lacks its id. Selecting sets
 * curWheel on tempCarSave and rebuilds the preview. Only unlocked wheels are saved, and buying
 * records ownership, saves and refreshes the wheel grid.
 */
using UnityEngine;

public class ButtonWheel : MonoBehaviour
{
	public byte index;
	public UISprite assetSprite;
	public GameObject selectionMark;
	public GameObject lockMark;

	AssetWheel asset;

	public void SetButton()
	{
		asset = MnAssets.ins.dbParts.db0[1].GetByIndex(index) as AssetWheel;
		assetSprite.spriteName = "Wh_" + asset.id;

		SetMarks();
	}

	void SetMarks()
	{
		selectionMark.SetActive(false);
		lockMark.SetActive(false);

		if (asset.price != 0)
		{
			lockMark.SetActive(!MnAssets.ins.tempCarSave.wheels.Get(asset.id));
		}

		if (MnAssets.ins.tempCarSave.curWheel == asset.id)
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
		MnDebug.Log("BuildWheel");
		MnAssets.ins.tempCarSave.curWheel = asset.id;
		MnGarage.ins.BuildSelection();
	}

	void SelectionButtons()
	{
		MnUiGarage.ins.DisableGarageButtons();
		// The lock mark set in SetMarks is read here as the ownership state, so call order
		// matters.
		if (!lockMark.activeSelf)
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

		MnUiGarage.ins.selectButton.gameObject.SetActive(true);
	}

	public void Select()
	{
		AutoSelect();

		if (asset.price == 0 || MnAssets.ins.tempCarSave.wheels.Get(asset.id))
		{
			MnGarage.ins.SaveSelection();
		}
	}

	void SetSelect()
	{
		Messenger<string, bool>.Broadcast("Toggle", "ButtonWheel", false);
		selectionMark.SetActive(true);
	}

	void BuyButtonDeleg()
	{
		if (MnPlayer.ins.AddCash(-asset.price))
		{
			// Ownership is written into tempCarSave before SaveSelection, so the saved copy
			// includes it.
			MnAssets.ins.tempCarSave.curWheel = asset.id;
			ArrayEx.Set(ref MnAssets.ins.tempCarSave.wheels, asset.id, true, true);

			MnGarage.ins.SaveSelection();

			MnUiGarage.ins.gridWheel.UpdateButtons();

			Select();
		}
	}
}
