// Stand-in for the SISSWay gateway: the SOAP operations REF.operatore, REF.firmaMarcaDocumenti and
// CON.consultaStorico, and the prescription notifications the PrescriptionHelper stand-in posts as
// XML. The operator's card is the one of the smart-card stand-in (LSM_SMARTCARD); its PIN is
// LSM_SMARTCARD_PIN, standing for the gateway's own PIN prompt: without it (or with a wrong one)
// every signature is refused (FIRMA_LEGALE_RIFIUTATA); without a card the signing request answers
// a business error (esito KO, codiceErrore, descErrore).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using StandIn;

namespace StandInServer
{
    public class SisswayGateway : IService
    {
        private static readonly XNamespace Env = Soap.Env;
        private static readonly XName Operatore = XName.Get("REF.operatore", "http://www.crs.lombardia.it/schemas/SISSWAY/2007-01/operatore/");
        private static readonly XName FirmaMarcaDocumenti = XName.Get("REF.firmaMarcaDocumenti", "http://santer.it/schemas/SISSWAY/2007-01/firmaMarcaDocumenti/");
        private static readonly XName ConsultaStorico = XName.Get("CON.consultaStorico", "http://www.crs.lombardia.it/schemas/SISSWAY/2010-01/consultaStorico/");

        /// <summary>Every request received, oldest first: the operation element, or the prescription request.</summary>
        public static readonly ConcurrentQueue<XElement> Received = new ConcurrentQueue<XElement>();

        public void Handle(HttpListenerContext context)
        {
            XElement request = XDocument.Load(context.Request.InputStream).Root;
            if (request.Name != "PrescriptionModuleRequest")
                request = request.Element(Env + "Body").Elements().First();
            Received.Enqueue(request);
            if (request.Name == "PrescriptionModuleRequest")
            {
                Console.WriteLine(request);
                Soap.Reply(context, 200, new XElement("PrescriptionModuleResponse", new XElement("Result", "true")).ToString(), Encoding.UTF8);
                return;
            }

            XElement body;
            try
            {
                object content;
                if (request.Name == Operatore)
                    content = Operator();
                else if (request.Name == FirmaMarcaDocumenti)
                    content = Sign(request);
                else if (request.Name == ConsultaStorico)
                {
                    Console.WriteLine(request);
                    content = new XElement("esito", "OK");
                }
                else
                    throw new InvalidOperationException("Unknown operation " + request.Name);
                body = new XElement(request.Name.Namespace + (request.Name.LocalName + "Response"),
                    new XAttribute(XNamespace.Xmlns + "m", request.Name.Namespace), content);
            }
            catch (Exception ex)
            {
                body = new XElement(Env + "Fault", new XElement("faultcode", "SOAP-ENV:Server"), new XElement("faultstring", ex.Message));
            }
            Soap.ReplyEnvelope(context, body);
        }

        /// <summary>The card holder, read from the card's certificate without the PIN.</summary>
        private static object Operator() => Soap.CardHolder().Append(new XElement("statoPDL", "A")).ToArray();

        /// <summary>Each document's content signed with the card as an attached CMS (.p7m), or refused without the PIN.</summary>
        private static object Sign(XElement request)
        {
            if (!SmartCardFile.Present)
                return new[] { new XElement("esito", "KO"), new XElement("codiceErrore", "SMARTCARD"), new XElement("descErrore", "No smart card in the reader.") };
            string pin = Environment.GetEnvironmentVariable("LSM_SMARTCARD_PIN");
            X509Certificate2 key = !string.IsNullOrEmpty(pin) && SmartCardFile.CheckPin(pin) ? SmartCardFile.Open(pin) : null;
            return new[]
            {
                new XElement("esito", key == null ? "KO" : "OK"),
                new XElement("documenti", request.Element("documenti").Elements("documento").Select(documento => new XElement("documento",
                    documento.Element("identificativoDocumento"),
                    new XElement("esitoOperazione", key == null ? "FIRMA_LEGALE_RIFIUTATA" : "OK"),
                    documento.Element("tipoDocumento"),
                    documento.Element("tipoFirma"),
                    key == null ? null : new XElement("contenutoFirmato",
                        Convert.ToBase64String(SmartCardFile.SignCms(Convert.FromBase64String((string)documento.Element("contenuto")), key, false)))))),
            };
        }
    }
}
