using UnityEngine;

/// <summary>
/// Fades several UIPanels together; with none given, every UIPanel under this object.
/// </summary>
public class TweenUIPanels : AbsTween
{
	public float from;
	public float to = 1f;
	public UIPanel[] panels;

	UIPanel[] Panels
	{
		get
		{
			if(panels == null || panels.Length == 0)
				panels = GetComponentsInChildren<UIPanel>(true);
			return panels;
		}
	}

	public float alpha
	{
		get { return Panels.Length > 0 ? Panels[0].alpha : 0f; }
	}

	public override void doUpdate(float percent)
	{
		setInterval(InterValue(Tmp, percent), percent);
	}

	public override void setInterval(float p, float timePercent)
	{
		foreach(UIPanel panel in Panels)
			panel.alpha = from + (to - from) * p;
	}
}
