// Stand-in for the SISS/SISSWAY signing client library (SignHelper.Siss, SignHelper.NET4): Sign
// sends every file to URL as one REF.firmaMarcaDocumenti SOAP request and hands back what the
// gateway signed, item by item.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using SignHelper.Common;

namespace SignHelper.Siss
{
    public class SignObjectSiss : SignObject { }

    public abstract class SignSissCommonBase
    {
        private static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "http://santer.it/schemas/SISSWAY/2007-01/firmaMarcaDocumenti/";

        public string URL { get; set; }
        public string Appl { get; set; }
        public int TimeoutInSeconds { get; set; }

        public event EventHandler ProcessCompleted;
        public event EventHandler<SignResultEventArgs> ItemSigned;
        public event EventHandler<SignResultEventArgs> ItemSignFaulted;

        /// <summary>
        /// Raises ItemSigned (signed bytes in Data) or ItemSignFaulted for each item, then
        /// ProcessCompleted. A refusal at the gateway is SIGN_ERROR "Sign refused".
        /// </summary>
        public void Sign(List<SignObjectSiss> items)
        {
            var request = new XElement(Ns + "REF.firmaMarcaDocumenti", new XAttribute(XNamespace.Xmlns + "m", Ns),
                new XElement("appl", Appl),
                new XElement("documenti", items.Select(item => new XElement("documento",
                    new XElement("identificativoDocumento", item.ID),
                    new XElement("tipoFirma", "LEGALE_OPERATORE"),
                    new XElement("firmaMarca", "FIRMA"),
                    new XElement("flagFirmato", "FALSE"),
                    new XElement("tipoDocumento", Path.GetExtension(item.FilenameInput).Equals(".pdf") ? "PDF" : "TESTO"),
                    new XElement("contenuto", Convert.ToBase64String(File.ReadAllBytes(item.FilenameInput)))))));
            var envelope = new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "SOAP-ENV", Env), new XElement(Env + "Body", request));

            var answers = new Dictionary<string, XElement>();
            string failure;
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(TimeoutInSeconds) })
                {
                    var content = new StringContent("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>" + envelope.ToString(SaveOptions.DisableFormatting),
                        Encoding.GetEncoding("ISO-8859-1"), "text/xml");
                    HttpResponseMessage reply = client.PostAsync(URL, content).Result.EnsureSuccessStatusCode();
                    XElement body = XDocument.Parse(reply.Content.ReadAsStringAsync().Result).Root.Element(Env + "Body");
                    failure = (string)body.Element(Env + "Fault")?.Element("faultstring") ?? "No answer for the document";
                    foreach (XElement documento in body.Descendants("documento"))
                        answers[(string)documento.Element("identificativoDocumento")] = documento;
                }
            }
            catch (Exception ex)
            {
                failure = ex.GetBaseException().Message;
            }

            foreach (var item in items)
            {
                string outcome = answers.TryGetValue(item.ID, out XElement answer) ? (string)answer.Element("esitoOperazione") : null;
                if (outcome == "OK")
                {
                    item.Data = new MemoryStream(Convert.FromBase64String((string)answer.Element("contenutoFirmato")));
                    ItemSigned?.Invoke(this, new SignResultEventArgs(item));
                }
                else
                {
                    string message = outcome == "FIRMA_LEGALE_RIFIUTATA" ? "Sign refused" : outcome ?? failure;
                    ItemSignFaulted?.Invoke(this, new SignResultEventArgs(item, SignError.SIGN_ERROR, message));
                }
            }
            ProcessCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace SignHelper.NET4
{
    public class SignGenSiss : SignHelper.Siss.SignSissCommonBase { }

    public class SignSiss : SignHelper.Siss.SignSissCommonBase { }
}
