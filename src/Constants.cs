/*
 * Shared constants and global flags: build version, render layers, the weapons whose assets ship
 * locally, and a device class chosen once from the screen's aspect ratio.
 */
using UnityEngine;

public class Constants
{
	
	public const int VERSION = 124;
	
	
	public static int missionExpAdd;
	
	
	public static bool IsMissionComplete = true;
	public static bool IsWeaponFit = true;
	
	
	public static bool isTutorial;
	public static int tutorialStep;
	
	
    /// <summary>
    /// Layer indices as used by Unity layer masks.
    /// </summary>
    public const int UILayer = 11;
	public const int WeaponLayer = 10;
	public const int SceneLayer = 8;
	
	
	
    public static bool WeaponAssetIsLocal(string weaponName)
	{
		switch(weaponName)
		{
		case "M629":			
		case "M10":			
		case "P99": 			
		case "G36":			
		case "M60":			
		case "UTS15":			
		
			return true;
		default:
			return false;
		}
	}
	
	
	public const float IPhone4_Ratio = 1.5f;
	public const float IPhone5_Ratio = 1.775f;
	public const float IPad_Ratio = 1.3333334f;
	public const float Android_Ratio = 1.7791667f;
	
	
	public const int Android = 0;
	public const int IPhone4 = 1;
	public const int IPhone5 = 2;
	public const int IPad = 3;
	
	private static int _platform = -1;
	
	/// <summary>
	/// Picks whichever reference ratio is closest to width/height and caches it, with -1 meaning
	/// not yet worked out. Because each test is a strict &lt;, a tie keeps the earlier choice. For
	/// example, 1136×640 gives 1.775 (IPhone5) and 1024×768 gives about 1.333 (IPad).
	/// </summary>
	public static int Platform
	{
		get
		{
			if (_platform < 0)
			{
				float ratio = (float)Screen.width / Screen.height;
				
				float dif = Mathf.Abs(ratio - IPhone5_Ratio);
				
				_platform = IPhone5;
				if (Mathf.Abs(ratio - Android_Ratio) < dif)
				{
					dif = Mathf.Abs(ratio - Android_Ratio);
					_platform = Android;
				}
				if (Mathf.Abs(ratio - IPhone4_Ratio) < dif)
				{
					dif = Mathf.Abs(ratio - IPhone4_Ratio);
					_platform = IPhone4;
				}
				if (Mathf.Abs(ratio - IPad_Ratio) < dif)
				{
					dif = Mathf.Abs(ratio - IPad_Ratio);
					_platform = IPad;
				}
				Debug.Log("Platform " + _platform);
			}
			return _platform;
		}
	}
}
