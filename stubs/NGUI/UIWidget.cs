// Stand-in for NGUI's widgets (not the real NGUI): UIWidget, UILabel, UISprite, UITexture and UIPanel
// only hold the values the menus set on them; nothing is drawn.
using System;
using UnityEngine;

// Stand-in for NGUI's UIWidget (not the real NGUI): a colour and an alpha that is the colour's a.
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }
}

// Stand-in for NGUI's UILabel (not the real NGUI): holds the text; its size is counted in characters.
public class UILabel : UIWidget
{
    public string text = "";

    /// <summary>
    /// (longest line length in characters, number of lines); (0, 0) for no text.
    /// </summary>
    public Vector2 relativeSize
    {
        get
        {
            if (string.IsNullOrEmpty(text))
                return new Vector2(0, 0);
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string line in lines)
                longest = Math.Max(longest, line.TrimEnd('\r').Length);
            return new Vector2(longest, lines.Length);
        }
    }
}

// Stand-in for NGUI's UISprite (not the real NGUI): holds the sprite name and fill amount.
public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;

    /// <summary>
    /// There is no atlas here to give the sprite's pixel size, so the sprite keeps its scale.
    /// </summary>
    public void MakePixelPerfect()
    {
    }
}

// Stand-in for NGUI's UITexture (not the real NGUI): holds the texture shown.
public class UITexture : UIWidget
{
    public Texture mainTexture;

    /// <summary>
    /// Sets the scale to the texture's size in pixels; does nothing without a texture.
    /// </summary>
    public void MakePixelPerfect()
    {
        if (mainTexture == null)
            return;
        transform.localScale = new Vector3(mainTexture.width, mainTexture.height, 1);
    }
}

// Stand-in for NGUI's UIPanel (not the real NGUI): holds the alpha that panel tweens fade.
public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}
