using UnityEngine;

/// <summary>
/// Fades the UIPanel on its own object from "from" to "to".
/// </summary>
public class TweenUIPanel : AbsTween
{
	public float from;
	public float to = 1f;

	UIPanel panel;

	UIPanel Panel
	{
		get
		{
			if(panel == null)
				panel = GetComponent<UIPanel>();
			return panel;
		}
	}

	public float alpha
	{
		get { return Panel != null ? Panel.alpha : 0f; }
	}

	public override void doUpdate(float percent)
	{
		setInterval(InterValue(Tmp, percent), percent);
	}

	public override void setInterval(float p, float timePercent)
	{
		if(Panel != null)
			Panel.alpha = from + (to - from) * p;
	}
}
