/*
 * A component holding one byte, float, int and string, set in the inspector.
 */
using UnityEngine;

public class ConstVar : MonoBehaviour
{
    public byte _byte;
    public float _float;
    public int _int;
    public string _string;
}
