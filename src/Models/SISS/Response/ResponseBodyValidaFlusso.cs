/*
 * Reads the body returned for validaFlusso: the response element in its schema namespace or a SOAP
 * Fault. Its param holds either esitoNegativo or esitoValidazione, which gives idFlusso, esito,
 * the modello checked and idTransazione. Nothing is pre-created, so a missing element leaves its
 * property null.
 */
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISS.Response
{
    public class ResponseBodyValidaFlusso
    {
        [XmlElement(ElementName = "DCE.validaFlussoResponse", Namespace = "http://www.crs.lombardia.it/schemas/DCSanita/DCE/2017-11/validaFlusso/", IsNullable = true)]
        public ValidaFlussoResponse ValidaFlussoResponse { get; set; }

        [XmlElement(ElementName = "Fault", IsNullable = true)]
        public ResponseBodyFaultResponse Fault { get; set; }
    }

    public class ValidaFlussoResponse
    {
        [XmlElement(ElementName = "param", Namespace = "")]
        public ValidaFlussoResponseParam Param { get; set; }
    }

    public class ValidaFlussoResponseParam
    {
        /// <summary>
        /// Starts null and is set only when the reply carries esitoNegativo; test it before reading
        /// EsitoValidazione.
        /// </summary>
        [XmlElement("esitoNegativo", IsNullable = true)]
        public EsitoNegativo EsitoNegativo = null;

        [XmlElement("esitoValidazione")]
        public ValidaFlussoResponseEsitoValidazione EsitoValidazione { get; set; }
    }

    public class ValidaFlussoResponseEsitoValidazione
    {
        [XmlElement(ElementName = "idFlusso", Namespace = "")]
        public string IdFlusso { get; set; }

        /// <summary>
        /// Kept as a raw string; its values are not checked here.
        /// </summary>
        [XmlElement(ElementName = "esito", Namespace = "")]
        public string Esito { get; set; }

        /// <summary>
        /// The element is matched by ElementName, so the lower-case property name has no effect on
        /// reading.
        /// </summary>
        [XmlElement(ElementName = "modello", Namespace = "")]
        public ValidaFlussoResponseModello modello { get; set; }

        [XmlElement(ElementName = "idTransazione", Namespace = "")]
        public string IdTransazione { get; set; }
    }

    public class ValidaFlussoResponseModello
    {
        [XmlElement(ElementName = "tipo")]
        public string Tipo { get; set; }
        [XmlElement(ElementName = "versione")]
        public string Versione { get; set; }
    }
}
