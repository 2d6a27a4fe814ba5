/*
 * Builds the richiediCommonName request, which carries no data: its payload is an empty param
 * element, wrapped in the m:SA.richiediCommonName root with dataSetVersion 1.0.
 */
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISS.Request
{
    public class GetCommonName : SoapRequestData
    {
        /// <summary>
        /// Not created by default; SoapRequestData.ToString calls GetType on it, so it has to be
        /// assigned before the request is rendered.
        /// </summary>
        public EmptyParam param { get; set; }

        protected override object RequestParameters()
        {
            return param;
        }

        protected override string RootElementAttributes()
        {
            return "xmlns:m=\"http://www.crs.lombardia.it/schemas/CRS-SISS/SA/2005-01/richiediCommonName/\" dataSetVersion = \"1.0\"";
        }

        protected override string RootElementName()
        {
            return "m:SA.richiediCommonName";
        }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "param")]
    public class EmptyParam
    {
    }
}
