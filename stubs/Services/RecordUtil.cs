// Stand-in for the maker's analytics SDK (not the real SDK): RecordUtil logs each event.
using UnityEngine;

public static class RecordUtil
{
    public static void recordEvent(string eventId, string value)
    {
        Debug.Log("[RecordUtil] " + eventId + ": " + value);
    }
}
