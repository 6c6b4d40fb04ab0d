/*
 * Places the object at a fraction of a 640-unit-high virtual screen whose width follows the aspect
 * ratio. It repeats this in edit mode and play mode whenever the screen size changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class OffsetByPercent : MonoBehaviour
{
    public const float ManualHeight = 640.0f;

    public float percentX = 0;
    public float percentY = 0;

    public bool IsMoveX = true;
    public bool IsMoveY = true;

    private float preScreenWidth = 1.0f;
    private float preScreenHeight = 1.0f;

    private void Awake()
    {
        if (SizeAvailable())
        {
            Set();
        }
    }

    public bool SizeAvailable()
    {
        return Screen.width > 0 && Screen.height > 0;
    }

    /// <summary>
    /// Re-applies the offset whenever the screen size differs from the last one used and is not zero.
    /// </summary>
    private void Update()
    {
        if (SizeAvailable() && (Screen.width != preScreenWidth
            || Screen.height != preScreenHeight))
        {
            Set();
        }
    }

    /// <summary>
    /// Width is 640 times the aspect ratio, about 1137.8 at 1280x720. So percentX 0.5 puts x at
    /// about 568.9, and percentY 0.25 puts y at 160. Disabled axes keep their position.
    /// </summary>
    private void Set()
    {
        preScreenWidth = Screen.width;
        preScreenHeight = Screen.height;

        float ratio = (float)Screen.width / Screen.height;
        float width = ManualHeight * ratio;

        var pos = transform.localPosition;
        if (IsMoveX)
        {
            pos.x = width * percentX;
        }
        if (IsMoveY)
        {
            pos.y = ManualHeight * percentY;
        }
        transform.localPosition = pos;
    }
}
