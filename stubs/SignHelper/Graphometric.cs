// Stand-in for the graphometric signing library (SignHelper.Graphometric) and the signature tablet:
// the signature drawn on the tablet is the image file named by the environment variable
// LSM_SIGNATURE_IMAGE; no variable or file means no tablet. Sign writes a copy of the PDF with the
// signature box (page, rectangle, time, reader) and the signature image as a trailing PDF comment.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using SignHelper.Common;

namespace SignHelper.Graphometric
{
    public class SignObjectGraphometric : SignObject { }

    public class SignLayoutInfo
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int Page { get; set; }
    }

    public class SignGraphometric
    {
        /// <summary>The device type and model do not change what the stand-in tablet does.</summary>
        public SignGraphometric(bool isTabletPC, int model) { }

        public SignLayoutInfo SignLayout { get; } = new SignLayoutInfo();
        /// <summary>The certificate subject for which the signature data is kept.</summary>
        public string SelectedReader { get; set; }

        public event EventHandler ProcessCompleted;
        public event EventHandler<SignResultEventArgs> ItemSigned;
        public event EventHandler<SignResultEventArgs> ItemSignFaulted;

        /// <summary>The subjects of the certificates in the current user's personal store.</summary>
        public List<string> GetManagedCertificates()
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                return store.Certificates.Cast<X509Certificate2>().Select(c => c.Subject).ToList();
            }
            finally
            {
                store.Close();
            }
        }

        public void Sign(SignObjectGraphometric signObject)
        {
            try
            {
                string image = Environment.GetEnvironmentVariable("LSM_SIGNATURE_IMAGE");
                if (string.IsNullOrEmpty(image) || !File.Exists(image))
                    throw new InvalidOperationException("No signature tablet");
                byte[] pdf = File.ReadAllBytes(signObject.FilenameInput);
                string stamp = string.Format(CultureInfo.InvariantCulture,
                    "{0}%GraphometricSignature Page={1} Left={2} Top={3} Width={4} Height={5} Time={6:o} Image={7} Reader={8}\n",
                    pdf.Length > 0 && pdf[pdf.Length - 1] != '\n' ? "\n" : "", SignLayout.Page, SignLayout.Left, SignLayout.Top,
                    SignLayout.Width, SignLayout.Height, DateTime.Now, Convert.ToBase64String(File.ReadAllBytes(image)), SelectedReader);
                File.WriteAllBytes(signObject.FilenameOutput, pdf.Concat(Encoding.UTF8.GetBytes(stamp)).ToArray());
                ItemSigned?.Invoke(this, new SignResultEventArgs(signObject));
            }
            catch (Exception ex)
            {
                ItemSignFaulted?.Invoke(this, new SignResultEventArgs(signObject, SignError.SIGN_ERROR, ex.Message));
            }
            ProcessCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
