/*
 * Reads the body returned for operatore: the REF.operatoreResponse element or a SOAP Fault, with
 * the Fault and the name details taken from the SISS response models. The reply gives commonName,
 * the same dettagliCommonName block read for richiediCommonName, and statoPDL mapped to the SISS
 * PDLState type. Nothing is pre-created, so absent elements stay null.
 */
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISSWAY.Response
{
    public class ResponseBodyOperatore
    {
        [XmlElement(ElementName = "REF.operatoreResponse", Namespace = "http://www.crs.lombardia.it/schemas/SISSWAY/2007-01/operatore/", IsNullable = true)]
        public OperatoreResponse OperatoreResponse { get; set; }

        [XmlElement(ElementName = "Fault", IsNullable = true)]
        public LocalServiceManager.Models.SISS.Response.ResponseBodyFaultResponse Fault { get; set; }
    }

    public class OperatoreResponse
    {
        [XmlElement(ElementName = "commonName", Namespace = "")]
        public string CommonName { get; set; }

        [XmlElement(ElementName = "dettagliCommonName", Namespace = "")]
        public LocalServiceManager.Models.SISS.Response.DettagliCommonName DettagliCommonName { get; set; }

        [XmlElement(ElementName = "statoPDL", Namespace = "")]
        public LocalServiceManager.Models.SISS.PDLState StatoPDL { get; set; }
    }
}
