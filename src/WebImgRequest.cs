using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One web image GET on its own GameObject; imgName is the url it was asked for. The callbacks
/// destroy the object themselves.
/// </summary>
public class WebImgRequest : MonoBehaviour
{
    public string imgName;
    public Texture2D texture;
    private Action<WebImgRequest> end;
    private Action<WebImgRequest> failed;

    public static GameObject Request(string url, Action<WebImgRequest> end, Action<WebImgRequest> failed)
    {
        GameObject obj = new GameObject("WebImgRequest");
        WebImgRequest request = obj.AddComponent<WebImgRequest>();
        request.imgName = url;
        request.end = end;
        request.failed = failed;
        request.StartCoroutine(request.Load());
        return obj;
    }

    private IEnumerator Load()
    {
        WWW www = new WWW(imgName);
        yield return www;
        if (www.error == null)
        {
            texture = www.texture;
            if (end != null)
                end(this);
        }
        else
        {
            Debug.Log("WebImgRequest " + imgName + " failed: " + www.error);
            if (failed != null)
                failed(this);
        }
    }
}
