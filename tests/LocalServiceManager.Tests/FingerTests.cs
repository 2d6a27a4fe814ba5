using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ArkoBiometric;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LocalServiceManager.Tests
{
    /// <summary>
    /// The fingerprint jobs through FingerPrintForm, against the stand-in matcher server on a free
    /// port. The reader's scans are grey gradients drawn at a given angle: one angle is one finger.
    /// </summary>
    [Collection("Program")]
    public class FingerTests : IDisposable
    {
        private readonly ProgramFixture program;
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own empty folder;
        /// Dispose deletes it with all reader and owner files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lsm-finger-" + Guid.NewGuid().ToString("N"));
        private readonly string owners;
        private readonly StandInServer.Server server;
        private readonly FingerprintSettings settings;
        /// <summary>
        /// Saved so that Dispose can restore the program's settings, which every other test in the
        /// collection also uses.
        /// </summary>
        private readonly string savedUrl;
        private readonly List<Fingers> savedFingers;

        public FingerTests(ProgramFixture program)
        {
            this.program = program;
            owners = Path.Combine(folder, "owners");
            Directory.CreateDirectory(owners);
            int port = TestWebServer.FreePort();
            // The server is given the owners folder, so a file written there by Enrol is an
            // enrolled owner from then on, and deleting it removes the owner.
            server = StandInServer.Server.Start(new[] { "--fingerprint", port.ToString(), owners });
            settings = MainForm.SettingsManager.localSettings.fingerprintSettings;
            savedUrl = settings.serviceUrl;
            savedFingers = settings.fingers;
            settings.serviceUrl = "http://localhost:" + port + "/BiometricService/FingerMatcher.asmx";
            // Two fingers are asked for, so a registration reads scans for each in turn. Reader(0,
            // 0, 0, 90, 90, 90) gives three identical scans per finger, and the expected merged
            // templates are Template(0) and Template(90).
            settings.fingers = new List<Fingers> { new Fingers(FingersEnum.index, HandsEnum.right), new Fingers(FingersEnum.middle, HandsEnum.right) };
        }

        public void Dispose()
        {
            settings.serviceUrl = savedUrl;
            settings.fingers = savedFingers;
            server.Dispose();
            Environment.SetEnvironmentVariable("LSM_FINGERPRINT_DIR", null);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The same angle always yields the same bitmap, so two scans at one angle give the same
        /// template. Different angles stand for different fingers.
        /// </summary>
        private static byte[] Scan(int angle)
        {
            using (var bitmap = new Bitmap(64, 64))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var brush = new LinearGradientBrush(new Rectangle(0, 0, 64, 64), Color.Black, Color.White, angle))
            using (var png = new MemoryStream())
            {
                graphics.FillRectangle(brush, 0, 0, 64, 64);
                bitmap.Save(png, ImageFormat.Png);
                return png.ToArray();
            }
        }

        /// <summary>
        /// Base64 is the form in which templates sit in the owner files and come back in the JSON
        /// Templates list, so results compare directly with this.
        /// </summary>
        private static string Template(int angle) => Convert.ToBase64String(BiometricClient.ComputeTemplate(Scan(angle)));

        /// <summary>Puts the scans, in this order, on the reader (a new folder, so it starts at the first).</summary>
        private void Reader(params int[] angles)
        {
            string dir = Path.Combine(folder, "reader" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            for (int i = 0; i < angles.Length; i++)
                File.WriteAllBytes(Path.Combine(dir, i.ToString("D2") + ".png"), Scan(angles[i]));
            // The variable is process-wide and is read by the running program, so the latest call
            // to Reader decides what every later flow scans.
            Environment.SetEnvironmentVariable("LSM_FINGERPRINT_DIR", dir);
        }

        private void Enrol(string id, string name, params int[] angles) =>
            File.WriteAllLines(Path.Combine(owners, id), new[] { name }.Concat(angles.Select(Template)));

        private Task<HttpResponseMessage> PostAsync(string route, string json = "") =>
            program.Client.PostAsync(route, new StringContent(json, Encoding.UTF8, "application/json"));

        /// <summary>The fingerprint screen once its flow has enabled the check button.</summary>
        private static FingerPrintForm Finished()
        {
            var form = Ui.WaitForForm<FingerPrintForm>();
            // Enabled is read on the form's own thread through Ui.On, polling every 100 ms until
            // the flow has finished its scans.
            while (!Ui.On(form, () => Ui.Find(form, "checkPictBox").Enabled))
                Thread.Sleep(100);
            return form;
        }

        /// <summary>Clicks the check button once the flow has enabled it, and reads the answer.</summary>
        private static JObject Confirm(Task<HttpResponseMessage> post)
        {
            Ui.Click(Finished(), "checkPictBox");
            // Result blocks until the program sends the reply that the check button released.
            return JObject.Parse(post.Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>Closes the window (not the check button), answers the prompt and reads the answer.</summary>
        private static string Close(Task<HttpResponseMessage> post, DialogResult answer = DialogResult.OK)
        {
            var form = Ui.WaitForForm<FingerPrintForm>();
            // BeginInvoke runs Close on the form's thread without blocking this one, because Close
            // raises a modal prompt that the next line must answer.
            form.BeginInvoke(new Action(form.Close));
            Assert.Equal("Close without a result?", Ui.AnswerMessageBox(answer));
            // Cancel keeps the window open and the request pending, so there is no reply to read
            // yet and null is returned.
            return answer == DialogResult.OK ? post.Result.Content.ReadAsStringAsync().Result : null;
        }

        [Fact]
        public void ClosingWithoutTheCheckButtonAsksAndAnswersCancelByUser()
        {
            Enrol("42", "Mario Rossi", 0);
            Reader(0);
            Task<HttpResponseMessage> post = PostAsync("VerifyFinger", "{\"OwnerId\":\"42\"}");
            var form = Finished();
            Close(post, DialogResult.Cancel);
            // The pause gives a wrongly closing form time to disappear before its visibility is
            // checked. A second close answered OK then ends the request.
            Thread.Sleep(500);
            Assert.True(Ui.On(form, () => form.Visible));
            Assert.True((bool)JObject.Parse(Close(post))["CancelByUser"]);

            File.Delete(Path.Combine(owners, "42"));
            // With owner 42 deleted nothing matches, so registration runs through both fingers and
            // shows "No match found" before the window is closed.
            Reader(0, 0, 0, 90, 90, 90);
            post = PostAsync("RegisterFinger");
            Assert.Equal("No match found", Ui.AnswerMessageBox());
            Assert.True((bool)JObject.Parse(Close(post))["CancelByUser"]);
        }

        [Fact]
        public void AReaderGivingNoScanIsToldAndEachFlowStops()
        {
            Enrol("42", "Mario Rossi", 0);
            // An empty reader folder means no scan at all.
            Reader();
            Task<HttpResponseMessage> post = PostAsync("RegisterFinger");
            Assert.Equal("Please place the finger on the reader", Ui.AnswerMessageBox());
            Assert.True((bool)JObject.Parse(Close(post))["CancelByUser"]);

            post = PostAsync("VerifyFinger", "{\"OwnerId\":\"42\"}");
            Assert.Equal("Please place the finger on the reader", Ui.AnswerMessageBox());
            Assert.True((bool)JObject.Parse(Close(post))["CancelByUser"]);

            post = PostAsync("IdentifyFinger");
            Assert.Equal("Verify", Ui.AnswerMessageBox());
            // Unlike register and verify, an identify flow closed this way answers with the JSON
            // literal null rather than an object with CancelByUser.
            Assert.Equal("null", Close(post));
        }

        [Fact]
        public void RegisterFingerReturnsTheMergedTemplateOfEachFingerWhenNoOwnerMatches()
        {
            // The only owner is enrolled at angle 180, which matches neither finger's scans, so no
            // owner is found.
            Enrol("7", "Anna Bianchi", 180);
            Reader(0, 0, 0, 90, 90, 90);
            Task<HttpResponseMessage> post = PostAsync("RegisterFinger");
            Assert.Equal("No match found", Ui.AnswerMessageBox());

            JObject result = Confirm(post);
            Assert.False((bool)result["CancelByUser"]);
            Assert.Null((string)result["OwnerId"]);
            // There is one merged template per configured finger, in the order of
            // settings.fingers.
            Assert.Equal(new[] { Template(0), Template(90) }, result["Templates"].Select(t => (string)t["Template"]));
        }

        [Fact]
        public void RegisterFingerStopsAtTheFirstFingerAlreadyEnrolled()
        {
            Enrol("42", "Mario Rossi", 90);
            // The first three scans (angle 0) match no one. The next ones (angle 90) match owner
            // 42, so registration stops and the reply carries only that finger's template.
            Reader(0, 0, 0, 90, 90, 90);
            // The route is written as Fingers/Register here, while other tests use RegisterFinger.
            Task<HttpResponseMessage> post = PostAsync("Fingers/Register");
            Assert.Equal("Compatible with Mario Rossi score: 100", Ui.AnswerMessageBox());

            JObject result = Confirm(post);
            Assert.Equal("42", (string)result["OwnerId"]);
            Assert.Equal("Mario Rossi", (string)result["Owner"]);
            Assert.Equal(100, (int)result["Score"]);
            Assert.Equal("1", (string)result["FingerId"]);
            Assert.Equal(new[] { Template(90) }, result["Templates"].Select(t => (string)t["Template"]));
        }

        [Fact]
        public void IdentifyFingerNamesTheBestMatchingOwnerAndNoneBelowTheThreshold()
        {
            // Owner 42 holds two templates and the scan at 90 equals the second one. Anna's 180
            // does not match, so Mario is the best match with score 100.
            Enrol("42", "Mario Rossi", 0, 90);
            Enrol("7", "Anna Bianchi", 180);
            Reader(90);
            Task<HttpResponseMessage> post = PostAsync("IdentifyFinger");
            Assert.Equal("Fingerprint registered to Mario Rossi", Ui.AnswerMessageBox());
            JObject result = Confirm(post);
            Assert.Equal("42", (string)result["OwnerId"]);
            Assert.Equal("Mario Rossi", (string)result["Owner"]);
            Assert.Equal(100, (int)result["Score"]);
            Assert.Equal("2", (string)result["FingerId"]);

            File.Delete(Path.Combine(owners, "42"));
            // Once 42's file is gone only Anna at 180 is left, which scores below the threshold,
            // so OwnerId is null and Score is 0.
            post = PostAsync("IdentifyFinger");
            Assert.Equal("No match found", Ui.AnswerMessageBox());
            result = Confirm(post);
            Assert.Null((string)result["OwnerId"]);
            Assert.Equal(0, (int)result["Score"]);
        }

        [Fact]
        public void VerifyFingerScoresTheGivenOwnerOnly()
        {
            Enrol("42", "Mario Rossi", 0);
            Enrol("7", "Anna Bianchi", 90);
            Reader(0);
            // Both owners are enrolled, but only owner 42's templates are scored against the scan
            // at 0.
            JObject result = Confirm(PostAsync("VerifyFinger", "{\"OwnerId\":\"42\"}"));
            Assert.Equal("42", (string)result["OwnerId"]);
            Assert.Equal("Mario Rossi", (string)result["Owner"]);
            Assert.Equal(100, (int)result["Score"]);

            Task<HttpResponseMessage> post = PostAsync("VerifyFinger", "{\"OwnerId\":\"7\"}");
            Assert.Equal("The fingerprint does not belong to the selected person", Ui.AnswerMessageBox());
            result = Confirm(post);
            // A failed verify gives an empty OwnerId, where a failed identify gives null.
            Assert.Equal("", (string)result["OwnerId"]);
            Assert.Equal(0, (int)result["Score"]);
        }

        [Fact]
        public void VerifyFingerReportsAnUnreachableMatcherAndNoOwner()
        {
            Enrol("42", "Mario Rossi", 0);
            Reader(0);
            // A fresh free port has no server behind it, so the matcher cannot be reached. Dispose
            // restores the URL afterwards.
            settings.serviceUrl = "http://localhost:" + TestWebServer.FreePort() + "/BiometricService/FingerMatcher.asmx";
            Task<HttpResponseMessage> post = PostAsync("Fingers/Verify", "{\"OwnerId\":\"42\"}");
            // The connection error is shown first, then the flow reports the fingerprint as not
            // belonging to the owner.
            Assert.StartsWith("Error: ", Ui.AnswerMessageBox());
            Assert.Equal("The fingerprint does not belong to the selected person", Ui.AnswerMessageBox());
            Assert.Equal("", (string)Confirm(post)["OwnerId"]);
        }
    }
}
