/*
 * Reads the body returned for richiediFirmaDocumento: the response element or a SOAP Fault. Its
 * param carries either esitoNegativo or datiRisposta with identificativoDocumento. The
 * constructors pre-create Param and Dati, so both are non-null after reading even on a negative
 * outcome, and a failure shows up as EsitoNegativo being set, not as Dati being null.
 */
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISS.Response
{
    public class ResponseBodyRichiestaFirmaDocumento
    {
        [XmlElement(ElementName = "SA.richiediFirmaDocumentoResponse", Namespace = "http://www.crs.lombardia.it/schemas/CRS-SISS/SA/2009-01/richiediFirmaDocumento/", IsNullable = true)]
        public RichiediFirmaDocumentoResponse RichiediFirmaDocumentoResponse { get; set; }

        [XmlElement(ElementName = "Fault", IsNullable = true)]
        public ResponseBodyFaultResponse Fault { get; set; }
    }

    public class RichiediFirmaDocumentoResponse
    {
        [XmlElement(ElementName = "param", Namespace = "")]
        public RichiediFirmaDocumentoResponseParam Param { get; set; }

        public RichiediFirmaDocumentoResponse()
        {
            Param = new RichiediFirmaDocumentoResponseParam();
        }
    }

    [XmlRoot("param", IsNullable = false)]
    public class RichiediFirmaDocumentoResponseParam
    {
        /// <summary>
        /// A public field, read like a property; it stays null unless the reply holds an
        /// esitoNegativo element.
        /// </summary>
        [XmlElement("esitoNegativo", IsNullable = true)] public EsitoNegativo EsitoNegativo = null;

        [XmlElement(ElementName = "datiRisposta")]
        public RichiediFirmaDocumentoDatiRisposta Dati { get; set; }

        public RichiediFirmaDocumentoResponseParam()
        {
            Dati = new RichiediFirmaDocumentoDatiRisposta();
        }
    }

    [XmlRoot("datiRisposta")]
    public class RichiediFirmaDocumentoDatiRisposta
    {
        /// <summary>
        /// Null on a negative reply, since Dati is then only the pre-created empty object.
        /// </summary>
        [XmlElement(ElementName = "identificativoDocumento")]
        public string IdentificativoDocumento { get; set; }
    }
}
