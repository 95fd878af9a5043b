/*
 * Garage button for the NOS amount in tempCarSave.curNos. It offers a step of 0.25, or just the
 * rest up to 1 once the amount passes 0.75, priced at 7500 per full unit. Buying adds that step,
 * saves and refreshes the upgrade grid.
 */
using UnityEngine;

public class NosButton : MonoBehaviour
{
	float curValue;

	public UILabel valueLabel;

	float fillAmount;
	int price = 5000;

	public void SetButton()
	{
		SetMarks();
	}

	void SetMarks()
	{
		curValue = MnAssets.ins.tempCarSave.curNos;

		// Example: curNos 0.9 gives a step of 0.1 and a price of 750. At 1 the step and price are
		// 0, so no upgrade button shows.
		if (curValue > 0.75f)
		{
			fillAmount = 1f - curValue;
		}
		else
		{
			fillAmount = 0.25f;
		}

		valueLabel.text = "+" + (fillAmount * 100f).ToString("F0");

		if (curValue >= 1f)
			valueLabel.text = Localization.Get("Max");

		price = Mathf.CeilToInt(fillAmount * 7500f);
	}

	void SelectionButtons()
	{
		MnUiGarage.ins.DisableGarageButtons();

		if (price > 0)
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
			MnAssets.ins.tempCarSave.curNos += fillAmount;

			MnGarage.ins.SaveSelection();
			MnUiGarage.ins.gridUpgrade.UpdateButtons();

			MnUiGarage.ins.powersPanel.Set();
		}
	}
}
