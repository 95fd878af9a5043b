/*
 * A waypoint for CamAnimation, whose leg toward it runs at CamAnimation.speed times this speed.
 */
using UnityEngine;

[System.Serializable]
public class TweenPoint : MonoBehaviour
{
    public float speed = 1;
}
