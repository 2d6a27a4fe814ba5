/*
 * Maps an esitoNegativo block: idTransazione, codiceErrore, descErrore and a listaEccezioni
 * wrapper whose repeated eccezione children are read into a list. The wrapper class keeps the
 * listaEccezioni element between the outcome and the single entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISS.Response
{
    [XmlRoot(ElementName = "listaEccezioni")]
    public class ListaEccezioni
    {
        /// <summary>
        /// XmlElement on the list reads each eccezione element directly, with no further wrapper
        /// element.
        /// </summary>
        [XmlElement(ElementName = "eccezione")]
        public List<Eccezione> Eccezione { get; set; }
    }

    [XmlRoot(ElementName = "esitoNegativo")]
    public class EsitoNegativo
    {
        [XmlElement(ElementName = "idTransazione")]
        public string IdTransazione { get; set; }

        [XmlElement(ElementName = "codiceErrore")]
        public string CodiceErrore { get; set; }

        [XmlElement(ElementName = "descErrore")]
        public string DescErrore { get; set; }

        [XmlElement(ElementName = "listaEccezioni")]
        public ListaEccezioni ListaEccezioni { get; set; }
    }
}
