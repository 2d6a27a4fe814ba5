/*
 * XML request body for firmaMarcaDocumenti: an appl element and a documenti list of documento
 * entries. Each entry carries an identifier, a TipoFirma, a FirmaMarca, a signed flag, a document
 * type and the content. As in ConsultaStorico, the overrides give the namespace, the prefixed root
 * m:REF.firmaMarcaDocumenti with its xmlns:m declaration, and this object as the parameters.
 */
using LocalServiceManager.Models.SISS;
using LocalServiceManager.Models.SISS.Request;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISSWAY.Request
{
    /// <summary>
    /// Asks SISSWay to sign every listed document with the operator's card, in one call.
    /// </summary>
    [XmlRoot("REF.firmaMarcaDocumenti", Namespace = NS)]
    public class FirmaMarcaDocumenti : SoapRequestData
    {
        public const string NS = "http://santer.it/schemas/SISSWAY/2007-01/firmaMarcaDocumenti/";

        [XmlElement(ElementName = "appl", Namespace = "")]
        public string Appl { get; set; }

        [XmlElement(ElementName = "documenti", Namespace = "")]
        public ListaDocumentiRequest documenti { get; set; }

        /// <summary>
        /// The document list is created here, so the caller only adds the documents.
        /// </summary>
        public FirmaMarcaDocumenti()
        {
            documenti = new ListaDocumentiRequest();
        }

        public override string Namespace()
        {
            return NS;
        }

        protected override string RootElementName()
        {
            return "m:REF.firmaMarcaDocumenti";
        }

        protected override string RootElementAttributes()
        {
            return "xmlns:m=\"" + NS + "\"";
        }

        protected override object RequestParameters()
        {
            return this;
        }
    }

    public class ListaDocumentiRequest
    {
        /// <summary>
        /// Each Documento becomes a repeated documento element directly under documenti. An empty
        /// list serializes as an empty documenti element.
        /// </summary>
        [XmlElement(ElementName = "documento", Namespace = "")]
        public List<Documento> Documento { get; set; }

        public ListaDocumentiRequest()
        {
            Documento = new List<Documento>();
        }
    }

    public class Documento
    {
        /// <summary>
        /// Null string properties are left out of the XML rather than written as empty elements, so
        /// unset fields are simply not sent.
        /// </summary>
        [XmlElement(ElementName = "identificativoDocumento", Namespace = "")]
        public string IdentificativoDocumento { get; set; }
        [XmlElement(ElementName = "tipoFirma", Namespace = "")]
        public TipoFirma TipoFirma { get; set; }
        [XmlElement(ElementName = "firmaMarca", Namespace = "")]
        public FirmaMarca FirmaMarca { get; set; }
        [XmlElement(ElementName = "flagFirmato", Namespace = "")]
        public string FlagFirmato { get; set; }
        [XmlElement(ElementName = "tipoDocumento", Namespace = "")]
        public string TipoDocumento { get; set; }
        [XmlElement(ElementName = "contenuto", Namespace = "")]
        public string Contenuto { get; set; }
    }
}
