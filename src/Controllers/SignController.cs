/*
 * Handles PIN checks, certificate and card queries, and signing of any file type, when digital
 * signing is enabled in settings. CheckPin, GetCertificateInfo and GetSmartCardInfo call static
 * SignForm methods without opening a form. Sign works in steps: an optional preview of a single
 * PDF, then an optional local PIN prompt, then a modal SignForm whose Response is returned. Every
 * disabled path shows a warning box and returns null.
 */
namespace LocalServiceManager.Controllers
{
    using LocalServiceManager;
    using LocalServiceManager.Forms;
    using LocalServiceManager.Models;
    using log4net;
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Http;
    using System.Windows.Forms;

    public class SignController : ApiController
    {
        private static readonly ILog log = LogManager.GetLogger("SignController");

        [HttpPost, ActionName("CheckPin")]
        public SignResponse CheckPin(PinRequestContainer requestContainer)
        {
            SignResponse response = null;
            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled)
            {
                // This is a static call, so no dialog instance is created to check the PIN.
                return SignForm.CheckPin(requestContainer.Pin);
            }
            MessageBox.Show("Sign function is not enabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return response;
        }

        [HttpPost, ActionName("GetCertificateInfo")]
        public CertificateInfo GetCertificateInfo(PinRequestContainer requestContainer)
        {
            CertificateInfo certificateInfo = null;
            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled)
            {
                return SignForm.GetCertificateInfo(requestContainer.Pin);
            }
            MessageBox.Show("Sign function is not enabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return certificateInfo;
        }

        [HttpPost, ActionName("GetSmartCardInfo")]
        public SmartCardInfo GetSmartCardInfo()
        {
            SmartCardInfo info = null;
            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled)
            {
                return SignForm.GetSmartCardInfo();
            }
            MessageBox.Show("Sign function is not enabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return info;
        }

        [ActionName("Sign"), HttpPost]
        public SignInfo Sign(SignRequestContainer requestContainer)
        {
            SignInfo info = null;
            SignRequest request = requestContainer.Request;
            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled)
            {
                // A preview needs ShowPreview, exactly one file and a .pdf extension in any case.
                // For example, a single "doc.PDF" is previewed, while a single "doc.docx" skips
                // the preview and goes straight to signing.
                if (request.ShowPreview && request.FilesToSign.Length == 1 && Path.GetExtension(request.FilesToSign[0].FileName).Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
                {
                    using (PreviewForm form = new PreviewForm(request, 0))
                    {
                        form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                        Helpers.ShowSecureDialog(form);

                        // Any result other than OK returns NO_FIRMA with NumError set to the file
                        // count.
                        if (form.DialogResult != DialogResult.OK)
                        {
                            return new SignInfo { NumError = request.FilesToSign.Length, NumSuccess = 0, ErrorCode = SignResponse.ErrorsCode.NO_FIRMA, Result = false };
                        }
                    }
                }

                // The PIN prompt appears only when no PIN was sent, the local dialog was requested
                // and there is at least one file.
                if (String.IsNullOrEmpty(request.Pin) && request.UseLocalPinDialog && request.FilesToSign.Length > 0)
                {
                    using (PinForm form = new PinForm())
                    {

                        form.StartPosition = FormStartPosition.CenterScreen;
                        form.WindowState = System.Windows.Forms.FormWindowState.Minimized;
                        // Show, restore, BringToFront and Hide create the window and bring it
                        // forward once. The form is then hidden, because a modal display of a form
                        // that is already visible throws.
                        form.Show();
                        form.WindowState = System.Windows.Forms.FormWindowState.Normal;
                        form.BringToFront();
                        form.Hide();

                        Helpers.ShowSecureDialog(form);
                        // An empty PIN counts as a cancel and returns NO_PIN, so SignForm never
                        // opens.
                        if (String.IsNullOrEmpty(form.Pin))
                        {
                            return new SignInfo { NumError = request.FilesToSign.Length, NumSuccess = 0, ErrorCode = SignResponse.ErrorsCode.NO_PIN, Result = false };
                        }
                        // The entered PIN replaces the empty one in the request before the request
                        // is passed to SignForm.
                        request.Pin = form.Pin;
                    }
                }

                // Passes false as the third argument, where the PAdES controller passes true.
                using (SignForm form = new SignForm(request, "", false))
                {
                    form.ShowDialog();
                    // Returns whatever Response the form holds after it closes, or null if the
                    // form never set it.
                    info = form.Response;
                }
                return info;
            }
            MessageBox.Show("Sign function is not enabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return info;
        }
    }
}
