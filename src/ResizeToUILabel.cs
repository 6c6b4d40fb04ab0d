/*
 * Sizes this object to match a label's displayed size plus fixed offsets, every frame, in edit
 * mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ResizeToUILabel : MonoBehaviour {
	
	public UILabel label;
	
	public float offsetX;
	public float offsetY;
	
	void Update () {
		
		if (!label)
		{
			return;
		}
		
		// Label scale times its relativeSize gives its size on screen; for example, scale (20,20)
		// and relativeSize (3,1) give (60,20) before the offsets. Z is fixed at 1.
		Vector3 v = new Vector3(label.transform.localScale.x * label.relativeSize.x, 
								label.transform.localScale.y * label.relativeSize.y, 1);
		
		transform.localScale = v + new Vector3(offsetX, offsetY, 0);
	}
}
