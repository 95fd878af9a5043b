/*
 * Builds one ButtonBody per body asset at Start and lays out the grid; UpdateButtons reruns
 * SetButton on every button to refresh its marks.
 */
using UnityEngine;

public class GridBody : MonoBehaviour
{
	public GameObject buttonPrefab;
	public UIGrid grid;

	public ButtonBody[] buttons;

	void Start()
	{
		CreateButtons();
	}

	void CreateButtons()
	{
		buttons = new ButtonBody[MnAssets.ins.dbParts.db0[0].assets.Length];
		byte l = (byte)buttons.Length;
		for (byte j = 0; j < l; j++)
		{
			ButtonBody button = Instantiate(buttonPrefab).GetComponent<ButtonBody>();
			buttons[j] = button;
			button.transform.SetParent(transform);
			button.transform.Reset();

			// The index is set before SetButton, which looks the asset up by it.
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
