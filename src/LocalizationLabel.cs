/*
 * Swaps between this object and a separate label by language. In English this object stays
 * visible. In any other language it is hidden, and newLabel shows the localized word for key, with
 * suffix added.
 */
using UnityEngine;

public class LocalizationLabel : MonoBehaviour {
	
	public string key = string.Empty;
	public string suffix = string.Empty;
	
	public UILabel newLabel;
	
	public bool isUpper = false;
	
	public bool specScale = true;
	
	private Vector3 oScales = Vector3.one;
	
	private bool isScaleSeted = false;
	
	
	/// <summary>
	/// Captures the label's original scale only once, so Russian shrinking is applied to the
	/// original scale rather than stacking on each call.
	/// </summary>
	void Awake () {
		if (!isScaleSeted)
		{
			oScales = newLabel.transform.localScale;
			isScaleSeted = true;
		}
		ResetLanguage();
	}
	
	
	public void ResetLanguage()
	{
		if (!isScaleSeted)
		{
			if (!newLabel)
			{
				// Logs the object's parent/name path to help find which one has no newLabel
				// assigned.
				Debug.Log(transform.parent.name + "/" + transform.name);
			}
			oScales = newLabel.transform.localScale;
			isScaleSeted = true;
		}
		if (Profile.Language.Equals("English"))
		{
			
			gameObject.SetActive(true);
			
			newLabel.gameObject.SetActive(false);
		}
		else
		{
			
			gameObject.SetActive(false);
			
			newLabel.gameObject.SetActive(true);
			
			if (isUpper)
			{
				newLabel.text = WordResources.GetWord(key,Profile.Language).ToUpper() + suffix;
			}
			else
			{
				
				newLabel.text = WordResources.GetWord(key,Profile.Language) + suffix;
			}
		}
		if (specScale)
		{
			
			if (Profile.Language.Equals("Russian"))
			{
				// Russian text is squeezed to 70% width and 85% height of the original scale.
				// Every other language restores the original scale.
				newLabel.transform.localScale = new Vector3(oScales.x * 0.7f, oScales.y * 0.85f, 1);
			}
			else 
			{
				
				newLabel.transform.localScale = oScales;
			}
		}
	}
}
