/*
 * A component holding two inspector bools: _false starts false and _true starts true.
 */
using UnityEngine;

public class InfoBool : MonoBehaviour
{
    public bool _false, _true = true;
}
