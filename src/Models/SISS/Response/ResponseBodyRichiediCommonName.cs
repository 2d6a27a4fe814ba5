/*
 * Reads the body returned for richiediCommonName: the schema-qualified response element or a SOAP
 * Fault. On success the path is param, datiRisposta, then commonName and dettagliCommonName with
 * cognome, nome, codiceFiscale and idUnivoco. No constructor pre-creates anything, so each level
 * is null when its element is absent and readers have to check every step.
 */
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISS.Response
{
    public class ResponseBodyRichiediCommonName
    {
        /// <summary>
        /// Null when the body carries a Fault instead, which lets callers branch on whichever
        /// property is set.
        /// </summary>
        [XmlElement(ElementName = "SA.richiediCommonNameResponse", Namespace = "http://www.crs.lombardia.it/schemas/CRS-SISS/SA/2005-01/richiediCommonName/", IsNullable = true)]
        public RichiediCommonNameResponse RichiediCommonName { get; set; }

        [XmlElement(ElementName = "Fault", IsNullable = true)]
        public ResponseBodyFaultResponse Fault { get; set; }
    }

    public class RichiediCommonNameResponse
    {
        [XmlElement(ElementName = "param", Namespace = "")]
        public RichiediCommonNameResponseParam Param { get; set; }
    }

    public class RichiediCommonNameResponseParam
    {
        [XmlElement("datiRisposta")]
        public DatiCommonName DatiRisposta { get; set; }
    }

    public class DatiCommonName
    {
        [XmlElement(ElementName = "commonName", Namespace = "")]
        public string CommonName { get; set; }

        [XmlElement(ElementName = "dettagliCommonName", Namespace ="")]
        public DettagliCommonName DettagliCommonName { get; set; }
    }

    /// <summary>
    /// Also used by the operatore reply, so a change here affects both.
    /// </summary>
    public class DettagliCommonName
    {
        [XmlElement(ElementName = "cognome", Namespace = "")]
        public string Cognome { get; set; }

        [XmlElement(ElementName = "nome", Namespace = "")]
        public string Nome { get; set; }
        
        [XmlElement(ElementName = "codiceFiscale", Namespace = "")]
        public string CodiceFiscale { get; set; }

        [XmlElement(ElementName = "idUnivoco", Namespace = "")]
        public string IdUnivoco { get; set; }
    }
}
