// Stand-in for the servers the program talks SOAP to, each on a local port given on the command
// line:
//   StandInServer --fingerprint <port> <owners folder>   fingerprint matcher (Ping, Identify, VerifyOwner)
//                 --siss <port>                          SISS middleware (SA.*, DCE.validaFlusso)
//                 --sissway <port>                       SISSWay gateway (REF.*, CON.consultaStorico, prescriptions)
// Point fingerprintSettings/serviceUrl, sissSettings/Url and sissSettings/SisswayUrl of the local
// settings at http://localhost:<port>/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using StandIn;

namespace StandInServer
{
    /// <summary>One stand-in service: answers every request that reaches its port.</summary>
    public interface IService
    {
        void Handle(HttpListenerContext context);
    }

    public sealed class Server : IDisposable
    {
        private readonly List<HttpListener> listeners = new List<HttpListener>();

        /// <summary>Starts the services named by the arguments and serves them on background threads.</summary>
        public static Server Start(string[] args)
        {
            var server = new Server();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--fingerprint":
                        server.Listen(int.Parse(args[i + 1]), new FingerMatcher(args[i + 2]));
                        i += 2;
                        break;
                    case "--siss":
                        server.Listen(int.Parse(args[++i]), new SissMiddleware());
                        break;
                    case "--sissway":
                        server.Listen(int.Parse(args[++i]), new SisswayGateway());
                        break;
                    default:
                        throw new ArgumentException("Unknown argument " + args[i]);
                }
            }
            return server;
        }

        private void Listen(int port, IService service)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            listeners.Add(listener);
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch { return; }
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try { service.Handle(context); }
                        catch (Exception ex)
                        {
                            Console.Error.WriteLine(ex);
                            try { Soap.Reply(context, 500, ex.Message, Encoding.UTF8); } catch { }
                        }
                    });
                }
            }) { IsBackground = true }.Start();
            Console.WriteLine("{0} listening on http://localhost:{1}/", service.GetType().Name, port);
        }

        public void Dispose()
        {
            foreach (var listener in listeners)
                listener.Close();
        }
    }

    /// <summary>Reading requests and writing replies.</summary>
    public static class Soap
    {
        public static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// Answers an ISO-8859-1 SOAP envelope around the body, with HTTP 200 also for a fault: the
        /// program reads faults from the body of a successful reply.
        /// </summary>
        public static void ReplyEnvelope(HttpListenerContext context, XElement body)
        {
            var envelope = new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "SOAP-ENV", Env), new XElement(Env + "Body", body));
            Reply(context, 200, "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>" + envelope.ToString(SaveOptions.DisableFormatting), Encoding.GetEncoding("ISO-8859-1"));
        }

        /// <summary>The operator's common name and details, read from the card's certificate without the PIN.</summary>
        public static XElement[] CardHolder()
        {
            X509Certificate2 card = SmartCardFile.ReadCertificate() ?? throw new IOException("No smart card in the reader.");
            return new[]
            {
                new XElement("commonName", card.GetNameInfo(X509NameType.SimpleName, false)),
                new XElement("dettagliCommonName",
                    new XElement("cognome", SmartCardFile.SubjectValue(card, "SN")),
                    new XElement("nome", SmartCardFile.SubjectValue(card, "G")),
                    new XElement("codiceFiscale", SmartCardFile.FiscalCode(card))),
            };
        }

        public static string ReadBody(HttpListenerContext context, Encoding encoding)
        {
            using (var reader = new StreamReader(context.Request.InputStream, encoding))
                return reader.ReadToEnd();
        }

        public static void Reply(HttpListenerContext context, int status, string body, Encoding encoding, string contentType = "text/xml")
        {
            byte[] bytes = encoding.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType + "; charset=" + encoding.WebName;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            using (Server.Start(args))
            {
                Console.WriteLine("Press Ctrl+C to stop.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
