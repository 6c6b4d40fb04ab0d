/*
 * Scales the object by how the screen's aspect ratio compares with 16:9, optionally inverted and
 * raised to a power. It reapplies the scale when the screen size changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleByUIRatio : MonoBehaviour
{
    public const float OriginRatio = 16.0f / 9.0f;

    public bool Inverse = false;

    public bool IsScaleX = true;
    public bool IsScaleY = true;

    public float scaleX = 1;
    public float scaleY = 1;

    public float pow = 1;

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

    private void Update()
    {
        if (Screen.width != preScreenWidth
            || Screen.height != preScreenHeight)
        {
            Set();
        }
    }

    /// <summary>
    /// At 2400x1080 the ratio is about 2.22, which is 1.25 times 16:9. With scaleX 1 and pow 2, x
    /// becomes 1.5625, or 0.64 with Inverse. The power applies after the scaleX and scaleY
    /// multipliers, disabled axes keep their current scale, and z takes the x result.
    /// </summary>
    private void Set()
    {
        preScreenWidth = Screen.width;
        preScreenHeight = Screen.height;

        float ratio = (float)Screen.width / Screen.height;

        float scaleWidth = (ratio / OriginRatio) * scaleX;
        float scaleHeight = (ratio / OriginRatio) * scaleY;

        if (Inverse)
        {
            scaleWidth = (OriginRatio / ratio) * scaleX;
            scaleHeight = (OriginRatio / ratio) * scaleY;
        }

        scaleWidth = Mathf.Pow(scaleWidth, pow);
        scaleHeight = Mathf.Pow(scaleHeight, pow);

        if (!IsScaleX)
        {
            scaleWidth = this.transform.localScale.x;
        }

        if (!IsScaleY)
        {
            scaleHeight = this.transform.localScale.y;
        }

        transform.localScale = new Vector3(scaleWidth, scaleHeight, scaleWidth);
    }
}
