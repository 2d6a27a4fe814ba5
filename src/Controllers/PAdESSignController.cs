/*
 * Signs PDF files through local dialogs. First it validates the request, then it optionally shows
 * a preview of a single file, then it optionally asks for a PIN. Finally it runs SignForm and
 * returns the SignInfo that form produced. Each early exit returns a failed SignInfo with NumError
 * set to the file count and NumSuccess set to 0. When signing is disabled, a warning box is shown
 * and null is returned.
 */
using LocalServiceManager.Forms;
using LocalServiceManager.Models;
using log4net;
using System;
using System.IO;
using System.Linq;
using System.Web.Http;
using System.Windows.Forms;

namespace LocalServiceManager.Controllers
{
    public class PAdESSignController : ApiController
    {
        private static readonly ILog log = LogManager.GetLogger("PAdESSignController");
        [ActionName("Sign"), HttpPost]
        public SignInfo Sign(SignRequestContainer requestContainer)
        {
            SignInfo info = null;
            SignRequest request = requestContainer.Request;
            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled)
            {
                // The extension check ignores case, so "A.PDF" passes. For example, with files
                // a.pdf and b.docx the request fails with GENERIC_ERROR and NumError 2, and no
                // dialog opens.
                if (request.FilesToSign.Length == 0 || request.FilesToSign.Any(f => !Path.GetExtension(f.FileName).Equals(".pdf", StringComparison.InvariantCultureIgnoreCase)))
                    return new SignInfo() { NumError = request.FilesToSign.Length, NumSuccess = 0, ErrorCode = SignResponse.ErrorsCode.GENERIC_ERROR, Result = false };
                // A preview is shown only when exactly one file is submitted. With several files
                // this step is skipped without any message.
                if (request.ShowPreview && request.FilesToSign.Length == 1)
                {
                    using (PreviewForm form = new PreviewForm(request, 0))
                    {
                        form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                        Helpers.ShowSecureDialog(form);
                        form.Close();
                        // Any result other than OK, such as closing the window, counts as a
                        // refusal and returns NO_FIRMA.
                        if (form.DialogResult != DialogResult.OK)
                        {
                            return new SignInfo { NumError = request.FilesToSign.Length, NumSuccess = 0, ErrorCode = SignResponse.ErrorsCode.NO_FIRMA, Result = false };
                        }
                    }
                }

                // The PIN form is shown only when the caller sent no PIN and asked for the local
                // dialog. The length check is always true at this point because of the validation
                // above.
                if (String.IsNullOrEmpty(request.Pin) && request.UseLocalPinDialog && request.FilesToSign.Length > 0)
                {
                    using (PinForm form = new PinForm())
                    {

                        form.StartPosition = FormStartPosition.CenterScreen;
                        form.WindowState = System.Windows.Forms.FormWindowState.Normal;
                        Helpers.ShowSecureDialog(form);
                        // An empty entry counts as a cancel and returns NO_PIN.
                        if (String.IsNullOrEmpty(form.Pin))
                        {
                            return new SignInfo { NumError = request.FilesToSign.Length, NumSuccess = 0, ErrorCode = SignResponse.ErrorsCode.NO_PIN, Result = false };
                        }
                        // The entered PIN is written back into the request, so SignForm receives
                        // it with the rest of the request.
                        request.Pin = form.Pin;
                    }
                }

                // Passes true as the third argument, where SignController passes false for the
                // same form.
                using (SignForm form = new SignForm(request, "", true))
                {
                    form.ShowDialog();
                    info = form.Response;
                }
                return info;
            }
            MessageBox.Show("Sign function is not enabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return info;
        }
    }
}
