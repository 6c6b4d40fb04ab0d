using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Countdown to the end of one event, on its own GameObject that survives scene loads. Once a
/// second of real time it reports the time left; at the end it reports once and stops.
/// </summary>
public class TickCounter : MonoBehaviour
{
    /// <summary>
    /// Notice id (as a string) → its counter.
    /// </summary>
    public static Dictionary<string, TickCounter> map = new Dictionary<string, TickCounter>();

    public event Action<int, string> TickAction;
    public event Action<string> EndAction;
    /// <summary>
    /// End of the event in Unix ms.
    /// </summary>
    private long endTime;
    private float lastTime = -1f;
    private bool ended;

    /// <summary>
    /// Makes the counter of an id, or gives an existing one the new end time (a changed end time
    /// starts it again).
    /// </summary>
    public static TickCounter Create(string id, long endTime)
    {
        TickCounter counter;
        map.TryGetValue(id, out counter);
        // A counter destroyed with its world (== null) is replaced.
        if (counter == null)
        {
            GameObject obj = new GameObject("TickCounter" + id);
            DontDestroyOnLoad(obj);
            counter = obj.AddComponent<TickCounter>();
            map[id] = counter;
        }
        if (counter.endTime != endTime)
        {
            counter.endTime = endTime;
            counter.ended = false;
        }
        return counter;
    }

    void Update()
    {
        if (ended || Mathf.Abs(Time.realtimeSinceStartup - lastTime) < 1f)
            return;
        lastTime = Time.realtimeSinceStartup;
        TimeSpan left = NoticeDatas.GetApplicationDate(endTime) - NoticeDatas.ApplicationNowTime;
        int secondsLeft = (int)left.TotalSeconds;
        if (secondsLeft > 0)
        {
            if (TickAction != null)
                TickAction(secondsLeft, CommonTools.FormatTime(left));
        }
        else
        {
            ended = true;
            if (EndAction != null)
                EndAction(CommonTools.FormatTime(TimeSpan.Zero));
        }
    }
}
