/*
 * Builds one ButtonColor per color asset at Start and lays out the grid; UpdateButtons reruns
 * SetButton on every button to refresh its marks.
 */
using UnityEngine;

public class GridColor : MonoBehaviour
{
	public GameObject buttonPrefab;
	public UIGrid grid;

	public ButtonColor[] buttons;

	void Start()
	{
		CreateButtons();
	}

	void CreateButtons()
	{
		buttons = new ButtonColor[MnAssets.ins.dbColors.assets.Length];
		byte l = (byte)buttons.Length;
		for (byte j = 0; j < l; j++)
		{
			ButtonColor button = Instantiate(buttonPrefab).GetComponent<ButtonColor>();
			buttons[j] = button;
			button.transform.SetParent(transform);
			button.transform.Reset();

			// The index is set before SetButton, which looks the color up by it.
			button.index = j;
			button.SetButton();
		}
		grid.Reposition();
	}

	public void UpdateButtons()
	{
		byte l = (byte)buttons.Length;
		for (byte j = 0; j < l; j++)
		{
			buttons[j].SetButton();
		}
	}
}
