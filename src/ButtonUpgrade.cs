/*
 * Garage button for one performance upgrade slot, read from tempCarSave.upgrades at index. It
 * labels the current step and prices the next one from the body's performance value. A purchase
 * adds 0.5 to the slot, saves, and refreshes the upgrade grid and powers panel.
 */
using UnityEngine;

public class ButtonUpgrade : MonoBehaviour 
{
	public byte index;

	float curValue;

	public UILabel valueLabel;

	int price;

	public void SetButton()
	{
		SetMarks();
	}

	void SetMarks()
	{
		curValue = MnAssets.ins.tempCarSave.upgrades.Get(index);

		valueLabel.text = "%+" + (curValue + 0.5f);

		// 1.5 is the top step, so from 0 it takes three purchases of 0.5.
		if (curValue == 1.5f)
			valueLabel.text = Localization.Get("Max");

		AssetBody body = MnAssets.ins.dbParts.GetByID(0, MnAssets.ins.tempCarSave.id) as AssetBody;
		// Example: a perf value of 0.5 with curValue 0.5 gives (1.0 + 0.05) * 10000 = 10500.
		price = Mathf.FloorToInt((body.perfInfos[index].value * 2f + curValue * 0.1f) * 10000f);
	}

	void SelectionButtons()
	{
		MnUiGarage.ins.DisableGarageButtons();

		if (curValue != 1.5f)
		{
			MnUiGarage.ins.coinPriceLabel.text = price.ToString("F0");
			MnUiGarage.ins.coinPriceObj.SetActive(true);
			MnUiGarage.ins.upgradeButton.SetActive(true);
			EventDelegate.Set(MnGarage.ins.upgradeButtonDelegates, () => {
				UpButtonDeleg();
			});
		}

		MnUiGarage.ins.selectButton.enabled = true;
		MnUiGarage.ins.selectButton.gameObject.SetActive(true);
	}

	public void Select()
	{
		SelectionButtons();
	}

	void UpButtonDeleg()
	{
		if (MnPlayer.ins.AddCash(-price))
		{
			ArrayEx.Set(ref MnAssets.ins.tempCarSave.upgrades, index, curValue + 0.5f, true);

			MnGarage.ins.SaveSelection();
			MnUiGarage.ins.gridUpgrade.UpdateButtons();

			MnUiGarage.ins.powersPanel.Set();
		}
	}
}
