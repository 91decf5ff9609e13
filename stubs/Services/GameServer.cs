// Stand-in for the game's time and ad-config server: a small HTTP server on 127.0.0.1 answering GET /time.php and GET /adsConfig.php.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class GameServer
{
    /// <summary>Added to the local clock in the /time.php answer (tests move time with it).</summary>
    public static TimeSpan ClockOffset = TimeSpan.Zero;

    /// <summary>The /adsConfig.php answer, "level,count,switch"; env var GAME_ADSCONFIG overrides the default.</summary>
    public static string AdsConfig = Environment.GetEnvironmentVariable("GAME_ADSCONFIG") is string s && s.Length > 0 ? s : "5,5,0";

    static HttpListener listener;
    static string baseUrl;
    static readonly object gate = new object();

    /// <summary>
    /// Starts the server (port 0 picks a free one) and returns its base URL, e.g. "http://127.0.0.1:40123/".
    /// If it is already running, returns the running server's URL.
    /// </summary>
    public static string Start(int port = 0)
    {
        lock (gate)
        {
            if (listener != null) return baseUrl;
            for (int attempt = 0; ; attempt++)
            {
                int p = port != 0 ? port : FreePort();
                string url = "http://127.0.0.1:" + p + "/";
                var l = new HttpListener();
                l.Prefixes.Add(url);
                try { l.Start(); }
                catch (HttpListenerException) when (port == 0 && attempt < 10) { l.Close(); continue; }
                listener = l;
                baseUrl = url;
                _ = Task.Run(() => Serve(l));
                return baseUrl;
            }
        }
    }

    static int FreePort()
    {
        var t = new TcpListener(IPAddress.Loopback, 0);
        t.Start();
        int p = ((IPEndPoint)t.LocalEndpoint).Port;
        t.Stop();
        return p;
    }

    static async Task Serve(HttpListener l)
    {
        while (l.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = await l.GetContextAsync().ConfigureAwait(false); }
            catch { return; }
            try { Answer(ctx); } catch { }
        }
    }

    static void Answer(HttpListenerContext ctx)
    {
        string body = null;
        if (ctx.Request.HttpMethod == "GET")
        {
            switch (ctx.Request.Url.AbsolutePath)
            {
                case "/time.php":
                    body = (DateTime.Now + ClockOffset).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    break;
                case "/adsConfig.php":
                    body = AdsConfig;
                    break;
            }
        }
        var response = ctx.Response;
        if (body == null) { response.StatusCode = 404; body = "not found"; }
        byte[] bytes = Encoding.UTF8.GetBytes(body);
        response.ContentType = "text/plain; charset=utf-8";
        response.ContentLength64 = bytes.Length;
        response.OutputStream.Write(bytes, 0, bytes.Length);
        response.Close();
    }
}
