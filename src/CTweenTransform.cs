/*
 * Moves, scales and rotates this object from the fromT transform to the toT transform. doUpdate
 * eases the time fraction and hands it to setInterval, which either interpolates directly or
 * follows a cubic Bezier path. The path's control points are built by calculate from fromV3, toV3
 * and the Bezier settings. begin must run first, since it picks the random angle and builds those
 * points. They are built again during the tween whenever either end transform moves.
 */
using UnityEngine;
/// <summary>
/// translate,scale,rotation
/// </summary>
public class CTweenTransform : AbsTween{
	#region implemented abstract members of AbsTween
	
	/// <summary>
	/// from
	/// </summary>
	public Transform fromT;
	/// <summary>
	/// to
	/// </summary>
	public Transform toT;
	
	
	/// <summary>
	/// Angle in degrees, picked anew by begin, by which the Random curve's bend is turned around
	/// the line from start to end.
	/// </summary>
	[HideInInspector]
	public float angle;
	
	public override void doUpdate (float percent)
	{
		switch(reverseType)
		{
		case ReverseType.No_Reverse:
			setInterval(InterValue(Tmp,percent),percent);
			break;
		case ReverseType.Mirror_Reverse:
		case ReverseType.Mirror_Reverse_TwoFuction:
			// Mirror modes fold time so that 0.5 is the far end: for example 0.25 and 0.75 both
			// give 0.5 before easing.
			setInterval(InterValue(Tmp,(1-2*Mathf.Abs(0.5f-percent))),percent);
			break;
		case ReverseType.Target_Reverse:
		case ReverseType.Target_Reverse_TwoFuction:
			// Each half is mapped to the range 0 to 1 before easing, so both legs get the full
			// ease curve: percent 0.75 gives t 0.5. setInterval then uses the raw percent to tell
			// which leg it is on.
			float t = 0;
			if( percent > 0.5f )
			{
				t = 2*(percent-0.5f);
			}
			else
			{
				t = 2*percent;
			}
			setInterval(InterValue(Tmp,t),percent);
			break;
		}
		if(reverseType == ReverseType.Mirror_Reverse_TwoFuction || reverseType == ReverseType.Target_Reverse_TwoFuction)
		{
			if(percent > 0.5f)
			{
				Tmp = tweenFunctionReverse;	
			}
		}
	}
	#endregion
	
	
	public override void begin ()
	{
		base.begin ();
		// A new random angle each time the tween begins gives the Random curve a different bend
		// direction on every run.
		angle = Random.Range(0,360f);
		calculate();
	}
	
	/// <summary>
	/// Stores the end positions in fromV3 and toV3 so setInterval can later see whether the ends
	/// have moved. It then puts the two Bezier control points at fractions BezierLength1 and
	/// BezierLength2 along the straight line, pushed sideways by BezierRadius1 and BezierRadius2.
	/// </summary>
	void calculate()
	{
		fromV3 = fromT.position;
		toV3 = toT.position;
		if(bezierLineType == BezierLineType.Plane)
		{
			// The offset direction is at right angles to both BezierUp and the line. If BezierUp
			// runs along the line, the cross product is zero, Normalize leaves it at zero, and the
			// control points then sit on the line.
			Vector3 planeNormal = Vector3.Cross(BezierUp,(toV3 - fromV3));
			
			planeNormal.Normalize();
			
			BezierPoint1 = Vector3.Lerp(fromV3, toV3, BezierLength1) + planeNormal*BezierRadius1;
			BezierPoint2 = Vector3.Lerp(fromV3, toV3, BezierLength2) + planeNormal*BezierRadius2;
		}
		else if(bezierLineType == BezierLineType.Random)
		{
			Vector3 v = toV3 - fromV3;
			
			// Turns world up around the line direction by the random angle; for example angle 0
			// pushes along world up.
			Vector3 v1 = Quaternion.AngleAxis(angle,v)*Vector3.up;
			
			BezierPoint1 = Vector3.Lerp(fromV3, toV3, BezierLength1) + v1*BezierRadius1;
			// The second point is pushed the opposite way from the first, so the path bends to
			// both sides of the line.
			BezierPoint2 = Vector3.Lerp(fromV3, toV3, BezierLength2) - v1*BezierRadius2;
		}
	}
	
