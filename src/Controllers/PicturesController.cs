/*
 * Captures an image from a scanner or a camera through a modal form. It returns the image bytes as
 * a base64 string, after checking the matching setting. Every non-success path returns no image. A
 * disabled scan returns null, while a disabled photo returns an empty string.
 */
namespace LocalServiceManager.Controllers
{
    using LocalServiceManager.Forms;
    using log4net;
    using System;
    using System.Web.Http;
    using System.Windows.Forms;

    public class PicturesController : ApiController
    {
        private static readonly ILog log = LogManager.GetLogger("PicturesController");

        [ActionName("Scan"), HttpPost]
        public string Scan()
        {
            string s = null;
            if (MainForm.SettingsManager.appSettings.IsScanEnabled)
            {
                using (ScanForm form = new ScanForm())
                {
                    form.ShowDialog();
                    // A null or zero-length image gives null, so a cancelled scan and an empty
                    // scan look the same to the caller.
                    if (form.ScannedImage != null && form.ScannedImage.Length != 0)
                    {
                        s = Convert.ToBase64String(form.ScannedImage);
                    }
                }
                return s;
            }
            MessageBox.Show("Scan is not enabled. Please, check your settings.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return s;
        }

        [HttpPost, ActionName("Take")]
        public string Take()
        {
            if (MainForm.SettingsManager.appSettings.IsPhotoEnabled)
            {
                string s = null;
                using (CameraForm form = new CameraForm())
                {
                    // The device check runs before the dialog opens. With no camera, the user sees
                    // a message and the action returns null.
                    if (form.HasDevices)
                    {
                        // Any result other than OK returns null, and CurrentPicture is not read.
                        if (form.ShowDialog() != DialogResult.OK)
                        {
                            return s;
                        }
                        s = Convert.ToBase64String(form.CurrentPicture);
                    }
                    else
                    {
                        MessageBox.Show("No camera detected", "LocalServiceManager", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                return s;
            }
            MessageBox.Show("Photo is not enabled. Please, check your settings.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            // This disabled path returns an empty string, not the null that Scan returns.
            return "";
        }
    }
}
