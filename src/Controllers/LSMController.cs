/*
 * Acts as a single entry point that forwards each action to the matching feature controller. Every
 * call creates that controller and disposes it through using. Settings checks, dialogs and null
 * results all come from the target controllers, so this class adds no gating of its own. Only
 * GetWorkStationId and Ping answer directly without a feature check.
 */
namespace LocalServiceManager.Controllers
{
    using LocalServiceManager;
    using LocalServiceManager.Models;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Web.Http;
    using System.Windows.Forms;

    public class LSMController : ApiController
    {
        private static readonly ILog log = LogManager.GetLogger("LSMController");

        [HttpPost, ActionName("CheckPin")]
        public SignResponse CheckPin(PinRequestContainer requestContainer)
        {
            // The target controller is created with new rather than through the Web API pipeline,
            // so it has no request context. The methods called here read only settings and forms.
            using (SignController controller = new SignController())
            {
                return controller.CheckPin(requestContainer);
            }
        }

        [HttpPost, ActionName("GetCertificateInfo")]
        public CertificateInfo GetCertificateInfo(PinRequestContainer requestContainer)
        {
            using (SignController controller = new SignController())
            {
                return controller.GetCertificateInfo(requestContainer);
            }
        }

        [ActionName("GetSmartCardInfo"), HttpPost]
        public SmartCardInfo GetSmartCardInfo()
        {
            using (SignController controller = new SignController())
            {
                return controller.GetSmartCardInfo();
            }
        }

        [ActionName("GetWorkStationId"), HttpPost]
        public string GetWorkStationId()
        {
            // Returns the name of the machine the service runs on, not the name of the calling
            // client.
            return Environment.MachineName;
        }

        [ActionName("GetWorkStationPrinters"), HttpPost]
        public IEnumerable<Printer> GetWorkStationPrinters()
        {
            using (PrintersController controller = new PrintersController())
            {
                return controller.GetWorkStationPrinters();
            }
        }

        [HttpPost, ActionName("IdentifyFinger")]
        public FingerMatchResponse IdentifyFinger()
        {
            using (FingersController controller = new FingersController())
            {
                return controller.Identify();
            }
        }

        /// <summary>
        /// Unlike Sign, this route rejects an empty file list or any non-PDF file before showing
        /// any dialog.
        /// </summary>
        [ActionName("PAdESSign"), HttpPost]
        public SignInfo PAdESSign(SignRequestContainer requestContainer)
        {
            using (PAdESSignController controller = new PAdESSignController())
            {
                return controller.Sign(requestContainer);
            }
        }

        [HttpPost, ActionName("Ping")]
        public bool Ping()
        {
            // Ping has no settings check and always returns true, so a caller can use it to test
            // whether the local service is reachable.
            return true;
        }

        [ActionName("Print"), HttpPost]
        public void Print(PrintRequestContainer requestContainer)
        {
            using (PrintersController controller = new PrintersController())
            {
                controller.Print(requestContainer);
            }
        }

        [HttpPost, ActionName("RegisterFinger")]
        public RegisterFingersResponse RegisterFinger()
        {
            using (FingersController controller = new FingersController())
            {
                return controller.Register();
            }
        }

        [HttpPost, ActionName("ScanPicture")]
        public string ScanPicture()
        {
            // Returns base64 image text, or null if the scan is cancelled, empty or disabled.
            using (PicturesController controller = new PicturesController())
            {
                return controller.Scan();
            }
        }

        [HttpPost, ActionName("Sign")]
        public SignInfo Sign(SignRequestContainer requestContainer)
        {
            // Goes to the generic SignController, which accepts any file type and only shows a
            // preview for a single PDF.
            using (SignController controller = new SignController())
            {
                return controller.Sign(requestContainer);
            }
        }

        [HttpPost, ActionName("GraphometricSign")]
        public List<GraphometricSignResponse> GraphometricSign(GraphometricSignRequestContainer requestContainer)
        {
            using (GraphometricSignController controller = new GraphometricSignController())
            {
                return controller.Sign(requestContainer);
            }
        }

        [ActionName("TakePicture"), HttpPost]
        public string TakePicture()
        {
            // When photo is disabled this returns an empty string, not null.
            using (PicturesController controller = new PicturesController())
            {
                return controller.Take();
            }
        }

        [ActionName("VerifyFinger"), HttpPost]
        public FingerMatchResponse VerifyFinger(FingerMatchOwnerIdRequestContainer requestContainer)
        {
            using (FingersController controller = new FingersController())
            {
                return controller.Verify(requestContainer);
            }
        }
    }
}
