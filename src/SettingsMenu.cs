/*
 * Stores the chosen control scheme or layout string in the player save and then re-applies both.
 * SetupAll maps the control string to an MnInput type and broadcasts one bool per option on the
 * Layout and Control channels, so listeners can show or hide the matching widgets.
 */
using UnityEngine;

public class SettingsMenu : MonoBehaviour
{
	void Start ()
	{
	
	}

	public void SetControlType (string control)
	{
		Singleton<MnPlayer>.ins.playerSave.control = control;

		SetupAll ();
	}

	public void SetLayout (string layout)
	{
		Singleton<MnPlayer>.ins.playerSave.layout = layout;

		SetupAll ();
	}

	public void SetupMnInput (string control)
	{
		// Matches exact strings only; any other value, including "SteeringWheel" and "Button",
		// becomes InputType.other.
		if (control == "Hardware")
			Singleton<MnInput>.ins.inputType = InputType.hardware;
		else if (control == "Gyro")
			Singleton<MnInput>.ins.inputType = InputType.gyro;
		else
			Singleton<MnInput>.ins.inputType = InputType.other;
	}

	public void SetupAll ()
	{
		SetupMnInput (Singleton<MnPlayer>.ins.playerSave.control);

		Messenger<string, bool>.Broadcast ("Layout", "Left", Singleton<MnPlayer>.ins.playerSave.layout == "Left");
		Messenger<string, bool>.Broadcast ("Layout", "Right", Singleton<MnPlayer>.ins.playerSave.layout == "Right");

		Messenger<string, bool>.Broadcast ("Control", "Gyro", Singleton<MnPlayer>.ins.playerSave.control == "Gyro");
		Messenger<string, bool>.Broadcast ("Control", "SteeringWheel", Singleton<MnPlayer>.ins.playerSave.control == "SteeringWheel");
		Messenger<string, bool>.Broadcast ("Control", "Button", Singleton<MnPlayer>.ins.playerSave.control == "Button");

		// True for the two on-screen schemes only; "Hardware" makes both "Gyro" and "!Gyro" false.
		Messenger<string, bool>.Broadcast ("Control", "!Gyro", Singleton<MnPlayer>.ins.playerSave.control == "SteeringWheel" || Singleton<MnPlayer>.ins.playerSave.control == "Button");
	}
}
