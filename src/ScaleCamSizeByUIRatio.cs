/*
 * Sets the camera's orthographic size from the screen's aspect ratio relative to 16:9, and
 * reapplies it when the screen size changes.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class ScaleCamSizeByUIRatio : MonoBehaviour
{
    public const float OriginRatio = 16.0f / 9.0f;

    public bool Inverse = false;
    public bool CalcPow = false;


    public float size = 3;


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
    /// The power is applied before inversion. At 4:3 the scale is 0.75, so Inverse gives about
    /// 1.33, and size 3 becomes a camera size of 4.
    /// </summary>
    private void Set()
    {
        preScreenWidth = Screen.width;
        preScreenHeight = Screen.height;

        float ratio = (float)Screen.width / Screen.height;

        float scale = ratio / OriginRatio;

        if (CalcPow)
        {
            scale = Mathf.Pow(scale, pow);
        }

        if (Inverse)
        {
            scale = 1.0f / scale;
        }

        float camSize = size * scale;

        camera.orthographicSize = camSize;
    }
}
