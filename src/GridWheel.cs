/*
 * Builds one ButtonWheel per wheel asset at Start and lays out the grid; UpdateButtons reruns
 * SetButton on every button to refresh its marks.
 */
using UnityEngine;

public class GridWheel : MonoBehaviour
{
	public GameObject buttonPrefab;
	public UIGrid grid;

	public ButtonWheel[] buttons;

	void Start()
	{
		CreateButtons();
	}

	void CreateButtons()
	{
		buttons = new ButtonWheel[MnAssets.ins.dbParts.db0[1].assets.Length];
		byte l = (byte)buttons.Length;
		for (byte j = 0; j < l; j++)
		{
			ButtonWheel button = Instantiate(buttonPrefab).GetComponent<ButtonWheel>();
			buttons[j] = button;
			button.transform.SetParent(transform);
			button.transform.Reset();

			// The index is set before SetButton, which looks the wheel up by it.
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