	/// <summary>
	/// Default settings used by Unity when the component is added or reset in the editor; control
	/// points start 40% and 60% along the line, offset by 4 units.
	/// </summary>
	void Reset(){
		easePower = 2f;
		duration = 1f;
		delay = 0f;
		
		elasticRadius = 0.3f;
		
		BezierLength1 = 0.4f;
		BezierLength2 = 0.6f;
		BezierRadius1 = 4f;
		BezierRadius2 = 4f;
		
		dampLog = 2f;
	}
	
	/// <summary>
	/// Scale is always written as localScale. Position and rotation go to world or local space
	/// depending on isWorldTransform.
	/// </summary>
	void SetTransform(Vector3 position, Vector3 scale, Quaternion q)
	{
		gameObject.transform.localScale = scale;
		if(isWorldTransform)
		{
			gameObject.transform.position = position;
			gameObject.transform.rotation = q;
		}
		else
		{
			gameObject.transform.localPosition = position;
			gameObject.transform.localRotation = q;
		}
	}
	
	public override void setInterval (float p,float timePercent)
	{
		if(bezierLineType == BezierLineType.Direct)
		{
			switch(reverseType)
			{
			case ReverseType.No_Reverse:
			case ReverseType.Mirror_Reverse:
			case ReverseType.Mirror_Reverse_TwoFuction:
				// Direct mode reads fromT and toT live each frame, so it follows moving ends
				// without calling calculate.
				SetTransform(Lerp(fromT.position,toT.position,p),Lerp(fromT.localScale,toT.localScale,p),SLerp(fromT.rotation,toT.rotation,p));
				break;
			case ReverseType.Target_Reverse:
			case ReverseType.Target_Reverse_TwoFuction:
				if(timePercent > 0.5f)
				{
					SetTransform(Lerp(toT.position,fromT.position,p),Lerp(toT.localScale,fromT.localScale,p),SLerp(toT.rotation,fromT.rotation,p));
				}
				else
				{
					SetTransform(Lerp(fromT.position,toT.position,p),Lerp(fromT.localScale,toT.localScale,p),SLerp(fromT.rotation,toT.rotation,p));
				}
				break;
			}
		}
		else
		{
			// Uses the sum of absolute axis differences. For example, an end that moved by (0.05,
			// 0.05, 0.05) gives 0.15, which is more than 0.1, so the control points are rebuilt.
			if(size(fromT.position - fromV3) > 0.1f || size(toT.position - toV3) > 0.1f)
			{
				calculate();
			}
			switch(reverseType)
			{
			case ReverseType.No_Reverse:
			case ReverseType.Mirror_Reverse:
			case ReverseType.Mirror_Reverse_TwoFuction:
				
				
				
				float t = p;
				float t2 = p*p;
				float t3 = (1-p)*(1-p);
				
				// Cubic Bezier with weights (1-p)³, 3(1-p)²p, 3(1-p)p² and p³. At p 0.5 these are
				// 0.125, 0.375, 0.375 and 0.125. Scale and rotation still interpolate straight
				// between the end transforms.
				SetTransform(t3*(1-p)*fromV3 + 3*t3*t*BezierPoint1 + 3*t2*(1-p)*BezierPoint2 + t2*p*toV3,
				             Lerp(fromT.localScale,toT.localScale,p),SLerp(fromT.rotation,toT.rotation,p));
				
				break;
			case ReverseType.Target_Reverse:
			case ReverseType.Target_Reverse_TwoFuction:
				if(timePercent > 0.5f)
				{
					t = p;
					t2 = p*p;
					t3 = (1-p)*(1-p);
					
					// The return leg swaps both the end points and the control points, so the
					// object traces the same curve backward from toV3.
					SetTransform(t3*(1-p)*toV3 + 3*t3*t*BezierPoint2 + 3*t2*(1-p)*BezierPoint1 + t2*p*fromV3,
					             Lerp(toT.localScale,fromT.localScale,p),SLerp(toT.rotation,fromT.rotation,p));
				}
				else
				{
					t = p;
					t2 = p*p;
					t3 = (1-p)*(1-p);
					
					SetTransform(t3*(1-p)*fromV3 + 3*t3*t*BezierPoint1 + 3*t2*(1-p)*BezierPoint2 + t2*p*toV3,
					             Lerp(fromT.localScale,toT.localScale,p),SLerp(fromT.rotation,toT.rotation,p));
				}
				break;
				
			}
		}
	}
	
	/// <summary>
	/// Manhattan length of v, used only as a cheap test of how far an end has moved.
	/// </summary>
	public float size(Vector3 v)
	{
		return Mathf.Abs(v.x)+Mathf.Abs(v.y)+Mathf.Abs(v.z);	
	}
}
