using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Tests.Core
{
    sealed class Listener : IDisposable
    {
        public record Seen(string Method, string RawUrl, string ContentType, string Cookie, string Body);

        readonly HttpListener http = new HttpListener();
        readonly Action<HttpListenerContext, int> answer;

        public Uri Root { get; }
        public List<Seen> Requests { get; } = new List<Seen>();

        public Listener(Action<HttpListenerContext, int> answer)
        {
            this.answer = answer;
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            Root = new Uri($"http://127.0.0.1:{port}/");
            http.Prefixes.Add(Root.AbsoluteUri);
            http.Start();
            _ = Task.Run(Loop);
        }

        public static void Send(HttpListenerContext c, int status, string body = "")
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            c.Response.StatusCode = status;
            c.Response.ContentLength64 = bytes.Length;
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }

        async Task Loop()
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = await http.GetContextAsync(); }
                catch (Exception) { return; }
                var r = c.Request;
                using (var reader = new StreamReader(r.InputStream))
                {
                    Requests.Add(new Seen(r.HttpMethod, r.RawUrl, r.ContentType, r.Headers["Cookie"], reader.ReadToEnd()));
                }
                answer(c, Requests.Count);
            }
        }

        public void Dispose() => http.Close();
    }
}
