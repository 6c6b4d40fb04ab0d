/*
 * Scales the object so that OriginX units fill the full width of a 640-unit-high virtual screen,
 * and reapplies the scale when the screen size changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleByUIFullX : MonoBehaviour {
	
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
	/// At 1280x720 with OriginX 100, the width is about 1137.8 and scaleX about 11.38. With
	/// IsConstraint off, scaleY is 640/OriginY instead, which is 6.4 for 100. Disabled axes keep
	/// their current scale, and z is set to 1.
	/// </summary>
	private void Set()
	{
		preScreenWidth = Screen.width;
        preScreenHeight = Screen.height;
		
		float width = ManualHeight * Screen.width / Screen.height;
		
		
		float scaleX = width / OriginX;
		float scaleY = scaleX;
		
		if(!IsConstraint)
		{	
			scaleY = ManualHeight / OriginY;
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
