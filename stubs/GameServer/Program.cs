// Stand-in for the game's web server (not the real server): the command line that runs it.
using System;

internal static class Program
{
    /// <summary>
    /// Port from the first argument (8765 when none); runs until Enter or the end of standard input.
    /// </summary>
    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        GameServer server = GameServer.Start(port);
        Console.WriteLine(server.BaseUrl);
        Console.ReadLine();
        server.Stop();
    }
}
