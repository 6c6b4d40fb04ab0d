/*
 * Fills normalLabel with the localized word for key in the current language, upper-cased if asked.
 * For Russian, it also shrinks the label relative to its original scale.
 */
using UnityEngine;

public class LocalizeSelf : MonoBehaviour {
	
	public string key = string.Empty;
	public UILabel normalLabel;
	
	public bool isUpper = false;
	
	public bool specScale = true;
	
	private Vector3 oScales = Vector3.one;
	
	bool isScaleSeted = false;
	
	
	void Awake () {
		// Stores the first scale seen, so ResetLanguage can always scale from that value instead
		// of from an already shrunk one.
		if (!isScaleSeted)
		{
			oScales = normalLabel.transform.localScale;
			isScaleSeted = true;
		}
		ResetLanguage();
	}
	
	public void ResetLanguage()
	{
		if (!isScaleSeted)
		{
			oScales = normalLabel.transform.localScale;
			isScaleSeted = true;
		}
		if (isUpper)
		{
			normalLabel.text = WordResources.GetWord(key,Profile.Language).ToUpper();
		}
		else
		{
			normalLabel.text = WordResources.GetWord(key,Profile.Language);
		}
		if (specScale)
		{
			if (Profile.Language.Equals("Russian"))
			{
				normalLabel.transform.localScale = new Vector3(oScales.x * 0.7f, oScales.y * 0.85f, 1);
			}
			else 
			{
				normalLabel.transform.localScale = oScales;
			}
		}
	}
}
