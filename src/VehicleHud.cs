/*
 * Shows vehicle state on a dashboard HUD: speed, RPM and fuel gauges through AnalogPivot, a gear
 * label, and icons for signals, lights, low fuel and the belt. Awake puts everything in a known
 * starting state, and other code then pushes values through the public setters.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleHud : MonoBehaviour {

    public AnalogPivot AnalogSpeedPivot;
    public AnalogPivot AnalogRpmPivot;
    public AnalogPivot AnalogFuelPivot;    
	public Text gearText;

    public GameObject[] iconSignals;
    public GameObject[] iconLights;
    public GameObject iconFuel;
    public GameObject iconBelt;

    void Awake()
    {
        ResetAll();
    }

    void ResetAll()
    {
        // Starting state: needles at 0, gear reads "R", fuel at 1, both signals off, light icon 0
        // on, belt icon on.
        SetSpeed(0f);
        SetRPM(0f); 
        SetGear(0);
        SetFuel(1f);
        SetIconSignal(0, false);
        SetIconSignal(1, false);
        SetIconLight(0);
        SetIconBelt(true);
    }

    public void SetSpeed(float value)
    {
        AnalogSpeedPivot.SetValue(value);
    }
	
	public void SetRPM(float value)
    {
        AnalogRpmPivot.SetValue(value);
    }

    public void SetRPMRatio(float value)
    {
        AnalogRpmPivot.SetRatio(value);
    }
	
	public void SetGear(int value)
    {
        if(!gearText)
            return;
        
        // The number is written first and replaced for the two special values: 0 shows "R", 1
        // shows "N", and 2 shows "2".
        gearText.text = value.ToString();
        
        switch (value)
        {
            case 0: gearText.text = "R"; break;
            case 1: gearText.text = "N"; break;
        }
	}

    public void SetFuel(float value)
    {
        AnalogFuelPivot.SetValue(value);
        // The low-fuel icon turns on below 0.3, so 0.25 shows it and 0.3 does not.
        SetIconFuel(value < .3f);
    }

    public void SetIconSignal(byte id, bool value)
    {
        // The id must be a valid index into iconSignals.
        iconSignals[id].SetActive(value);
    }

    public void SetIconLight(byte id)
    {
        // Turns every light icon off first, so exactly one stays active; the id must be a valid
        // index into iconLights.
        foreach (GameObject item in iconLights)
        {
            item.SetActive(false);
        }

        iconLights[id].SetActive(true);
    }

    public void SetIconFuel(bool value)
    {
        iconFuel.SetActive(value);
    }

    public void SetIconBelt(bool value)
    {
        iconBelt.SetActive(value);
    }
}
