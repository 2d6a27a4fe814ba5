/*
 * XML request body for consultaStorico. The class serializes itself, with a namespaced root and
 * unqualified children holding operator, patient and case fields plus a list of name and value
 * pairs. The overrides supply the namespace, the prefixed root name with its xmlns:m declaration,
 * and this same instance as the request parameters.
 */
using LocalServiceManager.Models.SISS.Request;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISSWAY.Request
{
    /// <summary>
    /// Asks SISSWay to open the patient's clinical history; the parameters choose the action.
    /// </summary>
    [XmlRoot("CON.consultaStorico", Namespace = NS)]
    public class ConsultaStorico : SoapRequestData
    {
        public const string NS = "http://www.crs.lombardia.it/schemas/SISSWAY/2010-01/consultaStorico/";

        /// <summary>
        /// Namespace = "" makes every child element unqualified, so only the root element is in the
        /// NS namespace.
        /// </summary>
        [XmlElement(ElementName = "appl", Namespace = "")]
        public string Appl { get; set; }
        [XmlElement(Namespace = "")]
        public string cfOperatore { get; set; }
        [XmlElement(Namespace = "")]
        public string codiceFiscaleAssistito { get; set; }
        [XmlElement(Namespace = "")]
        public string cognomeAssistito { get; set; }
        [XmlElement(Namespace = "")]
        public string nomeAssistito { get; set; }
        [XmlElement(Namespace = "")]
        public string dataNascitaAssistito { get; set; }
        [XmlElement(Namespace = "")]
        public string sessoAssistito { get; set; }
        [XmlElement(Namespace = "")]
        public string externalId { get; set; }
        [XmlElement(Namespace = "")]
        public string numeroNosologico { get; set; }
        [XmlElement(Namespace = "")]
        public ListaParametri parametri { get; set; }

        /// <summary>
        /// The parameter list is created here, so the caller only adds the parameters.
        /// </summary>
        public ConsultaStorico()
        {
            parametri = new ListaParametri();
        }

        public override string Namespace()
        {
            return NS;
        }

        protected override string RootElementName()
        {
            return "m:CON.consultaStorico";
        }

        /// <summary>
        /// The m prefix declared here must match the prefix used in RootElementName.
        /// </summary>
        protected override string RootElementAttributes()
        {
            return "xmlns:m=\"" + NS + "\"";
        }

        protected override object RequestParameters()
        {
            return this;
        }
    }

    public class ListaParametri
    {
        /// <summary>
        /// Each Parametro is written as a repeated parametro element directly under parametri, with
        /// no extra wrapper. An empty list writes an empty parametri element.
        /// </summary>
        [XmlElement(ElementName = "parametro", Namespace = "")]
        public List<Parametro> Parametro { get; set; }

        public ListaParametri()
        {
            Parametro = new List<Parametro>();
        }
    }

    public class Parametro
    {
        [XmlElement(ElementName = "nome", Namespace = "")]
        public string Nome { get; set; }
        [XmlElement(ElementName = "valore", Namespace = "")]
        public string Valore { get; set; }
    }
}
