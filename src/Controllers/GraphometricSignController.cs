/*
 * Handles graphometric signing. When the setting is enabled, the request list goes straight to a
 * new GraphometricSignatureHelper and its responses are returned. When it is disabled, a warning
 * box is shown and null is returned.
 */
namespace LocalServiceManager.Controllers
{
    using LocalServiceManager;
    using LocalServiceManager.Models;
    using log4net;
    using System.Collections.Generic;
    using System.Web.Http;
    using System.Windows.Forms;

    public class GraphometricSignController : ApiController
    {
        private static readonly ILog log = LogManager.GetLogger("GraphometricSignController");

        [HttpPost, ActionName("Sign")]
        public List<GraphometricSignResponse> Sign(GraphometricSignRequestContainer requestContainer)
        {
            List<GraphometricSignResponse> responses = null;
            if (MainForm.SettingsManager.appSettings.IsGraphometricSignEnabled)
            {
                // A new helper is created for each call, so this controller keeps nothing between
                // requests.
                GraphometricSignatureHelper helper = new GraphometricSignatureHelper();
                responses = helper.Sign(requestContainer.Request);
                return responses;
            }
            MessageBox.Show("Sign function is not enabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return responses;
        }
    }
}
