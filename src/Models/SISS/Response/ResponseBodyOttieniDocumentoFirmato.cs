/*
 * Reads the body returned for ottieniDocumentoFirmato: either the response element in its schema
 * namespace or a SOAP Fault. The success path runs param, datiRisposta, then esitoOperazione,
 * identificativoDocumento and documentoFirmato with tipoDocumento, tipoFirma and contenutoFirmato.
 * The constructors pre-create Param, Dati and DocumentoFirmato; XmlSerializer keeps these objects
 * when an element is missing, so a missing element gives an empty object rather than null.
 */
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISS.Response
{
    public class ResponseBodyOttieniDocumentoFirmato
    {
        /// <summary>
        /// Stays null when the body holds no such element, so callers can tell a reply from a Fault
        /// by which of the two is set.
        /// </summary>
        [XmlElement(ElementName = "SA.ottieniDocumentoFirmatoResponse", Namespace = "http://www.crs.lombardia.it/schemas/CRS-SISS/SA/2009-01/ottieniDocumentoFirmato/", IsNullable = true)]
        public OttieniDocumentoFirmatoResponse OttieniDocumentoFirmatoResponse { get; set; }

        [XmlElement(ElementName = "Fault", IsNullable = true)]
        public ResponseBodyFaultResponse Fault { get; set; }
    }

    public class OttieniDocumentoFirmatoResponse
    {       
        /// <summary>
        /// param and, below it, datiRisposta are unqualified, hence the empty namespace, although
        /// their parent element is in the schema namespace.
        /// </summary>
        [XmlElement(ElementName = "param", Namespace = "", IsNullable = false)]
        public OttieniDocumentoFirmatoResponseParam Param { get; set; }

        public OttieniDocumentoFirmatoResponse()
        {
            Param = new OttieniDocumentoFirmatoResponseParam();
        }
    }

    [XmlRoot("param", Namespace = "", IsNullable = false)]
    public class OttieniDocumentoFirmatoResponseParam
    {
        [XmlElement(ElementName = "datiRisposta", Namespace = "")]
        public OttieniDocumentoFirmatoResponseDati Dati { get; set; }

        public OttieniDocumentoFirmatoResponseParam()
        {
            Dati = new OttieniDocumentoFirmatoResponseDati();
        }        
    }

    [XmlRoot("datiRisposta", Namespace = "")]
    public class OttieniDocumentoFirmatoResponseDati
    {
        [XmlElement(ElementName = "esitoOperazione")]
        public EsitoOperazioneOttieniDocumento EsitoOperazione { get; set; }

        [XmlElement(ElementName = "identificativoDocumento")]
        public string IdentificativoDocumento { get; set; }

        [XmlElement(ElementName = "documentoFirmato")]
        public DocumentoFirmato DocumentoFirmato { get; set; }

        public OttieniDocumentoFirmatoResponseDati()
        {
            DocumentoFirmato = new DocumentoFirmato();
        }
    }

    [XmlRoot("documentoFirmato")]
    public class DocumentoFirmato
    {
        [XmlElement(ElementName = "tipoDocumento")]        
        public FormatoIT TipoDocumento { get; set; }

        [XmlElement(ElementName = "tipoFirma")]
        public TipoFirma TipoFirma { get; set; }

        /// <summary>
        /// Kept as the raw element text; nothing here decodes it.
        /// </summary>
        [XmlElement(ElementName = "contenutoFirmato")]
        public string ContenutoFirmato { get; set; }
    }
}
