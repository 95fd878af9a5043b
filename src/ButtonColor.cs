/*
 * Garage button for one paint color that tints its sprite and shows a lock when the color has a
 * price and is not in tempCarSave.colors. Selecting it writes the color into tempCarSave and
 * rebuilds the preview through MnGarage. Only an unlocked color is saved, and buying records it,
 * saves and refreshes the color grid.
 */
using UnityEngine;

public class ButtonColor : MonoBehaviour
{
	public byte index;
	public UISprite assetSprite;
	public GameObject selectionMark;
	public GameObject lockMark;

	AssetColor asset;

	public void SetButton()
	{
		asset = MnAssets.ins.dbColors.GetByIndex(index) as AssetColor;
		assetSprite.color = asset.tintColor;

		SetMarks();
	}

	void SetMarks()
	{
		selectionMark.SetActive(false);
		lockMark.SetActive(false);

		if (asset.price != 0)
		{
			lockMark.SetActive(!MnAssets.ins.tempCarSave.colors.Get(asset.id));
		}

		if (MnAssets.ins.tempCarSave.curColor == asset.id)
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
		MnDebug.Log("BuildColor");
		MnAssets.ins.tempCarSave.curColor = asset.id;
		MnGarage.ins.BuildSelection();
	}

	void SelectionButtons()
	{
		MnUiGarage.ins.DisableGarageButtons();
		// The lock mark doubles as the ownership flag here, so SetMarks must run before this.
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

		// Saves only a free or already bought color; a locked color is previewed but not stored.
		if (asset.price == 0 || MnAssets.ins.tempCarSave.colors.Get(asset.id))
		{
			MnGarage.ins.SaveSelection();
		}
	}

	void SetSelect()
	{
		Messenger<string, bool>.Broadcast("Toggle", "ButtonColor", false);
		selectionMark.SetActive(true);
	}

	void BuyButtonDeleg()
	{
		if (MnPlayer.ins.AddCash(-asset.price))
		{
			MnAssets.ins.tempCarSave.curColor = asset.id;
			ArrayEx.Set(ref MnAssets.ins.tempCarSave.colors, asset.id, true, true);

			MnGarage.ins.SaveSelection();

			MnUiGarage.ins.gridColor.UpdateButtons();

			Select();
		}
	}
}
