using UnityEngine;

/// <summary>
/// A player's card in the online arena's list; MnUiMain keeps them.
/// </summary>
public class UiOnlineProfile : MonoBehaviour
{
}
