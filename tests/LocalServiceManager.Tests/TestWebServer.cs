/*
 * An in-process HTTP test server. The constructor binds an HttpListener to a free loopback port
 * and runs Serve on a background thread. Put fills a concurrent map of canned GET responses that
 * Serve reads. Every GET is queued in Gets, and every other method goes to Posts, where NextPost
 * blocks until one arrives. Multipart bodies are cut down by FilePart to the bytes of their first
 * part.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LocalServiceManager.Tests
{
    /// <summary>
    /// The caller's web server, on a free local port: GET serves the files put in it, POST records
    /// the request (a multipart upload is reduced to its file part).
    /// </summary>
    public sealed class TestWebServer : IDisposable
    {
        /// <summary>
        /// One recorded request. Path is the URL's absolute path without its query string.
        /// </summary>
        public class Received
        {
            public string Path;
            public NameValueHeaders Headers;
            public byte[] Body;
            public string Text => Encoding.UTF8.GetString(Body);
        }

        public class NameValueHeaders : Dictionary<string, string>
        {
            public NameValueHeaders() : base(StringComparer.OrdinalIgnoreCase) { }
        }

        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Keys are "/" plus the path with its leading slashes trimmed, so "a.json" and "/a.json"
        /// share an entry and match the request's AbsolutePath.
        /// </summary>
        private readonly ConcurrentDictionary<string, Tuple<byte[], string>> files = new ConcurrentDictionary<string, Tuple<byte[], string>>();
        private readonly Thread thread;

        public TestWebServer()
        {
            Port = FreePort();
            listener.Prefixes.Add("http://localhost:" + Port + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port { get; }
        public string Url(string path) => "http://localhost:" + Port + "/" + path.TrimStart('/');
        /// <summary>
        /// Receives every non-GET request, including PUT or DELETE, not only POST.
        /// </summary>
        public BlockingCollection<Received> Posts { get; } = new BlockingCollection<Received>();
        public ConcurrentQueue<Received> Gets { get; } = new ConcurrentQueue<Received>();

        public void Put(string path, byte[] content, string contentType = "application/octet-stream") =>
            files["/" + path.TrimStart('/')] = Tuple.Create(content, contentType);

        public void Put(string path, string content, string contentType = "application/json") =>
            Put(path, Encoding.UTF8.GetBytes(content), contentType);

        /// <summary>The next POST received, waiting for it.</summary>
        public Received NextPost(int seconds = 60)
        {
            // Waits up to the given number of seconds (60 by default) and throws rather than
            // returning null.
            if (!Posts.TryTake(out Received r, TimeSpan.FromSeconds(seconds)))
                throw new TimeoutException("No upload received.");
            return r;
        }

        public static int FreePort()
        {
            // Port 0 lets the system assign an unused port. The listener is stopped again so only
            // the number is kept.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch { return; }
                try
                {
                    var headers = new NameValueHeaders();
                    foreach (string key in ctx.Request.Headers.AllKeys)
                        headers[key] = ctx.Request.Headers[key];
                    byte[] body;
                    using (var ms = new MemoryStream())
                    {
                        ctx.Request.InputStream.CopyTo(ms);
                        body = ms.ToArray();
                    }
                    var received = new Received { Path = ctx.Request.Url.AbsolutePath, Headers = headers, Body = body };
                    if (ctx.Request.HttpMethod == "GET")
                    {
                        Gets.Enqueue(received);
                        // The lookup ignores the query string. An unregistered path gets a 404
                        // with an empty body.
                        if (files.TryGetValue(ctx.Request.Url.AbsolutePath, out var file))
                        {
                            ctx.Response.ContentType = file.Item2;
                            ctx.Response.OutputStream.Write(file.Item1, 0, file.Item1.Length);
                        }
                        else
                            ctx.Response.StatusCode = 404;
                    }
                    else
                    {
                        string type = ctx.Request.ContentType ?? "";
                        if (type.StartsWith("multipart/form-data"))
                            received.Body = FilePart(body, type.Substring(type.IndexOf("boundary=") + 9).Trim('"'));
                        Posts.Add(received);
                    }
                    // Closing sends the response, with status 200 unless it was set above.
                    ctx.Response.Close();
                }
                catch
                {
                    // Any failure while handling a request drops that connection, but the loop
                    // keeps serving.
                    try { ctx.Response.Abort(); } catch { }
                }
            }
        }

        /// <summary>The content of the first part of a multipart body.</summary>
        private static byte[] FilePart(byte[] body, string boundary)
        {
            byte[] separator = Encoding.ASCII.GetBytes("\r\n\r\n");
            // The first blank line ends the first part's headers, so the content starts just after
            // it.
            int start = IndexOf(body, separator, 0) + separator.Length;
            // The content ends at the CRLF before the next delimiter. For the body "--b\r\nH:
            // v\r\n\r\nDATA\r\n--b--", start is at D, end is at the CRLF, and DATA is returned.
            int end = IndexOf(body, Encoding.ASCII.GetBytes("\r\n--" + boundary), start);
            return body.Skip(start).Take(end - start).ToArray();
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            // A byte-by-byte scan that returns the first match at or after from, or -1 if there is
            // none.
            for (int i = from; i <= data.Length - pattern.Length; i++)
                if (!pattern.Where((b, j) => data[i + j] != b).Any())
                    return i;
            return -1;
        }

        public void Dispose()
        {
            // Stops the listener, so IsListening turns false and the pending GetContext fails.
            listener.Close();
        }
    }
}
