using LocalServiceManager.Models.SISS.Request;
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISSWAY.Request
{
    /// <summary>
    /// Asks SISSWay for the operator whose card is in the reader. The whole object is the SOAP
    /// body: its root carries the namespace, the children are unqualified.
    /// </summary>
    [XmlRoot("REF.operatore", Namespace = NS)]
    public class Operatore : SoapRequestData
    {
        public const string NS = "http://www.crs.lombardia.it/schemas/SISSWAY/2007-01/operatore/";

        [XmlElement(ElementName = "appl", Namespace = "")]
        public string Appl { get; set; }

        public override string Namespace()
        {
            return NS;
        }

        protected override string RootElementName()
        {
            return "m:REF.operatore";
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
}
