// Stand-in for the fingerprint matcher web service (SOAP 1.1, namespace Arko.BiometricService) that
// the program's FingerMatcherSoap proxy calls: Ping, Identify and VerifyOwner.
// The owners are the files of the folder given on the command line, one file per owner: the file
// name is the owner id, its first line the owner's name, each further line one finger template in
// base64 (as RegisterFinger returns them); the finger id answered is the template's number (1, 2, ...).
// The files are read at each request. A template is scored against an enrolled one by the
// correlation of their values (0..100); the best score is answered, and no owner below Threshold.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace StandInServer
{
    public class FingerMatcher : IService
    {
        public const int Threshold = 80;
        private static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "Arko.BiometricService";
        private readonly string ownersFolder;

        public FingerMatcher(string ownersFolder) { this.ownersFolder = ownersFolder; }

        public void Handle(HttpListenerContext context)
        {
            XElement call = XDocument.Parse(Soap.ReadBody(context, Encoding.UTF8)).Root.Element(Envelope + "Body").Elements().First();
            string operation = call.Name.LocalName;
            object result;
            if (operation == "Ping")
                result = "true";
            else if (operation == "Identify" || operation == "VerifyOwner")
            {
                byte[] template = Convert.FromBase64String((string)call.Element(Ns + "Template") ?? "");
                string id = (string)call.Element(Ns + "Id");
                result = BestMatch(template, Owners().Where(o => operation == "Identify" || o.Id == id));
            }
            else
                throw new NotSupportedException("Unknown operation " + operation);
            var reply = new XElement(Envelope + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Envelope),
                new XElement(Envelope + "Body",
                    new XElement(Ns + (operation + "Response"), new XElement(Ns + (operation + "Result"), result))));
            Soap.Reply(context, 200, reply.ToString(SaveOptions.DisableFormatting), Encoding.UTF8);
        }

        private class Owner
        {
            public string Id, Name;
            public List<byte[]> Templates;
        }

        private IEnumerable<Owner> Owners()
        {
            foreach (string file in Directory.GetFiles(ownersFolder).OrderBy(f => f, StringComparer.Ordinal))
            {
                string[] lines = File.ReadAllLines(file).Where(l => l.Trim().Length > 0).ToArray();
                if (lines.Length > 0)
                    yield return new Owner { Id = Path.GetFileName(file), Name = lines[0].Trim(), Templates = lines.Skip(1).Select(l => Convert.FromBase64String(l.Trim())).ToList() };
            }
        }

        /// <summary>The MatchingResult fields of the best-scoring enrolled template; none below the threshold.</summary>
        private static XElement[] BestMatch(byte[] template, IEnumerable<Owner> owners)
        {
            var best = owners.SelectMany(o => o.Templates.Select((t, i) => new { Owner = o, Finger = i + 1, Score = Score(template, t) }))
                .OrderByDescending(m => m.Score).FirstOrDefault();
            if (best == null || best.Score < Threshold)
                return new[] { new XElement(Ns + "Score", 0) };
            return new[]
            {
                new XElement(Ns + "Id", best.Finger), new XElement(Ns + "OwnerId", best.Owner.Id),
                new XElement(Ns + "Owner", best.Owner.Name), new XElement(Ns + "Score", best.Score)
            };
        }

        /// <summary>Correlation of two templates of the same length as 0..100 (negative or undefined: 0).</summary>
        private static int Score(byte[] a, byte[] b)
        {
            if (a.Length == 0 || a.Length != b.Length)
                return 0;
            double meanA = a.Average(v => (double)v), meanB = b.Average(v => (double)v);
            double ab = 0, aa = 0, bb = 0;
            for (int i = 0; i < a.Length; i++)
            {
                ab += (a[i] - meanA) * (b[i] - meanB);
                aa += (a[i] - meanA) * (a[i] - meanA);
                bb += (b[i] - meanB) * (b[i] - meanB);
            }
            return aa == 0 || bb == 0 ? 0 : (int)Math.Max(0, Math.Round(100 * ab / Math.Sqrt(aa * bb)));
        }
    }
}
