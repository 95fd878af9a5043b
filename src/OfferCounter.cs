/*
 * Shows a looping countdown as hours, minutes and seconds, starting at 80000 seconds and jumping
 * to 10000 once under 100.
 */
using UnityEngine;
using System;

public class OfferCounter : MonoBehaviour
{
    public UILabel label;

    TimeSpan timeSpan;

    float timer = 80000;

    void Update()
    {
        timer -= MnTime.unscaledDeltaTime;
        timeSpan = TimeSpan.FromSeconds(timer);

        label.text = string.Empty;

        // TotalHours lets hours exceed 23: 80000 seconds shows 22:13:20.
        label.text += ((int)timeSpan.TotalHours).ToString("00") + ":";
        label.text += timeSpan.Minutes.ToString("00") + ":";
        label.text += timeSpan.Seconds.ToString("00");

        if (timer < 100f)
        {
            timer = 10000f;
        }
    }
}
