using UnityEngine;

/// <summary>
/// The pop-ups' CTweenScale: pops localScale from 0.5 to one with a damped shake.
/// </summary>
public class TweenScale : CTweenScale
{
	public TweenScale()
	{
		tweenFunction = TweenFunction.Damp;
		fromV3 = new Vector3(0.5f, 0.5f, 1f);
		toV3 = Vector3.one;
	}
}
