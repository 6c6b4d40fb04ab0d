/*
 * Scales the object so that OriginY units fill the 640-unit virtual screen height, and reapplies
 * the scale when the screen size changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleByUIFullY : MonoBehaviour
{
    public const float ManualHeight = 640.0f;

    public float OriginX = 100;
    public float OriginY = 100;

    public bool IsConstraint = true;

    public bool IsScaleX = true;
    public bool IsScaleY = true;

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
    /// With OriginY 100, scaleY is 6.4, and with IsConstraint on, scaleX copies it. With
    /// IsConstraint off, scaleX makes OriginX fill the width, about 11.38 at 1280x720. Disabled
    /// axes keep their current scale, and z is 1.
    /// </summary>
    private void Set()
    {
        preScreenWidth = Screen.width;
        preScreenHeight = Screen.height;

        float scaleY = ManualHeight / OriginY;
        float scaleX = scaleY;
        
		if(!IsConstraint)
		{
	        float width = ManualHeight * Screen.width / Screen.height;
	        scaleX = width / OriginX;
		}
		
	    if (!IsScaleX)
        {
            scaleX = this.transform.localScale.x;
        }

        if (!IsScaleY)
        {
            scaleY = this.transform.localScale.y;
        }

        transform.localScale = new Vector3(scaleX,scaleY,1);
    }
}
