/*
 * Models the ottieniDocumentoFirmato request as the chain param, dati, documento. Each constructor
 * creates its child, so a caller can set new
 * OttieniDocumentoFirmato().Param.Dati.Documento.IdentificativoDocumento at once, and ToString
 * always emits the whole nesting. Only Param is serialized, then wrapped in the
 * m:SA.ottieniDocumentoFirmato root with dataSetVersion 2.0.
 */
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISS.Request
{
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.crs.lombardia.it/schemas/CRS-SISS/SA/2009-01/ottieniDocumentoFirmato/")]
    [System.Xml.Serialization.XmlRootAttribute("SA.ottieniDocumentoFirmato", Namespace = "http://www.crs.lombardia.it/schemas/CRS-SISS/SA/2009-01/ottieniDocumentoFirmato/", IsNullable = false)]
    public class OttieniDocumentoFirmato : SoapRequestData
    {
        [XmlElement(ElementName = "param")]
        public OttieniDocumentoFirmatoParam Param { get; set; }

        public OttieniDocumentoFirmato()
        {
            Param = new OttieniDocumentoFirmatoParam();
        }

        protected override string RootElementName()
        {
            return "m:SA.ottieniDocumentoFirmato";
        }

        protected override string RootElementAttributes()
        {
            return "xmlns:m=\"http://www.crs.lombardia.it/schemas/CRS-SISS/SA/2009-01/ottieniDocumentoFirmato/\" dataSetVersion = \"2.0\"";
        }

        /// <summary>
        /// The returned object is written as &lt;param&gt;…&lt;/param&gt; because of its XmlRoot;
        /// the wrapper tags come from the two overrides above.
        /// </summary>
        protected override object RequestParameters()
        {
            return Param;
        }
    }

    [XmlRoot("param")]
    public class OttieniDocumentoFirmatoParam
    {
        [XmlElement(ElementName = "dati")]
        public OttieniDocumentoFirmatoDati Dati { get; set; }

        public OttieniDocumentoFirmatoParam()
        {
            Dati = new OttieniDocumentoFirmatoDati();
        }
    }    

    [XmlRoot("dati")]
    public class OttieniDocumentoFirmatoDati
    {
        /// <summary>
        /// InizioLotto and FineLotto are ints, so they are always written; left unset they go out
        /// as &lt;inizioLotto&gt;0&lt;/inizioLotto&gt; and &lt;fineLotto&gt;0&lt;/fineLotto&gt;.
        /// </summary>
        [XmlElement(ElementName = "inizioLotto")]
        public int InizioLotto { get; set; }

        [XmlElement(ElementName = "fineLotto")]
        public int FineLotto { get; set; }

        [XmlElement(ElementName = "documento")]
        public OttieniDocumentoFirmatoDatiDocumento Documento { get; set; }

        public OttieniDocumentoFirmatoDati()
        {
            Documento = new OttieniDocumentoFirmatoDatiDocumento();
        }
    }

    [XmlRoot("documento")]
    public class OttieniDocumentoFirmatoDatiDocumento
    {
        /// <summary>
        /// A null IdentificativoDocumento is omitted, leaving documento with no children.
        /// </summary>
        [XmlElement(ElementName = "identificativoDocumento")]
        public string IdentificativoDocumento { get; set; }
    }
}
