using UnityEngine;

/// <summary>
/// Moves localPosition from fromV3 to toV3.
/// </summary>
public class TweenPosition : AbsTween
{
	public override void doUpdate(float percent)
	{
		setInterval(InterValue(Tmp, percent), percent);
	}

	public override void setInterval(float p, float timePercent)
	{
		transform.localPosition = Lerp(fromV3, toV3, p);
	}
}
