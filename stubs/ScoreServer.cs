// Stand-in for the game's score server (where DatabaseServerAPI sends a player's online score): a
// small HTTP listener on this machine that keeps every form posted to it, in order, and answers a
// GET with what it keeps, one form a line. It answers nothing else.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class ScoreServer
{
    static HttpListener listener;
    static readonly List<string> kept = new List<string>();

    // Each form posted, as its url-encoded text, when it arrives (on the listener's thread).
    public static event Action<string> Received;

    public static string[] received { get { lock (kept) return kept.ToArray(); } }

    // Listens at the host and port of url (e.g. http://localhost:8642/scores), any path.
    public static void Start(string url)
    {
        Stop();
        Uri uri = new Uri(url);
        listener = new HttpListener();
        listener.Prefixes.Add(uri.Scheme + "://" + uri.Host + ":" + uri.Port + "/");
        listener.Start();
        HttpListener current = listener;
        new Thread(() => Serve(current)) { IsBackground = true, Name = "ScoreServer" }.Start();
    }

    public static void Stop()
    {
        if (listener != null) listener.Close();
        listener = null;
        lock (kept) kept.Clear();
    }

    static void Serve(HttpListener on)
    {
        while (on.IsListening)
        {
            HttpListenerContext context;
            try { context = on.GetContext(); }
            catch (Exception) { return; }   // closed

            string answer = "";
            if (context.Request.HttpMethod == "POST")
            {
                string form = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                lock (kept) kept.Add(form);
                Received?.Invoke(form);
            }
            else
            {
                answer = string.Join("\n", received);
            }
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
