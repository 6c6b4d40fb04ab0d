using UnityEngine;

public enum ReverseType { No_Reverse, Mirror_Reverse, Mirror_Reverse_TwoFuction, Target_Reverse, Target_Reverse_TwoFuction }

public enum BezierLineType { Direct, Plane, Random }

public enum TweenFunction { Linear, EaseIn, EaseOut, EaseInOut, Elastic, Damp }

/// <summary>
/// Base of the game's tweens. While enabled it runs percent 0 to 1 over duration (after delay) on
/// unscaled time, hands it to doUpdate, then disables itself and sends callWhenFinished to
/// eventReceiver.
/// </summary>
public abstract class AbsTween : MonoBehaviour
{
	public float duration = 1f;
	public float delay = 0f;
	public float easePower = 2f;
	public float elasticRadius = 0.3f;
	public float dampMaxDis = 1f;
	public float dampLog = 2f;
	public float dampShakTimes = 1f;

	public ReverseType reverseType = ReverseType.No_Reverse;
	public TweenFunction tweenFunction = TweenFunction.Linear;
	public TweenFunction tweenFunctionReverse = TweenFunction.Linear;
	/// <summary>
	/// The function in use now; begin sets it to tweenFunction, TwoFuction modes swap it past the midpoint.
	/// </summary>
	[HideInInspector]
	public TweenFunction Tmp = TweenFunction.Linear;

	public Vector3 fromV3;
	public Vector3 toV3;

	public BezierLineType bezierLineType = BezierLineType.Direct;
	public Vector3 BezierUp = Vector3.up;
	public float BezierLength1 = 0.4f;
	public float BezierLength2 = 0.6f;
	public float BezierRadius1;
	public float BezierRadius2;
	[HideInInspector]
	public Vector3 BezierPoint1;
	[HideInInspector]
	public Vector3 BezierPoint2;

	public bool isWorldTransform;

	public GameObject eventReceiver;
	public string callWhenFinished;

	float time;
	bool started;
	bool forward = true;

	public virtual void begin()
	{
		Tmp = tweenFunction;
	}

	public abstract void doUpdate(float percent);

	public abstract void setInterval(float p, float timePercent);

	public void ResetStart()
	{
		time = 0f;
	}

	public void ResetFactor()
	{
		Tmp = tweenFunction;
		time = 0f;
		started = false;
	}

	public void Play(bool forward)
	{
		this.forward = forward;
		started = false;
		enabled = true;
	}

	protected void Update()
	{
		if(!started)
		{
			started = true;
			begin();
		}
		time += Time.unscaledDeltaTime;
		if(time < delay)
			return;
		float percent = duration > 0 ? Mathf.Clamp01((time - delay) / duration) : 1f;
		doUpdate(forward ? percent : 1 - percent);
		if(percent >= 1f)
		{
			// Disabled before the message, so a callback may Play this tween again.
			enabled = false;
			if(eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished);
		}
	}

	/// <summary>
	/// Eases t (0..1); every function gives 0 at 0 and exactly 1 at 1.
	/// </summary>
	public float InterValue(TweenFunction function, float t)
	{
		if(t <= 0f)
			return 0f;
		if(t >= 1f)
			return 1f;
		switch(function)
		{
		case TweenFunction.EaseIn:
			return Mathf.Pow(t, easePower);
		case TweenFunction.EaseOut:
			return 1 - Mathf.Pow(1 - t, easePower);
		case TweenFunction.EaseInOut:
			if(t < 0.5f)
				return 0.5f * Mathf.Pow(2 * t, easePower);
			return 1 - 0.5f * Mathf.Pow(2 - 2 * t, easePower);
		case TweenFunction.Elastic:
			// Rises to 1 + elasticRadius by 70% of the time, then settles back to 1.
			if(t < 0.7f)
			{
				float u = t / 0.7f;
				return (1 + elasticRadius) * (1 - (1 - u) * (1 - u));
			}
			float v = (t - 0.7f) / 0.3f;
			return 1 + elasticRadius - elasticRadius * v * v * (3 - 2 * v);
		case TweenFunction.Damp:
			return 1 - dampMaxDis * Mathf.Pow(1 - t, dampLog) * Mathf.Cos(2 * Mathf.PI * dampShakTimes * t);
		default:
			return t;
		}
	}

	/// <summary>
	/// Unclamped, so overshooting easings show.
	/// </summary>
	public Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return a + (b - a) * t;
	}

	public Quaternion SLerp(Quaternion a, Quaternion b, float t)
	{
		return Quaternion.Slerp(a, b, t);
	}
}
