/*
 * Shows an on-screen frame-rate counter, using real time so that time scale has no effect on it.
 * The counter also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraFPS : IgnoreTimeScale {
	
	private float timer;
	
	private int fps;
	private int count;
	
	void Awake()
	{
		timer = 0;
	}
	
	void Update () {
		
		count ++;
		timer += UpdateRealTimeDelta();
		
		// fps is the number of frames counted over the stretch that first goes past one second,
		// and any time over one second is dropped.
		if(timer > 1)
		{
			timer = 0;
			
			fps = count;
			
			count = 0;
		}
		
	}
	
	
	void OnGUI()
	{
		// Drawn 30 pixels above the bottom-left corner of the screen.
		GUI.Label(new Rect(10, Screen.height - 30,150,30),fps + " FPS");
	}
}
