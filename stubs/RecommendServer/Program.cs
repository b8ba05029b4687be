// A small replacement for the recommend-games server, which can't be had here. It serves a JSON file
// of games at /app/kinectrecommendgame/list: games.json beside it, or the file it is given.
// Usage: RecommendServer [PORT] [FILE]; the game reaches it with http_proxy=http://127.0.0.1:PORT.
using System;
using System.IO;
using System.Net;
using System.Threading;

public static class RecommendServer
{
    // The prefix http://*:PORT/ also matches proxied requests, which name the game's own host.
    public static HttpListener Serve(int port, string file)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        Answer(listener, file);
        return listener;
    }

    static async void Answer(HttpListener listener, string file)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            bool found = context.Request.Url.AbsolutePath == "/app/kinectrecommendgame/list";
            byte[] body = found ? File.ReadAllBytes(file) : Array.Empty<byte>();
            context.Response.StatusCode = found ? 200 : 404;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body);
            context.Response.Close();
        }
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
        string file = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "games.json");
        Serve(port, file);
        Console.WriteLine("Serving " + file + " on port " + port);
        Thread.Sleep(Timeout.Infinite);
    }
}
