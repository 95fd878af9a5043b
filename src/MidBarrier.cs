using UnityEngine;

public class MidBarrier : MonoBehaviour 
{
	private Collider col;
	
	private void Awake(){
		col = GetComponent<Collider>();
	}
	
	private void Update () 
	{
		// The collider is on only in reverse mode. This is checked every frame, as a race sets
		// its direction only when its round starts, after the first pieces are laid.
		col.enabled = MnRound.isReverse;	
	}
}
