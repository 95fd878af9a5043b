/*
 * Turns a numeric value into a gauge needle angle and, optionally, a whole-number text readout. A
 * value can come in raw, through SetValue, or as a 0–1 ratio, through SetRatio. Either path fills
 * in the other quantity, and both end in SetAngle, which rotates the pivot and writes the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnalogPivot : MonoBehaviour {

    /// <summary>
    /// Raw values that map to ratio 0 (x) and ratio 1 (y).
    /// </summary>
    public Vector2 valueRange;
    /// <summary>
    /// Z rotations in degrees for ratio 0 (x) and ratio 1 (y).
    /// </summary>
    public Vector2 angleRange;
	public Transform pivot;
    public Text valueText;

    float curValue;
    float curRatio;
    float curAngle;

    public void SetValue(float value)
    {
        curValue = value;
        curRatio = MyMathf.Normalize(0f, 1f, valueRange.x, valueRange.y, curValue);

        SetAngle();
    }

    public void SetRatio(float value)
    {
        curRatio = value;
        // Inverse of the normalisation in SetValue. With valueRange (0, 8000) and ratio 0.5,
        // curValue = 0 + 0.5 × 8000 = 4000.
        curValue = valueRange.x + curRatio * (valueRange.y - valueRange.x);

        SetAngle();
    }

    void SetAngle()
    {
        // Mathf.Lerp clamps the ratio to 0–1, so the needle stops at the range ends even when the
        // text shows a value outside the range. With angleRange (120, -120) and ratio 0.5, the
        // angle is 0.
        curAngle = Mathf.Lerp(angleRange.x, angleRange.y, curRatio);

        pivot.transform.localEulerAngles = new Vector3(0f, 0f, curAngle);
        // "F0" rounds to no decimals, so 4000.4 displays as "4000".
        SetText(curValue.ToString("F0"));
    }

    void SetText(string value)
    {
        // The readout is optional, and gauges without a Text only move the needle.
        if(valueText)
            valueText.text = value;
    }
}
