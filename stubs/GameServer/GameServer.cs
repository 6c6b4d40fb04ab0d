// Stand-in for the game's web server (not the real server): answers the time, level-data messages,
// gift codes and notice images from small files in the data folder beside it, on 127.0.0.1 only.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer
{
    private HttpListener listener;
    private Thread thread;
    private string dataDir;

    public string BaseUrl { get; private set; }

    /// <summary>
    /// Starts listening on http://127.0.0.1:port/ and answers requests on a background thread.
    /// </summary>
    public static GameServer Start(int port)
    {
        GameServer server = new GameServer();
        server.BaseUrl = "http://127.0.0.1:" + port + "/";
        server.dataDir = Path.Combine(AppContext.BaseDirectory, "data");
        server.listener = new HttpListener();
        server.listener.Prefixes.Add(server.BaseUrl);
        server.listener.Start();
        server.thread = new Thread(server.Run);
        server.thread.IsBackground = true;
        server.thread.Start();
        return server;
    }

    /// <summary>
    /// A TCP port that the OS says is free now.
    /// </summary>
    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public void Stop()
    {
        if (listener == null)
            return;
        listener.Close();
        listener = null;
        thread.Join(2000);
    }

    private void Run()
    {
        HttpListener l = listener;
        while (l != null && l.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = l.GetContext();
            }
            catch (Exception)
            {
                return; // Stop() closed the listener.
            }
            try
            {
                Answer(context);
            }
            catch (Exception e)
            {
                Console.WriteLine("[GameServer] " + e.Message);
                try { Send(context, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("error")); } catch (Exception) { }
            }
        }
    }

    private void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath.TrimStart('/');
        var query = context.Request.QueryString;

        if (path == "q" && query["k"] == "time")
        {
            SendText(context, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(), "text/plain; charset=utf-8");
        }
        else if (path == "q" && query["k"] == "lvldbmsg")
        {
            string file = DataFile(query["para"] + ".json");
            if (file == null)
                NotFound(context);
            else
                SendText(context, File.ReadAllText(file, Encoding.UTF8).Replace("{host}", BaseUrl), "application/json; charset=utf-8");
        }
        else if (path == "gift")
        {
            SendText(context, GiftFor(query["code"]), "application/json; charset=utf-8");
        }
        else if (path.StartsWith("img/"))
        {
            string file = DataFile(Path.Combine("img", Uri.UnescapeDataString(path.Substring(4))));
            if (file == null)
                NotFound(context);
            else
                Send(context, 200, "image/png", File.ReadAllBytes(file));
        }
        else
        {
            NotFound(context);
        }
    }

    /// <summary>
    /// The entry of data/gifts.json for the code, or {} when there is none.
    /// </summary>
    private string GiftFor(string code)
    {
        string file = DataFile("gifts.json");
        if (file == null || string.IsNullOrEmpty(code))
            return "{}";
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file, Encoding.UTF8)))
        {
            JsonElement gift;
            if (doc.RootElement.TryGetProperty(code, out gift))
                return gift.GetRawText();
        }
        return "{}";
    }

    /// <summary>
    /// The full path of a file in the data folder, or null when it is missing.
    /// </summary>
    private string DataFile(string relative)
    {
        string full = Path.Combine(dataDir, relative);
        return File.Exists(full) ? full : null;
    }

    private static void NotFound(HttpListenerContext context)
    {
        Send(context, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("not found"));
    }

    private static void SendText(HttpListenerContext context, string text, string type)
    {
        Send(context, 200, type, Encoding.UTF8.GetBytes(text));
    }

    private static void Send(HttpListenerContext context, int status, string type, byte[] body)
    {
        context.Response.StatusCode = status;
        context.Response.ContentType = type;
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.OutputStream.Close();
    }
}
