using UnityEngine;

/// <summary>
/// Pops localScale from fromV3 to toV3, by default with a damped shake.
/// </summary>
public class TweenScale : AbsTween
{
	public TweenScale()
	{
		tweenFunction = TweenFunction.Damp;
		fromV3 = new Vector3(0.5f, 0.5f, 1f);
		toV3 = Vector3.one;
	}

	public override void doUpdate(float percent)
	{
		float t = percent;
		if(reverseType == ReverseType.Mirror_Reverse || reverseType == ReverseType.Mirror_Reverse_TwoFuction)
			t = 1 - 2 * Mathf.Abs(0.5f - percent);
		else if(reverseType == ReverseType.Target_Reverse || reverseType == ReverseType.Target_Reverse_TwoFuction)
			t = percent > 0.5f ? 2 * (percent - 0.5f) : 2 * percent;
		setInterval(InterValue(Tmp, t), percent);
		if((reverseType == ReverseType.Mirror_Reverse_TwoFuction || reverseType == ReverseType.Target_Reverse_TwoFuction) && percent > 0.5f)
			Tmp = tweenFunctionReverse;
	}

	public override void setInterval(float p, float timePercent)
	{
		// Target modes ease each half fully: out to toV3, then back to fromV3.
		bool back = timePercent > 0.5f && (reverseType == ReverseType.Target_Reverse || reverseType == ReverseType.Target_Reverse_TwoFuction);
		transform.localScale = back ? Lerp(toV3, fromV3, p) : Lerp(fromV3, toV3, p);
	}
}
