/*
 * Keeps this object alive across scene loads when dontDestroy is set at Awake.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour 
{
	public	bool dontDestroy = true;

	void Awake ()
	{
		if (dontDestroy) DontDestroyOnLoad(this.gameObject);
	}
}
