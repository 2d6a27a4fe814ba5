/*
 * Builds the validaFlusso request, whose payload is a dati element holding modello, with tipo and
 * versione, and the file content. There is no param level here: RequestParameters returns Dati
 * itself, which is written as <dati>…</dati> and wrapped in m:DCE.validaFlusso with dataSetVersion
 * 1.0.
 */
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISS.Request
{
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.crs.lombardia.it/schemas/DCSanita/DCE/2017-11/validaFlusso/")]
    [System.Xml.Serialization.XmlRootAttribute("DCE.validaFlusso", Namespace = "http://www.crs.lombardia.it/schemas/DCSanita/DCE/2017-11/validaFlusso/", IsNullable = false)]
    public class ValidaFlusso : SoapRequestData
    {
        /// <summary>
        /// Not created by this class; it has to be assigned before ToString, which calls GetType on
        /// it.
        /// </summary>
        [XmlElement("dati")]
        public ValidaFlussoDati Dati { get; set; }

        protected override object RequestParameters()
        {
            return Dati;
        }

        protected override string RootElementName()
        {
            return "m:DCE.validaFlusso";
        }

        protected override string RootElementAttributes()
        {
            return "xmlns:m=\"http://www.crs.lombardia.it/schemas/DCSanita/DCE/2017-11/validaFlusso/\" dataSetVersion = \"1.0\"";
        }
    }

    [XmlRoot("dati")]
    public class ValidaFlussoDati
    {
        [XmlElement(ElementName = "modello")]
        public ValidaFlussoModello Modello { get; set; }

        [XmlElement(ElementName = "file")]
        public string File { get; set; }

        /// <summary>
        /// Modello is pre-created so tipo and versione can be set without a null check; File starts
        /// null, and its element is then left out.
        /// </summary>
        public ValidaFlussoDati ()
        {
            Modello = new ValidaFlussoModello();
        }
    }

    [XmlRoot("modello")]
    public class ValidaFlussoModello
    {
        [XmlElement(ElementName = "tipo")]
        public string Tipo { get; set; }
        [XmlElement(ElementName = "versione")]
        public string Versione { get; set; }
    }
}
