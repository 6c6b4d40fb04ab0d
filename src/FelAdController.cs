/*
 * Keeps one ad controller alive across scene loads and starts loading ads and the banner ad
 * settings when it first starts.
 */
using UnityEngine;

public class FelAdController : MonoBehaviour {
	
	public static FelAdController INSTANCE;
	
	void Awake()
	{
		// Every new instance overwrites the static reference, so INSTANCE points at the one that
		// woke last.
		INSTANCE = this;
		DontDestroyOnLoad(gameObject);
	}
	
	void Start () {
		LoadAd();
	}
	
	
	private  void LoadAd()
	{
		FTGameAdLoader.StartLoad(3);
		Lantevan.BannerAd.FTAdGlobalSetting.LoadSetting();
	}
}
