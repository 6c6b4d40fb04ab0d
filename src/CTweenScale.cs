/*
 * Scales this object between fromV3 and toV3 as the tween advances. Each frame doUpdate turns the
 * time fraction into an eased value through InterValue with the current function Tmp, then
 * setInterval writes the localScale. How the time fraction is folded depends on reverseType, and
 * in the TwoFuction modes Tmp is swapped for tweenFunctionReverse once the second half begins.
 */
using UnityEngine;

public class CTweenScale : AbsTween
{
	#region implemented abstract members of AbsTween
		
	public override void doUpdate (float percent)
	{
		switch(reverseType)
		{
			case ReverseType.No_Reverse:
				setInterval(InterValue(Tmp,percent),percent);
				break;
			case ReverseType.Mirror_Reverse:
			case ReverseType.Mirror_Reverse_TwoFuction:
				// Folds time into a rise and a fall: 0 gives 0, 0.25 gives 0.5, 0.5 gives 1 and 1
				// gives 0 again, so the scale goes out to toV3 and comes back.
				setInterval(InterValue(Tmp,(1-2*Mathf.Abs(0.5f-percent))),percent);
				break;
			case ReverseType.Target_Reverse:
			case ReverseType.Target_Reverse_TwoFuction:
				// The eased value is passed on unfolded; setInterval splits it at 0.5 into an
				// outward half and a return half.
				setInterval(InterValue(Tmp,percent),percent);
				break;
		}
		// From the first frame past the midpoint, later frames ease with tweenFunctionReverse
		// instead of the starting function.
		if((reverseType == ReverseType.Mirror_Reverse_TwoFuction || reverseType == ReverseType.Target_Reverse_TwoFuction) && percent > 0.5f)
		{
			Tmp = tweenFunctionReverse;	
		}
	}
	#endregion
	
	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor, so these are the
	/// default settings; from and to both start at unit scale, so the tween has no visible effect
	/// until they are edited.
	/// </summary>
	void Reset(){
		easePower = 2f;
		duration = 1f;
		delay = 0f;
		
		elasticRadius = 0.3f;
		
		fromV3.Set(1,1,1);
		toV3.Set(1,1,1);
		
		dampMaxDis = 1f;
		dampLog = 2f;
	}
	void SetScale(Vector3 scale)
	{
		gameObject.transform.localScale = scale;	
	}
	public override void begin ()
	{
		base.begin ();
	}
	
	public override void setInterval (float p,float timePercent)
	{
		switch(reverseType)
		{
		case ReverseType.No_Reverse:
		case ReverseType.Mirror_Reverse:
		case ReverseType.Mirror_Reverse_TwoFuction:
			gameObject.transform.localScale = Lerp(fromV3,toV3,p);
			break;
		case ReverseType.Target_Reverse:
		case ReverseType.Target_Reverse_TwoFuction:
			float t = 0;
			// Each half runs over the full range. For example, p 0.25 gives t 0.5 toward toV3, and
			// p 0.75 gives t 0.5 back toward fromV3.
			if( p > 0.5f )
			{
				t = 2*(p-0.5f);
				gameObject.transform.localScale = Lerp(toV3,fromV3,t);
			}
			else
			{
				t = 2*p;
				gameObject.transform.localScale = Lerp(fromV3,toV3,t);
			}
			break;
		}
	}
}
