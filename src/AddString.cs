/*
 * Wraps a sibling UILabel's text with front and end strings and then fills its format slots with
 * args, running a tenth of a second after Start and after each localization.
 */
using UnityEngine;

public class AddString : MonoBehaviour 
{
	public	string	front;
	public	string	end;
	public	string[] args;

	private UILabel label;

	void Start()
	{
		label = GetComponent<UILabel>();

		Invoke("Work",.1f);
	}

	void OnLocalize()
	{
		Invoke("Work", .1f);
	}

	void Work()
	{
		if (front != string.Empty || end != string.Empty) 
		{
			label.text = front + " " + label.text + " " + end;
		}
		
		if (args.Length > 0)
		{
			label.text = string.Format(label.text, args);
		}
	}
}
