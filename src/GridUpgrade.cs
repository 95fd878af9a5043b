/*
 * Refreshes every upgrade button and the NOS button, then resets the garage buttons to just an
 * enabled select button.
 */
using UnityEngine;

public class GridUpgrade : MonoBehaviour
{
	public ButtonUpgrade[] buttons;

	public NosButton nosButton;

	public void UpdateButtons()
	{
		byte l = (byte)buttons.Length;
		for (byte j = 0; j < l; j++)
		{
			buttons[j].SetButton();
		}

		nosButton.SetButton();

		MnUiGarage.ins.DisableGarageButtons();
		MnUiGarage.ins.selectButton.enabled = true;
		MnUiGarage.ins.selectButton.gameObject.SetActive(true);
	}
}
