// Stand-in for the SISS middleware, the SOAP server on the operator's workstation that reads the
// operator's card and signs with it (SA.richiediCommonName, SA.richiediFirmaDocumento,
// SA.ottieniDocumentoFirmato) and validates CDA document flows (DCE.validaFlusso). The card is
// the smart-card stand-in's file (LSM_SMARTCARD); LSM_SMARTCARD_PIN is what the operator types at
// the middleware's own PIN prompt when a batch of documents closes.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using StandIn;

namespace StandInServer
{
    public class SissMiddleware : IService
    {
        private static readonly XNamespace Env = Soap.Env;

        // The documents of the batch being filled by richiediFirmaDocumento; then, once the batch
        // is closed, its signed documents by identifier (null where the signature was refused).
        private readonly List<XElement> batch = new List<XElement>();
        private Dictionary<string, XElement> signed = new Dictionary<string, XElement>();

        public void Handle(HttpListenerContext context)
        {
            XElement request = XDocument.Load(context.Request.InputStream).Root.Element(Env + "Body").Elements().First();
            XElement body;
            try
            {
                object param;
                lock (batch)
                {
                    switch (request.Name.LocalName)
                    {
                        case "SA.richiediCommonName": param = CommonName(); break;
                        case "SA.richiediFirmaDocumento": param = RequestSignature(request.Element("param").Element("dati")); break;
                        case "SA.ottieniDocumentoFirmato": param = SignedDocument(request.Element("param").Element("dati")); break;
                        case "DCE.validaFlusso": param = Validate(request.Element("dati")); break;
                        default: throw new NotSupportedException("Unknown operation " + request.Name.LocalName);
                    }
                }
                body = new XElement(request.Name.Namespace + (request.Name.LocalName + "Response"), new XAttribute(XNamespace.Xmlns + "m", request.Name.NamespaceName), new XElement("param", param));
            }
            catch (Exception ex)
            {
                body = new XElement(Env + "Fault", new XElement("faultcode", "SOAP-ENV:Server"), new XElement("faultstring", ex.Message),
                    new XElement("detail", new XElement("faultDetail", new XElement("errorStack", ex.ToString()))));
            }
            Soap.ReplyEnvelope(context, body);
        }

        /// <summary>The card holder, from the certificate readable without the PIN (serialNumber TINIT-&lt;fiscal code&gt;).</summary>
        private static XElement CommonName() => new XElement("datiRisposta", Soap.CardHolder());

        private XElement RequestSignature(XElement dati)
        {
            XElement documento = dati.Element("documento");
            if ((int)dati.Element("inizioLotto") == 1)
                batch.Clear();
            batch.Add(documento);
            if ((int)dati.Element("fineLotto") == 1)
                CloseBatch();
            return new XElement("datiRisposta", documento.Element("identificativoDocumento"));
        }

        /// <summary>
        /// The middleware's PIN prompt: the batch is signed (attached CMS) with the card when
        /// LSM_SMARTCARD_PIN opens it, and refused as a whole otherwise.
        /// </summary>
        private void CloseBatch()
        {
            X509Certificate2 key = null;
            try { key = SmartCardFile.Open(Environment.GetEnvironmentVariable("LSM_SMARTCARD_PIN")); }
            catch (CryptographicException) { }
            signed = batch.ToDictionary(d => (string)d.Element("identificativoDocumento"), d => key == null ? null :
                new XElement("documentoFirmato", d.Element("tipoDocumento"), d.Element("tipoFirma"), new XElement("contenutoFirmato",
                    Convert.ToBase64String(SmartCardFile.SignCms(Convert.FromBase64String((string)d.Element("contenuto")), key, false)))));
            batch.Clear();
        }

        private XElement SignedDocument(XElement dati)
        {
            XElement id = dati.Element("documento").Element("identificativoDocumento");
            if (!signed.ContainsKey((string)id))
                throw new KeyNotFoundException("Document " + (string)id + " is not in a closed batch.");
            return new XElement("datiRisposta",
                new XElement("esitoOperazione", signed[(string)id] == null ? "FIRMA_LEGALE_RIFIUTATA" : "FIRMA_OK"), id, signed[(string)id]);
        }

        /// <summary>The flow is a zip holding CDA.xml, which must be well-formed XML.</summary>
        private static XElement Validate(XElement dati)
        {
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(Convert.FromBase64String((string)dati.Element("file")))))
                using (Stream cda = (zip.GetEntry("CDA.xml") ?? throw new FileNotFoundException("The flow holds no CDA.xml.")).Open())
                    XDocument.Load(cda);
            }
            catch (Exception ex)
            {
                return new XElement("esitoNegativo", new XElement("codiceErrore", ex.GetType().Name), new XElement("descErrore", ex.Message));
            }
            return new XElement("esitoValidazione", new XElement("esito", "OK"), dati.Element("modello"));
        }
    }
}
