/*
 * Drives the ScanPicture and TakePicture routes while operating the dialogs they open. Each test
 * starts the POST without waiting, works the ScanForm or CameraForm through the Ui helpers, and
 * only then reads the body, which arrives after the dialog is done. The constructor writes a
 * 120x80 PNG and sets the default scanner name. Each test points LSM_SCANNER_IMAGE or
 * LSM_CAMERA_IMAGE at that picture, and Dispose clears both variables, restores the setting and
 * deletes the file. Results come back as the base64 text of an image, or as the JSON text null.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace LocalServiceManager.Tests
{
    /// <summary>
    /// ScanPicture and TakePicture as the web application calls them: the scanner page and the
    /// camera picture are a picture this test makes, named by the stand-ins' variables.
    /// </summary>
    [Collection("Program")]
    public class PictureTests : IDisposable
    {
        private readonly ProgramFixture program;
        /// <summary>
        /// A GUID in the name keeps each test instance's picture file apart.
        /// </summary>
        private readonly string picture = Path.Combine(Path.GetTempPath(), "lsm-picture-" + Guid.NewGuid() + ".png");
        private readonly string savedScanner;

        public PictureTests(ProgramFixture program)
        {
            this.program = program;
            using (var bitmap = new Bitmap(120, 80))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(Color.SteelBlue);
                bitmap.Save(picture, ImageFormat.Png);
            }
            savedScanner = MainForm.SettingsManager.localSettings.scannerSettings.DefaultScanner;
            // The source must carry exactly this name; the theory below shows that a difference in
            // case is enough to miss it.
            MainForm.SettingsManager.localSettings.scannerSettings.DefaultScanner = "Stand-in scanner";
        }

        public void Dispose()
        {
            MainForm.SettingsManager.localSettings.scannerSettings.DefaultScanner = savedScanner;
            Environment.SetEnvironmentVariable("LSM_SCANNER_IMAGE", null);
            Environment.SetEnvironmentVariable("LSM_CAMERA_IMAGE", null);
            File.Delete(picture);
        }

        /// <summary>
        /// Returns the pending task so the test can answer the dialog before the response exists.
        /// </summary>
        private Task<HttpResponseMessage> Post(string route) => program.Client.PostAsync(route, new StringContent(""));

        private static string Body(Task<HttpResponseMessage> response) => response.Result.Content.ReadAsStringAsync().Result;

        /// <summary>The image whose base64 text the action returned.</summary>
        private static Image Returned(Task<HttpResponseMessage> response) =>
            Image.FromStream(new MemoryStream(Convert.FromBase64String(Body(response).Trim('"'))));

        private static ScanForm ScanFormWithPage()
        {
            var form = Ui.WaitForForm<ScanForm>();
            var page = (PictureBox)Ui.Find(form, "pctBox");
            // Polls the picture box on the UI thread up to 100 times at 100 ms, about 10 s, and
            // returns the form even if the page never appeared.
            for (int i = 0; i < 100 && Ui.On(form, () => page.Image == null); i++)
                Thread.Sleep(100);
            return form;
        }

        [Fact]
        public void ScanPictureReturnsThePageAsGifAfterTheCheckButton()
        {
            Environment.SetEnvironmentVariable("LSM_SCANNER_IMAGE", picture);
            var response = Post("ScanPicture");
            Ui.Click(ScanFormWithPage(), "checkPictBox");
            using (var image = Returned(response))
            {
                // A scan is answered as GIF, keeping the 120x80 size of the source page.
                Assert.Equal(ImageFormat.Gif.Guid, image.RawFormat.Guid);
                Assert.Equal(new Size(120, 80), image.Size);
            }
        }

        [Fact]
        public void ScanPictureReturnsNullWhenTheUserReturnsWithoutThePage()
        {
            Environment.SetEnvironmentVariable("LSM_SCANNER_IMAGE", picture);
            // Pictures/Scan reaches the same action as ScanPicture.
            var response = Post("Pictures/Scan");
            Ui.Click(ScanFormWithPage(), "returnPictBox");
            Assert.Equal("null", Body(response));
        }

        /// <summary>No source at all, or a source whose name differs from the setting (case counts).</summary>
        [Theory]
        [InlineData(false, "Stand-in scanner")]
        [InlineData(true, "stand-in scanner")]
        public void ScanPictureReportsNotFoundWithoutTheSourceOfTheSettings(bool scannerPresent, string defaultScanner)
        {
            // Case false removes the source; case true keeps it but lowercases the setting, so the
            // name no longer matches.
            Environment.SetEnvironmentVariable("LSM_SCANNER_IMAGE", scannerPresent ? picture : null);
            MainForm.SettingsManager.localSettings.scannerSettings.DefaultScanner = defaultScanner;
            var response = Post("LSM/ScanPicture");
            // The expected text is read from ScanForm's resources, so the check follows whatever
            // the form shows.
            string notFound = new ResourceManager("LocalServiceManager.ScanForm", typeof(ScanForm).Assembly).GetString("NotFound");
            Assert.Equal(notFound, Ui.AnswerMessageBox());
            // The form still opens after the message; its check button closes it with no page,
            // which gives null.
            Ui.Click(Ui.WaitForForm<ScanForm>(), "checkPictBox");
            Assert.Equal("null", Body(response));
        }

        [Fact]
        public void TakePictureReturnsTheSnapshotAsJpegAfterOk()
        {
            Environment.SetEnvironmentVariable("LSM_CAMERA_IMAGE", picture);
            var response = Post("TakePicture");
            var form = Ui.WaitForForm<CameraForm>();
            Ui.Click(form, "buttonSnapshotNextSourceFrame");
            Ui.Click(form, "btnOK");
            using (var image = Returned(response))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                Assert.Equal(new Size(120, 80), image.Size);
            }
        }

        [Fact]
        public void TakePictureKeepsTheDialogOpenAfterCancelAndReturnsNullWhenClosed()
        {
            Environment.SetEnvironmentVariable("LSM_CAMERA_IMAGE", picture);
            var response = Post("Pictures/Take");
            var form = Ui.WaitForForm<CameraForm>();
            Ui.Click(form, "buttonSnapshotNextSourceFrame");
            Ui.Click(form, "btnCancel");
            // After Cancel the dialog stays open and goes back to the snapshot step: OK is hidden
            // and the snapshot button is shown again.
            Assert.True(Ui.On(form, () => form.Visible && !Ui.Find(form, "btnOK").Visible && Ui.Find(form, "buttonSnapshotNextSourceFrame").Visible));
            Ui.On(form, () => form.Close());
            Assert.Equal("null", Body(response));
        }

        [Fact]
        public void TakePictureWithoutCameraSaysNoCameraDetected()
        {
            // No LSM_CAMERA_IMAGE is set here, since Dispose clears it after each test.
            var response = Post("LSM/TakePicture");
            Assert.Equal("No camera detected", Ui.AnswerMessageBox());
            Assert.Equal("null", Body(response));
        }
    }
}
