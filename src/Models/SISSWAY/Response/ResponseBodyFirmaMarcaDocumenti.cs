/*
 * Reads the body returned for firmaMarcaDocumenti: the response element or a SOAP Fault. The reply
 * has an esito plus a documenti list whose documento entries each carry identificativoDocumento,
 * esitoOperazione, tipoDocumento, tipoFirma, contenuto and contenutoFirmato. It may also carry
 * codiceErrore, descErrore and listaEccezioni. All these elements are unqualified.
 */
using LocalServiceManager.Models.SISS;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISSWAY.Response
{
    public class ResponseBodyFirmaMarcaDocumenti
    {
        [XmlElement(ElementName = "REF.firmaMarcaDocumentiResponse", Namespace = "http://santer.it/schemas/SISSWAY/2007-01/firmaMarcaDocumenti/", IsNullable = true)]
        public FirmaMarcaDocumentiResponse FirmaMarcaDocumentiResponse { get; set; }

        [XmlElement(ElementName = "Fault", IsNullable = true)]
        public LocalServiceManager.Models.SISS.Response.ResponseBodyFaultResponse Fault { get; set; }
    }

    public class FirmaMarcaDocumentiResponse
    {
        [XmlElement(ElementName = "esito", Namespace = "", IsNullable = false)]
        public string Esito { get; set; }
        [XmlElement(ElementName = "documenti", Namespace = "")]
        public ListaDocumenti Documenti { get; set; }

        // Errori di business, unqualified like esito
        [XmlElement("codiceErrore", Namespace = "")]
        public string CodiceErrore { get; set; }
        [XmlElement("descErrore", Namespace = "")]
        public string DescErrore { get; set; }
        /// <summary>
        /// Each listaEccezioni element maps straight to one Eccezione, so codiceEccezione and its
        /// sibling fields are read from that element's direct children, not from nested eccezione
        /// elements as in EsitoNegativo.
        /// </summary>
        [XmlElement("listaEccezioni", Namespace = "")]
        public LocalServiceManager.Models.SISS.Response.Eccezione[] Eccezioni { get; set; }
    }

    [XmlRoot(ElementName = "documenti")]
    public class ListaDocumenti
    {
        [XmlElement(ElementName = "documento")]
        public List<DocumentoResponse> Documento { get; set; }

        /// <summary>
        /// Because the list is created here, a documenti element with no documento children gives
        /// an empty list, not null; each documento read is added to it.
        /// </summary>
        public ListaDocumenti()
        {
            Documento = new List<DocumentoResponse>();
        }
    }

    [XmlRoot("documento")]
    public class DocumentoResponse
    {
        [XmlElement(ElementName = "identificativoDocumento", Namespace = "", IsNullable = true)]
        public string IdentificativoDocumento { get; set; }
        [XmlElement(ElementName = "esitoOperazione", Namespace = "")]
        public OperationResult EsitoOperazione { get; set; }
        /// <summary>
        /// tipoDocumento is plain text here, while the SISS models map it to FormatoIT.
        /// </summary>
        [XmlElement(ElementName = "tipoDocumento", Namespace = "", IsNullable = true)]
        public string TipoDocumento { get; set; }
        [XmlElement(ElementName = "tipoFirma", Namespace = "")]
        public TipoFirma TipoFirma { get; set; }
        [XmlElement(ElementName = "contenuto", Namespace = "", IsNullable = true)]
        public string Contenuto { get; set; }
        [XmlElement(ElementName = "contenutoFirmato", Namespace = "", IsNullable = true)]
        public string ContenutoFirmato { get; set; }
    }
}
