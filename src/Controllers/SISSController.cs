/*
 * Handles smart card info, signing and file validation through SissHelpers. Every action is gated
 * by the SISS setting and returns null when that setting is off. A new SissHelpers is created for
 * every call. The disabled message reads "Sign function" for all three actions, including
 * Validate.
 */
namespace LocalServiceManager.Controllers
{
    using LocalServiceManager.Models;
    using log4net;
    using System.Net.Http.Headers;
    using System.Web;
    using System.Web.Http;
    using System.Windows.Forms;

    public class SISSController : ApiController
    {
        private static readonly ILog log = LogManager.GetLogger("SISSController");

        [HttpPost, ActionName("GetSmartCardInfo")]
        public SmartCardInfo GetSmartCardInfo()
        {
            SmartCardInfo info = null;
            if (MainForm.SettingsManager.appSettings.IsSISSEnabled)
            {
                return new SissHelpers().GetSmartCardInfo();
            }
            MessageBox.Show("Sign function is not enabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return info;
        }

        [ActionName("Sign"), HttpPost]
        public SignInfo Sign(SignRequestContainer requestContainer)
        {
            SignInfo info = null;
            SignRequest request = requestContainer.Request;
            // The START and END debug entries bracket the call whether or not SISS is enabled, so
            // they also appear for rejected requests.
            log.Debug("SISS_Sign.START");
            if (MainForm.SettingsManager.appSettings.IsSISSEnabled)
            {
                info = new SissHelpers().SissDigitalSignature(request);
            }
            else
            {
                MessageBox.Show("Sign function is not enabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            log.Debug("SISS_Sign.END");
            return info;
        }

        [HttpPost, ActionName("Validate")]
        public ValidateResponse Validate(ValidateRequest request)
        {
            ValidateResponse response = null;
            if (MainForm.SettingsManager.appSettings.IsSISSEnabled)
            {
                // The command sits in the lowercase request field of the wrapper.
                ValidateCommand command = request.request;
                // The command's Async flag picks between the two helper methods. Both return a
                // ValidateResponse directly, and that result is passed back as is.
                if (!command.Async)
                {
                    return new SissHelpers().ValidateFile(command);
                }
                return new SissHelpers().ValidateFileAsync(command);
            }
            MessageBox.Show("Sign function is not enabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return response;
        }
    }
}
