/*
 * Creates one FlagButton per sprite in the flag atlas, parents it under this object, and
 * repositions the grid half a second later.
 */
using UnityEngine;

public class FlagGrid : Singleton<FlagGrid>
{
	public UIAtlas flagAtlas;
	public GameObject buttonPrefab;
	public UIGrid grid;
	
	private void Start () {
        foreach (UISpriteData sprite in flagAtlas.spriteList){
		  FlagButton button = Instantiate(buttonPrefab).GetComponent<FlagButton>();
		  button.id = sprite.name;
		  button.transform.SetParent(transform);
		  button.transform.Reset();
		}
		// Refresh is called by name, so renaming it breaks this delayed call.
		Invoke("Refresh", 0.5f);
	}
	
	private void Refresh(){
		grid.Reposition();
	}
}
