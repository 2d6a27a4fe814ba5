/*
 * Exercises the signing routes over HTTP against the running program, with a card that is a
 * PKCS#12 file made for each test in its own temp folder. The constructor points LSM_SMARTCARD at
 * that file, and Dispose clears the variable and deletes the folder. Requests that need a user
 * answer are sent with PostAsync, so the test thread can find and answer the PIN or preview dialog
 * while the route waits. Result blocks for the reply only after that. Outcomes are checked by
 * decoding the uploaded or written CMS with SignedCms and verifying its signature and content;
 * failures are checked through their numeric ErrorCode.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.Pkcs;
using System.Text;
using System.Threading.Tasks;
using LocalServiceManager.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LocalServiceManager.Tests
{
    /// <summary>
    /// The smart-card jobs, with a card (PKCS#12 file, password = PIN) made by openssl at run time.
    /// </summary>
    [Collection("Program")]
    public class SignTests : IDisposable
    {
        /// <summary>
        /// Also the password of the PKCS#12 file, so any other PIN fails to open the card.
        /// </summary>
        const string Pin = "12345";
        private readonly ProgramFixture program;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a folder with a fresh GUID
        /// and its files stay apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lsm-sign-" + Guid.NewGuid().ToString("N"));

        public SignTests(ProgramFixture program)
        {
            this.program = program;
            Directory.CreateDirectory(folder);
            // Set through the process environment, so the running program reads this card for the
            // whole test.
            Environment.SetEnvironmentVariable("LSM_SMARTCARD", TestFiles.Card(folder, Pin, "TINIT-RSSMRA80A01H501U"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("LSM_SMARTCARD", null);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Blocks on the reply, so it suits only routes that open no dialog.
        /// </summary>
        private JObject Post(string route, string json) => JObject.Parse(program.Post(route, json).Content.ReadAsStringAsync().Result);

        /// <summary>
        /// Returns at once without waiting, leaving the test thread free to answer dialogs.
        /// </summary>
        private Task<HttpResponseMessage> PostAsync(string route, object body) =>
            program.Client.PostAsync(route, new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json"));

        /// <summary>
        /// Blocks until the reply arrives; call it only after any dialog has been answered, or it
        /// waits on a dialog no one will close.
        /// </summary>
        private static JObject Result(Task<HttpResponseMessage> post) => JObject.Parse(post.Result.Content.ReadAsStringAsync().Result);

        /// <summary>Answers the PIN dialog once it is modal (SignController shows and hides it first).</summary>
        private static void AnswerPin(string pin)
        {
            // Matching on Modal skips the earlier, non-modal showing of the dialog.
            var form = (PinForm)Ui.WaitForForm(f => f is PinForm && f.Modal, "PIN dialog");
            // A null PIN cancels the dialog, which the route answers with NO_PIN.
            if (pin == null)
            {
                Ui.Click(form, "btnCancel");
                return;
            }
            Ui.On(form, () => { Ui.Find(form, "txtPin").Text = pin; });
            Ui.Click(form, "btnOk");
        }

        [Fact]
        public void SignUploadsEachFileAsAnAttachedCmsOfItsBytes()
        {
            using (var server = new TestWebServer())
            {
                string name = Guid.NewGuid().ToString("N");
                // Two different PDFs, so each upload can be matched to its own bytes.
                byte[][] files = { TestFiles.Pdf("Report one"), TestFiles.Pdf("Report two") };
                server.Put(name + "1.pdf", files[0], "application/pdf");
                server.Put(name + "2.pdf", files[1], "application/pdf");
                Task<HttpResponseMessage> post = PostAsync("Sign", new
                {
                    Request = new
                    {
                        UseLocalPinDialog = true,
                        FileIDHeader = true,
                        UploadUri = server.Url("upload"),
                        FilesToSign = new[] { 1, 2 }.Select(i => new { ID = "id" + i, FileName = server.Url(name + i + ".pdf") }).ToArray(),
                    }
                });
                // Comes after PostAsync and before Result, since the route waits on this dialog.
                AnswerPin(Pin);

                JObject info = Result(post);
                Assert.True((bool)info["Result"], info.ToString());
                Assert.Equal(2, (int)info["NumSuccess"]);
                Assert.Equal(new[] { "id1", "id2" }, info["SuccessIDs"].Select(id => (string)id));
                // Downloads are expected in request order, id1 then id2.
                Assert.Equal(new[] { "id1", "id2" }, server.Gets.Select(g => g.Headers["FileID"]));
                for (int i = 0; i < 2; i++)
                {
                    // Uploads are taken in order too: the i-th upload belongs to file i + 1.
                    TestWebServer.Received upload = server.NextPost(1);
                    Assert.Equal("id" + (i + 1), upload.Headers["FileSignedID"]);
                    // The upload keeps the downloaded file's name and adds ".p7m".
                    Assert.Equal(name + (i + 1) + ".pdf.p7m", upload.Headers["destinationFileName"]);
                    var cms = new SignedCms();
                    cms.Decode(upload.Body);
                    // true checks only the signature and not the certificate chain, since the
                    // card's certificate is made at run time.
                    cms.CheckSignature(true);
                    // The CMS is attached: its content is the original file's bytes.
                    Assert.Equal(files[i], cms.ContentInfo.Content);
                    Assert.Equal("ROSSI MARIO", cms.SignerInfos[0].Certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false));
                }
            }
        }

        [Fact]
        public void PAdESSignAfterThePreviewAppendsADetachedCmsAndTheAppearanceToThePdf()
        {
            // The shared sign settings are changed in place and restored in finally.
            var signSettings = MainForm.SettingsManager.localSettings.signSettings;
            bool visible = signSettings.SignVisible, reportId = signSettings.FlagReportId;
            string reason = signSettings.Reason;
            // Both flags on: a visible appearance, and the report id put in front of the reason,
            // giving "Id Referto: 42. Refertato" for ID 42.
            signSettings.SignVisible = signSettings.FlagReportId = true;
            signSettings.Reason = "Refertato";
            // UploadUri is a local folder here, and the signed copy is written into it as
            // report.signed.pdf.
            string source = Path.Combine(folder, "report.pdf"), signedFolder = Path.Combine(folder, "signed");
            Directory.CreateDirectory(signedFolder);
            File.WriteAllBytes(source, TestFiles.Pdf("Report"));
            try
            {
                Task<HttpResponseMessage> post = PostAsync("PAdESSign", new
                {
                    Request = new { Pin, ShowPreview = true, UploadUri = signedFolder, FilesToSign = new[] { new { ID = "42", FileName = source } } }
                });
                var preview = Ui.WaitForForm<PreviewForm>();
                // The one-page PDF is expected to appear as exactly one control in the preview's
                // pages panel.
                Assert.True(Ui.On(preview, () => Ui.Find(preview, "pagesPanel").Controls.Count) == 1, "one page shown");
                Ui.Click(preview, "btnOk");

                Assert.Equal(1, (int)Result(post)["NumSuccess"]);
                // The signed file must begin with the original bytes unchanged; the signature data
                // is only appended.
                byte[] original = File.ReadAllBytes(source), signed = File.ReadAllBytes(Path.Combine(signedFolder, "report.signed.pdf"));
                Assert.Equal(original, signed.Take(original.Length));
                string[] comment = Encoding.UTF8.GetString(signed, original.Length, signed.Length - original.Length).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                Assert.StartsWith("%SignAppareance ", comment[0]);
                Assert.EndsWith("Reason=Id Referto: 42. Refertato", comment[0]);
                // The CMS is detached, so the original bytes are supplied here, and the check
                // proves the signature covers exactly the unsigned PDF.
                var cms = new SignedCms(new ContentInfo(original), true);
                cms.Decode(Convert.FromBase64String(comment[1].Substring("%CMS ".Length)));
                cms.CheckSignature(true);
            }
            finally
            {
                signSettings.SignVisible = visible;
                signSettings.FlagReportId = reportId;
                signSettings.Reason = reason;
            }
        }

        [Fact]
        public void DeclinedPreviewAnswersNoFirmaAndEmptyPinAnswersNoPin()
        {
            string source = Path.Combine(folder, "declined.pdf");
            File.WriteAllBytes(source, TestFiles.Pdf("Declined"));
            // The same request is reused for both routes; it carries the PIN, so only the preview
            // answer decides the outcome.
            object request = new { Request = new { Pin, ShowPreview = true, UploadUri = folder, FilesToSign = new[] { new { ID = "1", FileName = source } } } };

            Task<HttpResponseMessage> post = PostAsync("Sign", request);
            Ui.Click(Ui.WaitForForm<PreviewForm>(), "btnCancel");
            Assert.Equal(3, (int)Result(post)["ErrorCode"]); // NO_FIRMA

            post = PostAsync("PAdESSign", request);
            Ui.Click(Ui.WaitForForm<PreviewForm>(), "btnCancel");
            Assert.Equal(3, (int)Result(post)["ErrorCode"]);

            // No PIN is given and UseLocalPinDialog is set, so the PIN dialog opens, and
            // cancelling it gives NO_PIN.
            post = PostAsync("Sign", new { Request = new { UseLocalPinDialog = true, UploadUri = folder, FilesToSign = new[] { new { ID = "1", FileName = source } } } });
            AnswerPin(null);
            Assert.Equal(2, (int)Result(post)["ErrorCode"]); // NO_PIN
            // None of the three refused requests may leave a signed file behind.
            Assert.Empty(Directory.GetFiles(folder, "declined*.p7m"));
        }

        [Fact]
        public void CheckPinAnswersTrueForTheCardPinAndPinErratoForAnotherAlsoWhenSigning()
        {
            Assert.True((bool)Post("CheckPin", "{\"Pin\":\"" + Pin + "\"}")["Result"]);

            // Reached through the Sign prefix this time, with a PIN that cannot open the card.
            JObject wrong = Post("Sign/CheckPin", "{\"Pin\":\"99999\"}");
            Assert.False((bool)wrong["Result"]);
            Assert.Equal(5, (int)wrong["ErrorCode"]); // PIN_ERRATO

            string source = Path.Combine(folder, "wrong.pdf");
            File.WriteAllBytes(source, TestFiles.Pdf("Wrong"));
            // The wrong PIN passed directly to Sign must fail the request without writing any
            // .p7m.
            JObject info = Result(PostAsync("Sign", new { Request = new { Pin = "99999", UploadUri = folder, FilesToSign = new[] { new { ID = "1", FileName = source } } } }));
            Assert.Equal(5, (int)info["ErrorCode"]);
            Assert.Equal(0, (int)info["NumSuccess"]);
            Assert.Empty(Directory.GetFiles(folder, "*.p7m"));
        }

        [Fact]
        public void SignCountsAFileThatCannotBeUploadedAsAnError()
        {
            string source = Path.Combine(folder, "unsent.pdf");
            File.WriteAllBytes(source, TestFiles.Pdf("Unsent"));
            // A free port with nothing listening, so the upload connection is refused.
            string refused = "http://localhost:" + TestWebServer.FreePort() + "/upload";
            JObject info = Result(PostAsync("Sign", new { Request = new { Pin, UploadUri = refused, FilesToSign = new[] { new { ID = "1", FileName = source } } } }));
            Assert.False((bool)info["Result"]);
            Assert.Equal(0, (int)info["NumSuccess"]);
            // The signing itself works; only the failed upload makes this file count as an error.
            Assert.Equal(1, (int)info["NumError"]);
        }

        [Fact]
        public void CardInfoGivesTheHolderAndTheCertificateAndAGenericErrorWithoutACard()
        {
            JObject card = Post("GetSmartCardInfo", "");
            Assert.Equal("ROSSI", (string)card["OwnerSurname"]);
            Assert.Equal("MARIO", (string)card["OwnerName"]);
            Assert.Equal("RSSMRA80A01H501U", (string)card["OwnerFiscalCode"]);

            JObject certificate = Post("GetCertificateInfo", "{\"Pin\":\"" + Pin + "\"}");
            Assert.True((bool)certificate["Result"]);
            Assert.Contains("SN=ROSSI", (string)certificate["Qualifier"]);
            Assert.Contains("CN=ROSSI MARIO", (string)certificate["Issuer"]);
            // The card's certificate is expected to stay valid for at least 29 more days.
            Assert.True((DateTime)certificate["ValidTo"] > DateTime.Now.AddDays(29));

            // Removing the variable takes the card away for the rest of this test; Dispose clears
            // it again anyway.
            Environment.SetEnvironmentVariable("LSM_SMARTCARD", null);
            JObject none = Post("Sign/GetSmartCardInfo", "");
            Assert.False((bool)none["Result"]);
            Assert.Equal(0, (int)none["ErrorCode"]); // GENERIC_ERROR
            // With no card, the reply carries no owner at all.
            Assert.Null(none["Owner"]);
        }
    }
}
