// Stand-in for the maker's analytics SDK (not the real SDK): RecordUtil logs each event and keeps it
// in a list that a test can read.
using System.Collections.Generic;
using UnityEngine;

public static class RecordUtil
{
    /// <summary>
    /// Every event recorded, as "eventId: value".
    /// </summary>
    public static List<string> events = new List<string>();

    public static void recordEvent(string eventId, string value)
    {
        string line = eventId + ": " + value;
        events.Add(line);
        Debug.Log("[RecordUtil] " + line);
    }
}
