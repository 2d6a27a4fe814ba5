/*
 * Generic SOAP envelope for reading replies: T is the body type, such as ResponseBodyValidaFlusso,
 * read from the Body element of an Envelope in the SOAP envelope namespace.
 */
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISS.Response
{
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schemas.xmlsoap.org/soap/envelope/", ElementName = "Envelope")]
    public class SoapResponse<T>
    {
        [XmlElement("Body")]
        public T Body { get; set; }
    }
}
