/*
 * Tests the SISS routes against a middleware server that each test instance starts on its own free
 * port. The constructor saves the program's configured SISS URL and points it at that server, and
 * Dispose restores the URL, stops both servers, clears the card variables and deletes the card
 * folder. Files to sign or validate are served by a TestWebServer, which also captures uploads and
 * async results, so the tests check both the JSON reply and what was posted. SignParentAndChild
 * sends a parent PDF and its child XML as one group, and a failure in either is expected to fail
 * both and upload nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using LocalServiceManager.Models;
using Newtonsoft.Json;
using Xunit;

namespace LocalServiceManager.Tests
{
    /// <summary>
    /// The SISS jobs through SISSController against the stand-in middleware, started here on a free
    /// port, with an operator's card made by openssl (PIN 1234) that the middleware reads.
    /// </summary>
    [Collection("Program")]
    public sealed class SissTests : IDisposable
    {
        private const string GoodCda = "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><title>Referto</title></ClinicalDocument>";
        /// <summary>
        /// The title element is never closed, so XML parsing of this text fails.
        /// </summary>
        private const string BrokenCda = "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><title>Referto</ClinicalDocument>";

        /// <summary>
        /// ASCII bytes that are compared byte for byte with the content of the signed upload.
        /// </summary>
        private static readonly byte[] Pdf = Encoding.ASCII.GetBytes("%PDF-1.4\n%%EOF\n");

        private readonly ProgramFixture program;
        private readonly TestWebServer web = new TestWebServer();
        private readonly StandInServer.Server middleware;
        /// <summary>
        /// The card files are written here; card.cer is read back to compare thumbprints.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "siss-" + Guid.NewGuid().ToString("N"));
        private readonly string url;

        public SissTests(ProgramFixture program)
        {
            this.program = program;
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("LSM_SMARTCARD", TestFiles.Card(folder, "1234"));
            // Without this PIN the middleware refuses to sign, which the group refusal test relies
            // on.
            Environment.SetEnvironmentVariable("LSM_SMARTCARD_PIN", "1234");
            int port = TestWebServer.FreePort();
            middleware = StandInServer.Server.Start(new[] { "--siss", port.ToString() });
            // The current URL is kept so Dispose can put it back for later tests.
            url = MainForm.SettingsManager.localSettings.sissSettings.Url;
            MainForm.SettingsManager.localSettings.sissSettings.Url = "http://localhost:" + port + "/";
        }

        public void Dispose()
        {
            MainForm.SettingsManager.localSettings.sissSettings.Url = url;
            middleware.Dispose();
            web.Dispose();
            Environment.SetEnvironmentVariable("LSM_SMARTCARD", null);
            Environment.SetEnvironmentVariable("LSM_SMARTCARD_PIN", null);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Serializes the body, posts it and blocks for the reply, then maps the JSON onto T; a
        /// null body is sent as the JSON text null.
        /// </summary>
        private T Post<T>(string route, object body) =>
            JsonConvert.DeserializeObject<T>(program.Post(route, JsonConvert.SerializeObject(body)).Content.ReadAsStringAsync().Result);

        /// <summary>A parent PDF and its child XML, to be signed in one batch and uploaded to the web server.</summary>
        private SignInfo SignParentAndChild()
        {
            web.Put("referto.pdf", Pdf, "application/pdf");
            web.Put("allegato.xml", GoodCda, "text/xml");
            return Post<SignInfo>("SISS/Sign", new
            {
                Request = new
                {
                    FilesToSign = new[]
                    {
                        new { ID = "P1", FileName = web.Url("referto.pdf"), ParentID = (string)null },
                        new { ID = "C1", FileName = web.Url("allegato.xml"), ParentID = "P1" },
                    },
                    UploadUri = web.Url("upload"),
                },
            });
        }

        /// <summary>
        /// Serves the CDA as cda.xml and asks for a CDA2 1.0 validation of it; uploadResultUri is
        /// only used when the request is async.
        /// </summary>
        private ValidateResponse Validate(string cda, bool async, string uploadResultUri = null)
        {
            web.Put("cda.xml", cda, "text/xml");
            return Post<ValidateResponse>("SISS/Validate", new
            {
                request = new { FilesToValidate = new[] { new { Type = "CDA2", Version = "1.0", File = web.Url("cda.xml"), UploadResultUri = uploadResultUri } }, Async = async },
            });
        }

        [Fact]
        public void GetSmartCardInfoReturnsTheCardHolder()
        {
            SmartCardInfo info = Post<SmartCardInfo>("SISS/GetSmartCardInfo", null);

            Assert.True(info.Result, info.ErrorMessage);
            Assert.Equal("ROSSI MARIO", info.Owner);
            Assert.Equal("RSSMRA80A01F205X", info.OwnerFiscalCode);
        }

        [Fact]
        public void SignUploadsParentAndChildSignedWithTheCard()
        {
            // Existing .tmp files are listed first so only new ones count: signing must leave no
            // temporary file behind.
            string[] temporary = Directory.GetFiles(Path.GetTempPath(), "*.tmp");
            SignInfo info = SignParentAndChild();

            Assert.True(info.Result, info.ErrorMessage);
            Assert.Equal(2, info.NumSuccess);
            Assert.Empty(Directory.GetFiles(Path.GetTempPath(), "*.tmp").Except(temporary));
            var card = new X509Certificate2(Path.Combine(folder, "card.cer"));
            // Uploads are keyed by destinationFileName, since their order is not asserted.
            var uploads = new[] { web.NextPost(), web.NextPost() }.ToDictionary(p => p.Headers["destinationFileName"], p => p.Body);
            foreach (var original in new[] { Tuple.Create("referto.pdf", Pdf), Tuple.Create("allegato.xml", Encoding.UTF8.GetBytes(GoodCda)) })
            {
                var cms = new SignedCms();
                cms.Decode(uploads[original.Item1 + ".p7m"]);
                cms.CheckSignature(true);
                // Matching the thumbprint of card.cer proves the card's own certificate signed the
                // file.
                Assert.Equal(card.Thumbprint, cms.SignerInfos[0].Certificate.Thumbprint);
                Assert.Equal(original.Item2, cms.ContentInfo.Content);
            }
        }

        [Fact]
        public void SignWithoutTheMiddlewarePinIsRefusedForTheWholeGroup()
        {
            // The constructor sets the PIN again for the next test.
            Environment.SetEnvironmentVariable("LSM_SMARTCARD_PIN", null);

            SignInfo info = SignParentAndChild();

            Assert.False(info.Result);
            Assert.Equal(0, info.NumSuccess);
            Assert.Equal(2, info.NumError);
            // The middleware refusal becomes this single group message for both files.
            Assert.Equal("Non è possibile firmare separatamente documenti afferenti allo stesso prelievo", info.ErrorMessage);
            // Nothing is uploaded, not even the parent.
            Assert.Empty(web.Posts);
        }

        [Fact]
        public void SignOfAGroupWithAChildNotDownloadedUploadsNothingAndFails()
        {
            web.Put("referto.pdf", Pdf, "application/pdf");
            SignInfo info = Post<SignInfo>("SISS/Sign", new
            {
                Request = new
                {
                    FilesToSign = new[]
                    {
                        new { ID = "P1", FileName = web.Url("referto.pdf"), ParentID = (string)null },
                        new { ID = "C1", FileName = web.Url("missing.xml"), ParentID = "P1" },
                    },
                    UploadUri = web.Url("upload"),
                },
            });

            Assert.False(info.Result);
            Assert.Equal(2, info.NumError);
            Assert.Empty(web.Posts);
        }

        [Fact]
        public void ValidateOfAWellFormedCdaIsTrue()
        {
            ValidateResponse response = Validate(GoodCda, false);

            Assert.True(response.Result, response.ErrorMessage);
            Assert.False(response.AsyncResponse);
        }

        [Fact]
        public void ValidateOfABrokenCdaGivesTheParserMessage()
        {
            // The expected message is produced by XDocument from the same text, so the assert does
            // not depend on the parser's wording.
            string message = Assert.Throws<XmlException>(() => XDocument.Parse(BrokenCda)).Message;

            ValidateResponse response = Validate(BrokenCda, false);

            Assert.False(response.Result);
            Assert.Equal(message, response.ErrorMessage);
        }

        [Fact]
        public void ValidateAsyncUploadsTheResultToUploadResultUri()
        {
            // AsyncResponse true means the reply only acknowledges the request; the outcome
            // arrives later as a post to /result.
            ValidateResponse response = Validate(GoodCda, true, web.Url("result"));

            Assert.True(response.AsyncResponse);
            // NextPost waits for the posted result.
            TestWebServer.Received result = web.NextPost();
            Assert.Equal("/result", result.Path);
            Assert.True(JsonConvert.DeserializeObject<ValidateResponse>(result.Text).Result, result.Text);
        }

        [Fact]
        public void ValidateAsyncReportsAFileThatCannotBeReadAndGoesOnWithTheNext()
        {
            web.Put("cda.xml", GoodCda, "text/xml");
            Post<ValidateResponse>("SISS/Validate", new
            {
                request = new
                {
                    FilesToValidate = new[] { "missing.xml", "cda.xml" }.Select(f => new { Type = "CDA2", Version = "1.0", File = web.Url(f), UploadResultUri = web.Url("result/" + f) }).ToArray(),
                    Async = true,
                },
            });

            // Results are taken in list order, so the failed file's result comes first and the
            // second file is still validated after it.
            TestWebServer.Received missing = web.NextPost(), good = web.NextPost();
            Assert.Equal("/result/missing.xml", missing.Path);
            Assert.False(JsonConvert.DeserializeObject<ValidateResponse>(missing.Text).Result);
            Assert.Equal("/result/cda.xml", good.Path);
            Assert.True(JsonConvert.DeserializeObject<ValidateResponse>(good.Text).Result, good.Text);
        }
    }
}
