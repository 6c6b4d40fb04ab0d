using UnityEngine;

/// <summary>
/// A camera shake the menus hold a reference to; nothing in the menus starts it.
/// </summary>
public class CameraShakeEffect : MonoBehaviour
{
}
