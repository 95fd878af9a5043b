using UnityEngine;

public class MidBarrier : MonoBehaviour 
{
	private Collider col;
	
	private void Awake(){
		col = GetComponent<Collider>();
	}
	
	private void OnEnable () 
	{
		// The collider is on only in reverse mode. This is checked each time the barrier is
		// enabled.
		col.enabled = MnRound.isReverse;	
	}
}
