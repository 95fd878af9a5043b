/*
 * Singleton that exposes an inspector-assigned array of traffic lanes to other scripts.
 */
using UnityEngine;

public class MnTrafficLanes : Singleton<MnTrafficLanes>
{
    public TrafficLane[] lanes;
}
