/*
 * Holds hand and foot target arrays that HumanIK copies when it finds this component on itself or
 * a parent.
 */
using UnityEngine;

public class HumanIKTargets : MonoBehaviour
{
    public Transform[] handPoints, footPoints;
}
