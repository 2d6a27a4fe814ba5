/*
 * Shared string constants: three CodFlgInvaRefSISS codes, four NaturaDocumento codes, two date
 * formats, five H codes and two pairs of start and end characters.
 */
namespace LocalServiceManager.Models.SISS
{
    public class SissConstants
    {
        /// <summary>
        /// Codes are two-digit strings, so they have to be compared as text: "01" and "1" differ.
        /// </summary>
        public const string CodFlgInvaRefSISSDaInviare    = "01";
        public const string CodFlgInvaRefSISSInviato      = "02";
        public const string CodFlgInvaRefSISSDaNonInviare = "03";

        public const string NaturaDocumentoStandard       = "01";
        public const string NaturaDocumentoIntegrativo    = "02";
        public const string NaturaDocumentoSostitutivo    = "03";
        public const string NaturaDocumentoAnnullativo    = "04";

        /// <summary>
        /// Four-digit year, then month, day, hour, minute and second with no separators, giving 14
        /// characters; BirthDateFormat keeps only the first 8, year to day.
        /// </summary>
        public const string DateTimeFormat                = "yyyyMMddHHmmss";
        public const string BirthDateFormat               = "yyyyMMdd";

        public const string H10                           = "10";
        public const string H20                           = "20";
        public const string H30                           = "30";
        public const string H40                           = "40";
        public const string H50                           = "50";

        /// <summary>
        /// Each start character pairs with an end character: { with } for the UO reference, ( with
        /// ) for the GRP reference.
        /// </summary>
        public const string CHAR_START_UO_REF             = "{";
        public const string CHAR_END_UO_REF               = "}";
        public const string CHAR_START_GRP_REF            = "(";
        public const string CHAR_END_GRP_REF              = ")";
    }

}
