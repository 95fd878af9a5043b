using UnityEngine;

/// <summary>
/// Makes one button for each sprite in the flag atlas.
/// </summary>
public class FlagGrid : Singleton<FlagGrid>
{
	public UIAtlas flagAtlas;
	public GameObject buttonPrefab;
	public UIGrid grid;
	
	private void Start () {
        foreach (UISpriteData s in flagAtlas.spriteList){
		  FlagButton b = Instantiate(buttonPrefab).GetComponent<FlagButton>();
		  b.id = s.name;
		  b.transform.SetParent(transform);
		  b.transform.Reset();
		}
		// The grid is laid out after a delay so the new buttons are in place first.
		Invoke("Refresh", 0.5f);
	}
	
	private void Refresh(){
		grid.Reposition();
	}
}
