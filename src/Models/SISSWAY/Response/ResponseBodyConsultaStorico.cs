/*
 * Reads the body returned for consultaStorico: the CON.consultaStoricoResponse element in its
 * schema namespace, or a SOAP Fault that reuses the SISS fault model. The reply carries one
 * unqualified esito string; a body without the response element leaves ConsultaStoricoResponse
 * null.
 */
using LocalServiceManager.Models.SISS;
using LocalServiceManager.Models.SISS.Response;
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISSWAY.Response
{
    public class ResponseBodyConsultaStorico
    {
        [XmlElement(ElementName = "CON.consultaStoricoResponse", Namespace = "http://www.crs.lombardia.it/schemas/SISSWAY/2010-01/consultaStorico/", IsNullable = true)]
        public ConsultaStoricoResponse ConsultaStoricoResponse { get; set; }

        [XmlElement(ElementName = "Fault", IsNullable = true)]
        public ResponseBodyFaultResponse Fault { get; set; }
    }

    public class ConsultaStoricoResponse
    {
        [XmlElement(ElementName = "esito", Namespace = "")]
        public string Esito { get; set; }
    }
}
