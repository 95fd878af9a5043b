/*
 * Ties a menu's enable state to groups of objects, tweens and axis bindings. Enabling turns the
 * direct lists on and the inverse lists off, plays the tweens forward or back, and fires onActive
 * or onDeactive. Two context-menu commands snap everything at once to the shown or hidden state,
 * setting tweens to their end values instead of playing them.
 */
using UnityEngine;

public class MenuRefs : MonoBehaviour 
{
	public	EventCall 		onActive;
	public	EventCall 		onDeactive;
	
	public	GameObject[] 		targets;
	public	GameObject[] 		targetsInverse;
	
	public	UITweener[] 		tweens;
	public	UITweener[] 		tweensInverse;
	
	public	UIAxisBinding[]		binds;

	void OnEnable()
	{
		ActivateMenu(true); 
	}

	void OnDisable()	
	{

		ActivateMenu(false);
		// Also deactivates this object, so disabling only the component hides the whole menu.
		gameObject.SetActive(false);
	}
	
	public void ActivateMenu(bool value)
	{
		foreach (GameObject o in targets)
		{
			o.SetActive(value);
		}

		foreach (GameObject o in targetsInverse)
		{
			o.SetActive(!value);
		}

		foreach (UITweener t in tweens) 
		{
			t.Play (value);
		}

		foreach (UITweener t in tweensInverse) 
		{
			t.Play (!value);
		}
		
		foreach (UIAxisBinding bind in binds) 
		{
			bind.enabled = value;
		}
		
		if (value && onActive) 
		{
			onActive.OnCall();
		}
		
		if (!value && onDeactive) 
		{
			onDeactive.OnCall();
		}
	}
	
	[ContextMenu("SetActived")]
	void SetActived()
	{
		gameObject.SetActive(true);
		
		foreach (GameObject o in targets)
		{
			o.SetActive(true);
		}

		foreach (GameObject o in targetsInverse)
		{
			o.SetActive(false);
		}
		
		foreach (UITweener t in tweens) 
		{
			// Snaps the tweens to their end values so the editor shows the final layout without
			// playing them.
			t.SetCurrentValueToEnd();
		}

		foreach (UITweener t in tweensInverse) 
		{
			t.SetCurrentValueToStart();
		}
		
		foreach (UIAxisBinding bind in binds) 
		{
			bind.enabled = true;
		}
	}
	
	[ContextMenu("SetDeactived")]
	void SetDeactived()
	{
		gameObject.SetActive(false);

		foreach (GameObject o in targets)
		{
			o.SetActive(false);
		}

		foreach (GameObject o in targetsInverse)
		{
			o.SetActive(true);
		}

		foreach (UITweener t in tweens) 
		{
			t.SetCurrentValueToStart();
		}

		foreach (UITweener t in tweensInverse) 
		{
			t.SetCurrentValueToEnd();
		}
		
		foreach (UIAxisBinding bind in binds) 
		{
			bind.enabled = false;
		}
		
	}
}
