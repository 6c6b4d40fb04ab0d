using UnityEngine;

/// <summary>
/// The spinning circle of the notice menu; it only needs to be shown and hidden.
/// </summary>
public class MenuLoadingCirlce : MonoBehaviour
{
}
