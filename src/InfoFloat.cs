/*
 * A component holding a single float set in the inspector.
 */
using UnityEngine;

public class InfoFloat : MonoBehaviour
{
    public float _float;
}
