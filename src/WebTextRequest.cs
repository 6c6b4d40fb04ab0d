/*
 * Request starts one GET on a new GameObject as a coroutine and returns that object to the caller.
 * When the download ends, the body goes into text and end is called; on error, the error is
 * logged, text stays null and failed is called. Either callback may be null.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One web text GET on its own GameObject. The callbacks destroy the object themselves.
/// </summary>
public class WebTextRequest : MonoBehaviour
{
    private string url;
    public string text;
    private Action<WebTextRequest> end;
    private Action<WebTextRequest> failed;

    public static GameObject Request(string url, Action<WebTextRequest> end, Action<WebTextRequest> failed)
    {
        GameObject obj = new GameObject("WebTextRequest");
        WebTextRequest request = obj.AddComponent<WebTextRequest>();
        request.url = url;
        request.end = end;
        request.failed = failed;
        request.StartCoroutine(request.Load());
        return obj;
    }

    private IEnumerator Load()
    {
        WWW www = new WWW(url);
        // Yielding a WWW resumes the coroutine only once the download has finished or failed.
        yield return www;
        if (www.error == null)
        {
            text = www.text;
            if (end != null)
                end(this);
        }
        else
        {
            Debug.Log("WebTextRequest " + url + " failed: " + www.error);
            if (failed != null)
                failed(this);
        }
    }
}
