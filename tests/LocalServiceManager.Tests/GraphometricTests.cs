/*
 * Exercises the GraphometricSign route end to end. The constructor switches the feature on,
 * installs known box settings, draws a small PNG and names it in LSM_SIGNATURE_IMAGE. Dispose puts
 * the shared settings back and removes the variable and the file. Sign posts the items wrapped in
 * a Request array and parses the JSON array of per-item answers, while Item points each item's
 * download and upload at the local TestWebServer. The uploaded bytes are checked by matching the
 * Stamp lines the program writes into the file.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LocalServiceManager.Tests
{
    /// <summary>
    /// GraphometricSign: each file is downloaded from the caller's server, signed on the tablet
    /// (the stand-in's signature image) at the configured boxes and uploaded back.
    /// </summary>
    [Collection("Program")]
    public sealed class GraphometricTests : IDisposable
    {
        private const string Pdf = "%PDF-1.4\n1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n2 0 obj\n<< /Type /Pages /Kids [] /Count 0 >>\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n";
        /// <summary>
        /// Captures page, left, top, width, height, image and reader of each stamp line; Time is
        /// matched but not captured because it changes on every run, so the expected values can be
        /// fixed strings.
        /// </summary>
        private static readonly Regex Stamp = new Regex(@"%GraphometricSignature Page=(\S+) Left=(\S+) Top=(\S+) Width=(\S+) Height=(\S+) Time=\S+ Image=(\S+) Reader=(.*)\n");

        private readonly ProgramFixture program;
        private readonly TestWebServer server = new TestWebServer();
        /// <summary>
        /// Both values live on the shared MainForm.SettingsManager, so they are saved at
        /// construction and restored in Dispose to leave other tests in the collection unaffected.
        /// </summary>
        private readonly GraphometricSettings savedSettings = MainForm.SettingsManager.localSettings.graphometricSettings;
        private readonly bool savedEnabled = MainForm.SettingsManager.appSettings.IsGraphometricSignEnabled;
        private readonly string signature = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");

        public GraphometricTests(ProgramFixture program)
        {
            this.program = program;
            MainForm.SettingsManager.appSettings.IsGraphometricSignEnabled = true;
            // The first box is at 100,650 with size 150x50 on page 1; each further acquisition
            // moves by GapX and GapY, so the second lands at 100+200=300, 650-100=550, as the
            // first test expects.
            MainForm.SettingsManager.localSettings.graphometricSettings = new GraphometricSettings
            {
                PosX = 100, PosY = 650, Width = 150, Height = 50, Page = 1, GapX = 200, GapY = -100, Reader = "CN=Test Reader"
            };
            // The drawn line keeps the image from being blank; its base64 text is the Image value
            // every stamp must carry.
            using (var bitmap = new Bitmap(60, 20))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.DrawLine(Pens.Blue, 2, 15, 58, 4);
                bitmap.Save(signature, ImageFormat.Png);
            }
            Environment.SetEnvironmentVariable("LSM_SIGNATURE_IMAGE", signature);
        }

        public void Dispose()
        {
            MainForm.SettingsManager.localSettings.graphometricSettings = savedSettings;
            MainForm.SettingsManager.appSettings.IsGraphometricSignEnabled = savedEnabled;
            Environment.SetEnvironmentVariable("LSM_SIGNATURE_IMAGE", null);
            File.Delete(signature);
            server.Dispose();
        }

        private JArray Sign(params object[] requests) =>
            JArray.Parse(program.Post("LSM/GraphometricSign", JsonConvert.SerializeObject(new { Request = requests })).Content.ReadAsStringAsync().Result);

        private object Item(string file, int count) =>
            new { FileName = server.Url(file), UploadUri = server.Url("upload"), SignToAcquireCount = count, Headers = new[] { new { Name = "X-Case", Value = "42" } } };

        [Fact]
        public void PdfWithTwoAcquisitionsIsUploadedWithBothBoxesShiftedByTheGaps()
        {
            server.Put("report.pdf", Encoding.ASCII.GetBytes(Pdf), "application/pdf");

            JArray responses = Sign(Item("report.pdf", 2));

            Assert.True((bool)responses.Single()["Result"], (string)responses[0]["ErrorMessage"]);
            TestWebServer.Received upload = server.NextPost();
            Assert.Equal("42", upload.Headers["X-Case"]);
            Assert.StartsWith(Pdf, upload.Text);
            string image = Convert.ToBase64String(File.ReadAllBytes(signature));
            // Group 0 is the whole match and is skipped, so each stamp becomes "page left top
            // width height image reader" in the order the stamps appear in the upload.
            Assert.Equal(new[] { "1 100 650 150 50 " + image + " CN=Test Reader", "1 300 550 150 50 " + image + " CN=Test Reader" },
                Stamp.Matches(upload.Text).Cast<Match>().Select(m => string.Join(" ", m.Groups.Cast<Group>().Skip(1).Select(x => x.Value))));
        }

        [Fact]
        public void UnsupportedTypeFailsAloneAndAnRgfReportIsConvertedAndSignedOnce()
        {
            server.Put("notes.txt", "some notes", "text/plain");
            server.Put("report.rgf", "Blood count report\nHaemoglobin 14.2", "application/octet-stream");
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", "tests.log");
            // The log's length before the call marks where new entries start, so only lines
            // written during this request are searched below.
            long logStart = new FileInfo(log).Length;

            // The RGF item asks for zero acquisitions, yet the test expects exactly one stamp in
            // its upload.
            JArray responses = Sign(Item("notes.txt", 1), Item("report.rgf", 0));

            Assert.False((bool)responses[0]["Result"]);
            Assert.Equal("Not supported file", (string)responses[0]["ErrorMessage"]);
            Assert.True((bool)responses[1]["Result"], (string)responses[1]["ErrorMessage"]);
            string upload = server.NextPost().Text;
            Assert.StartsWith("%PDF", upload);
            Assert.Contains("(Haemoglobin 14.2)", upload);
            Assert.Single(Stamp.Matches(upload));
            Assert.Empty(server.Posts);
            // FileShare.ReadWrite lets the file be opened while the program's logger may still
            // hold it open for writing.
            using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(logStart, SeekOrigin.Begin);
                Assert.Contains("ERROR TraceManager - Event 0" + Environment.NewLine + "System.Exception: Not supported file", new StreamReader(stream).ReadToEnd());
            }
        }

        [Fact]
        public void NoSignatureFromTheTabletAnswersFalseAndUploadsNothing()
        {
            server.Put("report.pdf", Encoding.ASCII.GetBytes(Pdf), "application/pdf");
            Environment.SetEnvironmentVariable("LSM_SIGNATURE_IMAGE", null);

            JArray responses = Sign(Item("report.pdf", 2));

            Assert.False((bool)responses.Single()["Result"]);
            Assert.Equal("No signature tablet", (string)responses[0]["ErrorMessage"]);
            Assert.Empty(server.Posts);
        }
    }
}
