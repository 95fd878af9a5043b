/*
 * A component holding a single int set in the inspector.
 */
using UnityEngine;

public class InfoInt : MonoBehaviour
{
    public int _int;
}
