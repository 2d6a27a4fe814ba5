using System;

namespace LocalServiceManager.Models
{
    /// <summary>
    /// Validity, issuer and subject of the smart card's signing certificate.
    /// </summary>
    public class CertificateInfo : SignResponse
    {
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public string Issuer { get; set; }
        public string Qualifier { get; set; }
    }
}
