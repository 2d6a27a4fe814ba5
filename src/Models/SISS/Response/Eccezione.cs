/*
 * Holds one eccezione entry: codiceEccezione and descEccezione, and, when a field is involved,
 * nomeCampo, valoreCampo and that field's own description and code, plus ROI. Each value is kept
 * as raw text, so a code such as "01" keeps its leading zero.
 */
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISS.Response
{
    [XmlRoot(ElementName = "eccezione")]
    public class Eccezione
    {
        [XmlElement(ElementName = "codiceEccezione")]
        public string CodiceEccezione { get; set; }

        [XmlElement(ElementName = "descEccezione")]
        public string DescEccezione { get; set; }

        [XmlElement(ElementName = "nomeCampo")]
        public string NomeCampo { get; set; }

        [XmlElement(ElementName = "valoreCampo")]
        public string ValoreCampo { get; set; }

        [XmlElement("descEccezioneCampo")]
        public string DescEccezioneCampo { get; set; }

        [XmlElement("codiceEccezioneCampo")]
        public string CodiceEccezioneCampo { get; set; }

        [XmlElement("ROI")]
        public string ROI { get; set; }
    }
}
