/*
 * Maps a SOAP fault body: faultcode, faultstring and a detail whose faultDetail gives errorCode
 * and errorStack. Each element is declared with an empty namespace, so it matches only unqualified
 * elements; a namespace-qualified faultcode would be skipped and left null.
 */
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISS.Response
{
    public class ResponseBodyFaultResponse
    {
        [XmlElement(ElementName = "faultcode", Namespace = "")]
        public string FaultCode { get; set; }
        [XmlElement(ElementName = "faultstring", Namespace = "")]
        public string FaultString { get; set; }
        [XmlElement(ElementName = "detail", Namespace = "")]
        public ResponseBodyFaultResponseDetail Detail { get; set; }
    }

    public class ResponseBodyFaultResponseDetail
    {
        [XmlElement(ElementName = "faultDetail", Namespace = "")]
        public ResponseBodyFaultResponseFaultDetail FaultDetail { get; set; }
    }

    public class ResponseBodyFaultResponseFaultDetail
    {
        [XmlElement(ElementName = "errorCode", Namespace = "")]
        public string ErrorCode { get; set; }
        [XmlElement(ElementName = "errorStack", Namespace = "")]
        public string ErrorStack { get; set; }
    }
}
