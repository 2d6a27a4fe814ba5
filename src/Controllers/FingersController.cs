/*
 * Serves fingerprint identify, register and verify requests by opening a modal FingerPrintForm on
 * the local desktop. Each action first checks the fingerprint setting. If it is on, the request
 * thread blocks until the dialog closes, then returns the response object the form left behind. If
 * it is off, the action shows a warning box and returns null. Only Verify passes an owner id to
 * the form. Identify sets the identifying flag, and Register reads registerResponse instead of
 * matchResponse.
 */
namespace LocalServiceManager.Controllers
{
    using LocalServiceManager.Forms;
    using LocalServiceManager.Models;
    using log4net;
    using System.Web.Http;
    using System.Windows.Forms;

    public class FingersController : ApiController
    {
        private static readonly ILog log = LogManager.GetLogger("FingersControllers");

        [ActionName("Identify"), HttpPost]
        public FingerMatchResponse Identify()
        {
            FingerMatchResponse matchResponse = null;
            if (MainForm.SettingsManager.appSettings.IsFingerprintEnabled)
            {
                // The identifying flag is set in the object initializer, so it is already true
                // before ShowDialog runs the form.
                using (FingerPrintForm form = new FingerPrintForm(null) { identifying = true })
                {
                    form.ShowDialog();
                    // A user cancel returns null, the same value a disabled feature returns, so
                    // the caller cannot tell these two cases apart.
                    if (!form.matchResponse.CancelByUser)
                    {
                        matchResponse = form.matchResponse;
                    }
                    return matchResponse;
                }
            }
            MessageBox.Show("Fingerprint function is not enabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return matchResponse;
        }

        [HttpPost, ActionName("Register")]
        public RegisterFingersResponse Register()
        {
            RegisterFingersResponse registerResponse = null;
            if (MainForm.SettingsManager.appSettings.IsFingerprintEnabled)
            {
                using (FingerPrintForm form = new FingerPrintForm(null))
                {
                    form.ShowDialog();
                    registerResponse = form.registerResponse;
                }
                return registerResponse;
            }
            MessageBox.Show("Fingerprint function is not enabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return registerResponse;
        }

        [HttpPost, ActionName("Verify")]
        public FingerMatchResponse Verify(FingerMatchOwnerIdRequestContainer requestContainer)
        {
            FingerMatchResponse matchFingerResponse = null;
            if (MainForm.SettingsManager.appSettings.IsFingerprintEnabled)
            {
                using (FingerPrintForm form = new FingerPrintForm(requestContainer.OwnerId))
                {
                    form.ShowDialog();
                    // Unlike Identify, Verify returns the form's response as is, including one
                    // that marks a user cancel.
                    matchFingerResponse = form.matchResponse;
                }
                return matchFingerResponse;
            }
            MessageBox.Show("Fingerprint function is not enabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return matchFingerResponse;
        }
    }
}
