// Stand-in for the smart-card signing library (SignHelper.CompEd) and the card: the card is the
// PKCS#12 file named by the environment variable LSM_SMARTCARD, its password is the PIN, and the
// certificate beside it (same name, extension .cer) is readable without the PIN.
// P7M is an attached CMS of the file; PAdES is the PDF followed by a trailing PDF comment holding
// the signature appearance and a detached CMS (base64) of the PDF's bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using SignHelper.Common;
using StandIn;

namespace SignHelper.CompEd
{
    public class SignObjectCompEd : SignObject
    {
        public SignMode Mode { get; set; }
        public SignAppareance Appareance { get; set; }
    }

    public class SignCompEd
    {
        public event EventHandler ProcessCompleted;
        public event EventHandler<SignResultEventArgs> ItemSigned;
        public event EventHandler<SignResultEventArgs> ItemSignFaulted;

        /// <summary>Success when the PIN opens the card's key; throws without a card.</summary>
        public SignError CheckPin(string pin)
        {
            if (string.IsNullOrEmpty(pin))
                return SignError.NO_PIN;
            return SmartCardFile.CheckPin(pin) ? SignError.Success : SignError.PIN_ERRATO;
        }

        /// <summary>The holder read from the card's certificate, without the PIN; null without a card.</summary>
        public SmartCardData ReadData()
        {
            using (X509Certificate2 certificate = SmartCardFile.ReadCertificate())
            {
                if (certificate == null)
                    return null;
                return new SmartCardData
                {
                    UserLastName = SmartCardFile.SubjectValue(certificate, "SN"),
                    UserFirstName = SmartCardFile.SubjectValue(certificate, "G"),
                    UserFiscalCode = SmartCardFile.FiscalCode(certificate),
                };
            }
        }

        /// <summary>The signing certificate, read with the PIN; throws on a wrong PIN or without a card.</summary>
        public SignCertificate ReadCertificate(string pin)
        {
            using (X509Certificate2 certificate = SmartCardFile.Open(pin))
            {
                return new SignCertificate
                {
                    ValidFrom = certificate.NotBefore,
                    ValidTo = certificate.NotAfter,
                    IssuerCompleteName = certificate.Issuer,
                    SubjectCompleteName = certificate.Subject,
                };
            }
        }

        public void Sign(List<SignObjectCompEd> items) => Sign(items, null);

        /// <summary>
        /// Signs the items one after the other on a worker thread, raising ItemSigned or
        /// ItemSignFaulted for each, then ProcessCompleted.
        /// </summary>
        public void Sign(List<SignObjectCompEd> items, string pin)
        {
            Task.Run(() =>
            {
                SignError cardError = SignError.NO_PIN;
                string cardMessage = "No PIN";
                X509Certificate2 key = null;
                if (!string.IsNullOrEmpty(pin))
                {
                    try
                    {
                        key = SmartCardFile.Open(pin);
                    }
                    catch (CryptographicException ex)
                    {
                        cardError = SignError.PIN_ERRATO;
                        cardMessage = ex.Message;
                    }
                    catch (Exception ex)
                    {
                        cardError = SignError.GENERIC_ERROR;
                        cardMessage = ex.Message;
                    }
                }
                foreach (SignObjectCompEd item in items)
                {
                    if (key == null)
                    {
                        ItemSignFaulted?.Invoke(this, new SignResultEventArgs(item, cardError, cardMessage));
                        continue;
                    }
                    try
                    {
                        byte[] content = File.ReadAllBytes(item.FilenameInput);
                        File.WriteAllBytes(item.FilenameOutput, item.Mode == SignMode.P7M
                            ? SmartCardFile.SignCms(content, key, false)
                            : content.Concat(PadesComment(content, key, item.Appareance)).ToArray());
                    }
                    catch (Exception ex)
                    {
                        ItemSignFaulted?.Invoke(this, new SignResultEventArgs(item, SignError.SIGN_ERROR, ex.Message));
                        continue;
                    }
                    ItemSigned?.Invoke(this, new SignResultEventArgs(item));
                }
                key?.Dispose();
                ProcessCompleted?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// The trailing PDF comment lines: "%SignAppareance ..." when there is one, then "%CMS "
        /// and the detached CMS of the PDF's bytes in base64.
        /// </summary>
        static byte[] PadesComment(byte[] pdf, X509Certificate2 key, SignAppareance appareance)
        {
            var comment = new StringBuilder("\n");
            if (appareance != null)
            {
                var flags = typeof(SignAppareance).GetProperties()
                    .Where(p => p.PropertyType == typeof(bool) && (bool)p.GetValue(appareance))
                    .Select(p => p.Name.Substring("Flag".Length));
                comment.AppendFormat("%SignAppareance Page={0} Left={1} Top={2} Width={3} Height={4} Flags={5} Reason={6}\n",
                    appareance.Page, appareance.Left, appareance.Top, appareance.Width, appareance.Height,
                    string.Join(",", flags), (appareance.Reason ?? "").Replace('\r', ' ').Replace('\n', ' '));
            }
            comment.Append("%CMS ").Append(Convert.ToBase64String(SmartCardFile.SignCms(pdf, key, true))).Append("\n");
            return Encoding.UTF8.GetBytes(comment.ToString());
        }
    }
}
