// Stand-in for the operator's smart card, shared by the signing stand-ins and StandInServer: the
// card is the PKCS#12 file named by the environment variable LSM_SMARTCARD, its password is the
// PIN, and the certificate beside it (same name, extension .cer) is readable without the PIN.
// No variable or no file means no card in the reader.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace StandIn
{
    public static class SmartCardFile
    {
        public static string CardPath => Environment.GetEnvironmentVariable("LSM_SMARTCARD");

        public static bool Present => !string.IsNullOrEmpty(CardPath) && File.Exists(CardPath);

        /// <summary>The card's public certificate, read without the PIN; null without a card.</summary>
        public static X509Certificate2 ReadCertificate()
        {
            if (!Present)
                return null;
            string cer = Path.ChangeExtension(CardPath, ".cer");
            return File.Exists(cer) ? new X509Certificate2(cer) : null;
        }

        /// <summary>The card's key and certificate; throws CryptographicException on a wrong PIN.</summary>
        public static X509Certificate2 Open(string pin)
        {
            if (!Present)
                throw new IOException("No smart card in the reader.");
            return new X509Certificate2(CardPath, pin ?? "", X509KeyStorageFlags.Exportable);
        }

        /// <summary>True when the PIN opens the card's key.</summary>
        public static bool CheckPin(string pin)
        {
            try
            {
                using (Open(pin))
                    return true;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        /// <summary>A value of the certificate's subject, e.g. SN (surname), G (name), SERIALNUMBER.</summary>
        public static string SubjectValue(X509Certificate2 certificate, string key)
        {
            string prefix = key + "=";
            return certificate.SubjectName.Decode(X500DistinguishedNameFlags.UseNewLines)
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(line => line.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                .Select(line => line.Substring(prefix.Length).Trim('"'))
                .FirstOrDefault();
        }

        /// <summary>The holder's fiscal code: the subject's serial number, without the ETSI prefix of a tax identifier.</summary>
        public static string FiscalCode(X509Certificate2 certificate)
        {
            string serialNumber = SubjectValue(certificate, "SERIALNUMBER");
            return serialNumber != null && serialNumber.StartsWith("TINIT-") ? serialNumber.Substring(6) : serialNumber;
        }

        /// <summary>A CMS signature of the content with the card's key: attached (P7M) or detached.</summary>
        public static byte[] SignCms(byte[] content, X509Certificate2 key, bool detached)
        {
            var cms = new SignedCms(new ContentInfo(content), detached);
            cms.ComputeSignature(new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, key));
            return cms.Encode();
        }
    }
}
