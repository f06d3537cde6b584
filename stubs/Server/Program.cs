// Stand-in for the game's web services: one small local HTTP server for the services the game
// calls (the parents' mail service, see MailService; the asset server, see AssetBundleService). `dotnet run --project stubs/Server [port]`
// serves on 127.0.0.1 (default port 8080); tests start it in-process with Server.Start() on a free
// port. The game reaches it through UNITY_WWW_HOSTS (see the README). The router below sends each
// path to its service; any other path gets 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace LocalServer
{
    // What a service answers: a status and a body.
    public record Reply(int Status, string ContentType, byte[] Body)
    {
        public static Reply Json(int status, string json) => new Reply(status, "application/json", Encoding.UTF8.GetBytes(json));
    }

    public sealed class Server : IDisposable
    {
        // The mail service's stage ("dev" or "prod") and method, as the game's WebMethod posts them.
        static readonly Regex cMailPath = new Regex("^/(dev|prod)/parent-email-service/TelvoVel/(subscribe|send)$");
        // An activity bundle, as RealmSpecificActivityHandler asks for it: activity and realm in lower case.
        static readonly Regex cAssetPath = new Regex("^/dev-public/activities/([a-z0-9]+)/([a-z0-9]+)$");

        readonly HttpListener mListener = new HttpListener();

        public MailService Mail { get; } = new MailService();

        public AssetBundleService Assets { get; } = new AssetBundleService();

        public string BaseUrl { get; }

        Server(int port)
        {
            BaseUrl = "http://127.0.0.1:" + port;
            mListener.Prefixes.Add(BaseUrl + "/");
            mListener.Start();
            Task.Run(Serve);
        }

        // Port 0 takes a free port.
        public static Server Start(int port = 0)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return new Server(port != 0 ? port : FreePort());
                }
                catch (HttpListenerException) when (port == 0 && attempt < 5)
                {
                }
            }
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        async Task Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await mListener.GetContextAsync();
                }
                catch (Exception) when (!mListener.IsListening)
                {
                    return;
                }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            Reply reply;
            try
            {
                byte[] body;
                using (var buffer = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(buffer);
                    body = buffer.ToArray();
                }
                reply = Route(context.Request.HttpMethod, context.Request.Url.AbsolutePath, body);
            }
            catch (Exception e)
            {
                reply = Reply.Json(500, "{\"message\":\"" + e.GetType().Name + "\"}");
            }
            Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " -> " + reply.Status);
            context.Response.StatusCode = reply.Status;
            context.Response.ContentType = reply.ContentType;
            context.Response.OutputStream.Write(reply.Body);
            context.Response.Close();
        }

        Reply Route(string method, string path, byte[] body)
        {
            if (path == "/")
            {
                return new Reply(200, "text/plain", Encoding.UTF8.GetBytes("ok"));
            }

            Match mail = cMailPath.Match(path);
            if (mail.Success)
            {
                if (method != "POST") return Reply.Json(405, "{\"message\":\"POST only\"}");
                return mail.Groups[2].Value == "subscribe" ? Mail.Subscribe(body) : Mail.Send(body);
            }

            Match asset = cAssetPath.Match(path);
            if (asset.Success)
            {
                if (method != "GET") return Reply.Json(405, "{\"message\":\"GET only\"}");
                return Assets.Get(asset.Groups[1].Value, asset.Groups[2].Value);
            }

            return Reply.Json(404, "{\"message\":\"Not found\"}");
        }

        public void Dispose() => mListener.Close();

        public static void Main(string[] args)
        {
            using Server server = Start(args.Length > 0 ? int.Parse(args[0]) : 8080);
            Console.WriteLine("Serving on " + server.BaseUrl);
            Console.WriteLine("Game setting: UNITY_WWW_HOSTS=parent-email.example=" + server.BaseUrl + ";assets.example=" + server.BaseUrl);
            Console.WriteLine("Bundles from " + server.Assets.Folder);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
