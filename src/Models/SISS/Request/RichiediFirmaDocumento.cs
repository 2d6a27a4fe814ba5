/*
 * Builds the richiediFirmaDocumento request as param, dati, documento, where documento carries
 * identificativoDocumento, tipoDocumento, tipoFirma and contenuto. Dati and Documento are created
 * by their parents' constructors, but this class has no constructor, so Param starts null. It has
 * to be assigned before ToString, which calls GetType on it. The serialized param is wrapped in
 * m:SA.richiediFirmaDocumento with dataSetVersion 2.0.
 */
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISS.Request
{
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.crs.lombardia.it/schemas/CRS-SISS/SA/2009-01/richiediFirmaDocumento/")]
    [System.Xml.Serialization.XmlRootAttribute("SA.richiediFirmaDocumento", Namespace = "http://www.crs.lombardia.it/schemas/CRS-SISS/SA/2009-01/richiediFirmaDocumento/", IsNullable = false)]
    public class RichiediFirmaDocumento : SoapRequestData
    {
        [XmlElement("param")]
        public RichiediFirmaDocumentoParam Param { get; set; }

        protected override object RequestParameters()
        {
            return Param;
        }

        protected override string RootElementName()
        {
            return "m:SA.richiediFirmaDocumento";
        }

        protected override string RootElementAttributes()
        {
            return "xmlns:m=\"http://www.crs.lombardia.it/schemas/CRS-SISS/SA/2009-01/richiediFirmaDocumento/\" dataSetVersion = \"2.0\"";
        }
    }

    [XmlRoot("param")]
    public class RichiediFirmaDocumentoParam
    {
        [XmlElement(ElementName = "dati")]
        public RichiediFirmaDocumentoDati Dati { get; set; }

        public RichiediFirmaDocumentoParam()
        {
            Dati = new RichiediFirmaDocumentoDati();
        }
    }

    [XmlRoot("dati")]
    public class RichiediFirmaDocumentoDati
    {
        /// <summary>
        /// Value types, so both are always written, as 0 when unset.
        /// </summary>
        [XmlElement(ElementName = "inizioLotto")]
        public int InizioLotto { get; set; }

        [XmlElement(ElementName = "fineLotto")]
        public int FineLotto { get; set; }

        [XmlElement(ElementName = "documento")]
        public RichiediFirmaDocumentoDocumento Documento { get; set; }

        public RichiediFirmaDocumentoDati()
        {
            Documento = new RichiediFirmaDocumentoDocumento();
        }
    }

    [XmlRoot("documento")]
    public class RichiediFirmaDocumentoDocumento
    {
        [XmlElement(ElementName = "identificativoDocumento")]
        public string IdentificativoDocumento { get; set; }

        [XmlElement(ElementName = "tipoDocumento")]
        public FormatoIT TipoDocumento { get; set; }

        [XmlElement(ElementName = "tipoFirma")]
        public TipoFirma TipoFirma { get; set; }

        /// <summary>
        /// Written as element text; the serializer escapes characters such as &lt; and &amp;, so
        /// any binary content has to be turned into a string first.
        /// </summary>
        [XmlElement(ElementName = "contenuto")]
        public string Contenuto { get; set; }
    }
}
