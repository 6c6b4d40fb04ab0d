/*
 * Puts a texture and a string into two optional NGUI widgets, and sizes the texture widget to the
 * image's pixel size.
 */
using UnityEngine;

public class ImageTextSetter : MonoBehaviour {
	public UITexture texture;
	public UILabel label;

	public void SetTexture(Texture ftext){
		if(texture!=null){
			if(ftext!=null){
				texture.mainTexture = ftext;
				texture.MakePixelPerfect();
			}else{
				texture.mainTexture = null;
			}
		}
	}

	public void SetText(string text){
		if(label!=null){
			label.text = text;
		}
	}
}
