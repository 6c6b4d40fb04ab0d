// Stand-in for NGUI's UIGrid and IgnoreTimeScale (not the real NGUI): a grid that lines up its
// active children, and a behaviour that measures real time between calls.
using UnityEngine;

// Stand-in for NGUI's UIGrid (not the real NGUI): lines up its active children when asked.
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow = false;

    void Update()
    {
        if (!repositionNow)
            return;
        repositionNow = false;
        Reposition();
    }

    /// <summary>
    /// Places the active children in child order, one cell apart: rightwards for Horizontal,
    /// downwards for Vertical. Each child keeps its own z.
    /// </summary>
    private void Reposition()
    {
        int i = 0;
        for (int c = 0; c < transform.childCount; c++)
        {
            Transform child = transform.GetChild(c);
            if (!child.gameObject.activeSelf)
                continue;
            float z = child.localPosition.z;
            if (arrangement == Arrangement.Horizontal)
                child.localPosition = new Vector3(i * cellWidth, 0, z);
            else
                child.localPosition = new Vector3(0, -i * cellHeight, z);
            i++;
        }
    }
}

// Stand-in for NGUI's IgnoreTimeScale (not the real NGUI): real seconds between calls, so a
// behaviour keeps time while Time.timeScale is changed.
public class IgnoreTimeScale : MonoBehaviour
{
    private bool timeStarted = false;
    private float lastRealTime = 0f;

    /// <summary>
    /// Time.realtimeSinceStartup passed since this behaviour's last call; 0 on the first call.
    /// </summary>
    protected float UpdateRealTimeDelta()
    {
        float now = Time.realtimeSinceStartup;
        float delta = timeStarted ? now - lastRealTime : 0f;
        timeStarted = true;
        lastRealTime = now;
        return delta;
    }
}
