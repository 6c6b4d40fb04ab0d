/// <summary>
/// Server addresses (a setting): the example and tests point them at the server they start.
/// </summary>
public class WebURLUtil
{
    public static string MAIN_SERVER = "http://127.0.0.1:8765/";
    public static string COMMON_SERVER = "http://127.0.0.1:8765/";
}
