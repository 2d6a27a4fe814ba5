/*
 * Runs the SISSWAY routes against a gateway server that the nested Gateway fixture starts once per
 * class and gives an operator's card. Each test instance points the program's SisswayUrl and card
 * variables at that gateway, and Dispose puts them back. Besides the JSON reply, tests inspect the
 * XML requests the gateway received, read through Received, which polls for the newest element
 * with a given name. The constructor empties that queue first, so no element from an earlier test
 * can match. A per-test TestWebServer serves the files to sign and captures uploads and posted
 * answers.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using StandInServer;
using Xunit;

namespace LocalServiceManager.Tests
{
    /// <summary>
    /// The SISSWAY jobs against the stand-in gateway, started in this process with an operator's
    /// card made here by openssl.
    /// </summary>
    [Collection("Program")]
    public class SisswayTests : IClassFixture<SisswayTests.Gateway>, IDisposable
    {
        /// <summary>
        /// Shared by all tests of the class through IClassFixture: built once before the first test
        /// and disposed after the last.
        /// </summary>
        public sealed class Gateway : IDisposable
        {
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "sissway-" + Guid.NewGuid().ToString("N"));
            /// <summary>
            /// The port is picked when the fixture is built and passed to the server as its
            /// argument.
            /// </summary>
            public readonly int Port = TestWebServer.FreePort();
            private readonly Server server;

            public Gateway()
            {
                Directory.CreateDirectory(Folder);
                // Writes card.p12 into Folder; each test points LSM_SMARTCARD at it.
                TestFiles.Card(Folder, "1234", "RSSMRA80A01F205X");
                server = Server.Start(new[] { "--sissway", Port.ToString() });
            }

            public void Dispose()
            {
                server.Dispose();
                Directory.Delete(Folder, true);
            }
        }

        private readonly ProgramFixture program;
        private readonly TestWebServer web = new TestWebServer();
        /// <summary>
        /// The live settings object, changed in place; SisswayUrl is saved here and restored in
        /// Dispose.
        /// </summary>
        private readonly SissSettings siss = MainForm.SettingsManager.localSettings.sissSettings;
        private readonly string sisswayUrl;

        public SisswayTests(ProgramFixture program, Gateway gateway)
        {
            this.program = program;
            sisswayUrl = siss.SisswayUrl;
            siss.SisswayUrl = "http://localhost:" + gateway.Port + "/";
            Environment.SetEnvironmentVariable("LSM_SMARTCARD", Path.Combine(gateway.Folder, "card.p12"));
            Environment.SetEnvironmentVariable("LSM_SMARTCARD_PIN", "1234");
            // Emptying the queue ensures Received cannot return an element left by an earlier
            // test.
            while (SisswayGateway.Received.TryDequeue(out _)) { }
        }

        public void Dispose()
        {
            siss.SisswayUrl = sisswayUrl;
            Environment.SetEnvironmentVariable("LSM_SMARTCARD", null);
            Environment.SetEnvironmentVariable("LSM_SMARTCARD_PIN", null);
            web.Dispose();
        }

        private JObject Post(string route, string json, string appIdHeader = null)
        {
            // The request is built by hand so the app id header can be added; with a null header
            // none is sent.
            var message = new HttpRequestMessage(HttpMethod.Post, route) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
            if (appIdHeader != null)
                message.Headers.Add("X-Tallelin-App-Id", appIdHeader);
            HttpResponseMessage response = program.Client.SendAsync(message).Result;
            // EnsureSuccessStatusCode throws on a non-success status, failing the test before
            // parsing.
            return JObject.Parse(response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result);
        }

        /// <summary>The last request the gateway received with that name, waiting for it.</summary>
        private static XElement Received(string name)
        {
            // Up to 300 tries 100 ms apart, about 30 seconds; the sleep runs only after a try that
            // found nothing.
            for (int i = 0; i < 300; i++, Thread.Sleep(100))
            {
                // LastOrDefault takes the newest match, since one test can cause several requests
                // with the same name.
                XElement found = SisswayGateway.Received.LastOrDefault(e => e.Name.LocalName == name);
                if (found != null)
                    return found;
            }
            throw new TimeoutException("The gateway received no " + name);
        }

        [Fact]
        public void GetSmartCardInfoReturnsTheCardHolder()
        {
            JObject info = Post("SISSWAY/GetSmartCardInfo", "{}");

            Assert.True((bool)info["Result"], (string)info["ErrorMessage"]);
            Assert.Equal("ROSSI MARIO", (string)info["Owner"]);
            Assert.Equal("RSSMRA80A01F205X", (string)info["OwnerFiscalCode"]);
        }

        [Fact]
        public void GetSmartCardInfoWithoutACardReportsTheGatewayFault()
        {
            Environment.SetEnvironmentVariable("LSM_SMARTCARD", null);

            JObject info = Post("SISSWAY/GetSmartCardInfo", "{}");

            Assert.False((bool)info["Result"]);
            Assert.Equal("SOAP-ENV:Server - No smart card in the reader.", (string)info["ErrorMessage"]);
        }

        [Fact]
        public void ApplicationIdComesFromTheBodyElseTheHeaderElseGestaoweb()
        {
            // The body's id wins over the header: BODYAPP is sent although HEADERAPP is present
            // too.
            Post("SISSWAY/GetSmartCardInfo", "{\"ApplicationId\":\"BODYAPP\"}", "HEADERAPP");
            Assert.Equal("BODYAPP", (string)Received("REF.operatore").Element("appl"));
            Post("SISSWAY/GetSmartCardInfo", "{}", "HEADERAPP");
            Assert.Equal("HEADERAPP", (string)Received("REF.operatore").Element("appl"));
            // An empty body and no header fall back to the default application id.
            Post("SISSWAY/GetSmartCardInfo", "");
            Assert.Equal("GESTAOWEB", (string)Received("REF.operatore").Element("appl"));
        }

        /// <summary>
        /// secondParent can tie file 2 to file 1, and secondFile can name a path never served, so
        /// its download fails.
        /// </summary>
        private JObject Sign(string route, string secondParent = null, string secondFile = "docs/cda.xml")
        {
            web.Put("docs/report.pdf", Encoding.ASCII.GetBytes("%PDF-1.4 report\n%%EOF\n"), "application/pdf");
            web.Put("docs/cda.xml", "<ClinicalDocument/>", "text/xml");
            var request = new JObject
            {
                ["FilesToSign"] = new JArray(
                    new JObject { ["ID"] = "1", ["FileName"] = web.Url("docs/report.pdf") },
                    new JObject { ["ID"] = "2", ["FileName"] = web.Url(secondFile), ["ParentID"] = secondParent }),
                ["UploadUri"] = web.Url("upload"),
            };
            // HEADERAPP is the id the gateway request is expected to carry.
            return Post(route, new JObject { ["Request"] = request }.ToString(), "HEADERAPP");
        }

        [Theory]
        [InlineData("SISSWAY/Sign")]
        [InlineData("SISSWAY/SignGen")]
        public void SignUploadsTwoSignedFilesThatVerify(string route)
        {
            JObject info = Sign(route);

            Assert.True((bool)info["Result"], (string)info["ErrorMessage"]);
            Assert.Equal(2, (int)info["NumSuccess"]);
            var uploads = new[] { web.NextPost(), web.NextPost() }.ToDictionary(p => p.Headers["destinationFileName"], p => p.Body);
            Assert.Equal("%PDF-1.4 report\n%%EOF\n", Verified(uploads["report.pdf.p7m"]));
            Assert.Equal("<ClinicalDocument/>", Verified(uploads["cda.xml.p7m"]));
            XElement sent = Received("REF.firmaMarcaDocumenti");
            Assert.Equal("HEADERAPP", (string)sent.Element("appl"));
            // For each document, in order: id, signature type, mark flag, signed flag and document
            // type; the PDF is sent as PDF and the XML as TESTO.
            Assert.Equal(new[] { "1 LEGALE_OPERATORE FIRMA FALSE PDF", "2 LEGALE_OPERATORE FIRMA FALSE TESTO" },
                sent.Element("documenti").Elements("documento").Select(d => string.Join(" ",
                    new[] { "identificativoDocumento", "tipoFirma", "firmaMarca", "flagFirmato", "tipoDocumento" }.Select(n => (string)d.Element(n)))));
        }

        /// <summary>The content of a .p7m whose signature by the card verifies.</summary>
        private static string Verified(byte[] p7m)
        {
            var cms = new SignedCms();
            cms.Decode(p7m);
            cms.CheckSignature(true);
            Assert.Equal("ROSSI MARIO", cms.SignerInfos[0].Certificate.GetNameInfo(X509NameType.SimpleName, false));
            // ASCII decoding suffices because both signed contents are ASCII.
            return Encoding.ASCII.GetString(cms.ContentInfo.Content);
        }

        [Theory]
        [InlineData("SISSWAY/Sign")]
        [InlineData("SISSWAY/SignGen")]
        public void SignRefusedAtTheGatewayFailsTheWholeGroup(string route)
        {
            // Without the PIN the gateway refuses; file 2 is grouped under file 1, so both fail
            // with the group message.
            Environment.SetEnvironmentVariable("LSM_SMARTCARD_PIN", null);

            JObject info = Sign(route, secondParent: "1");

            Assert.False((bool)info["Result"]);
            Assert.Equal(0, (int)info["NumSuccess"]);
            Assert.Equal(2, (int)info["NumError"]);
            Assert.Equal("Non è possibile firmare separatamente documenti afferenti allo stesso prelievo", (string)info["ErrorMessage"]);
            // Neither file is uploaded.
            Assert.Empty(web.Posts);
        }

        [Fact]
        public void SignGenOfAGroupWithAChildNotDownloadedUploadsNothingAndFails()
        {
            JObject info = Sign("SISSWAY/SignGen", secondParent: "1", secondFile: "docs/missing.xml");

            Assert.False((bool)info["Result"]);
            Assert.Equal(2, (int)info["NumError"]);
            Assert.Empty(web.Posts);
        }

        [Fact]
        public void SignAnsweredWithABusinessErrorFailsWithItsDescription()
        {
            // Without a card the gateway answers with a business error, and only its description
            // becomes ErrorMessage, without the fault code prefix GetSmartCardInfo shows.
            Environment.SetEnvironmentVariable("LSM_SMARTCARD", null);

            JObject info = Sign("SISSWAY/Sign");

            Assert.False((bool)info["Result"]);
            Assert.Equal(2, (int)info["NumError"]);
            Assert.Equal("No smart card in the reader.", (string)info["ErrorMessage"]);
        }

        [Fact]
        public void NotifyPrescriptionsReturnsTheAnswerAndPostsItToTheReturnEndpoint()
        {
            // The Headers listed in the body are put on the post to ReturnEndpoint, so X-Ticket
            // comes back as 42.
            JObject response = Post("SISSWAY/NotifyPrescriptions",
                "{\"Headers\":[{\"Name\":\"X-Ticket\",\"Value\":\"42\"}],\"ReturnEndpoint\":\"" + web.Url("back") + "\",\"Request\":{\"Setting\":{}}}");

            Assert.True((bool)response["Result"], (string)response["ErrorMessage"]);
            TestWebServer.Received back = web.NextPost();
            Assert.Equal("42", back.Headers["X-Ticket"]);
            Assert.True((bool)JObject.Parse(back.Text)["Result"]);
            // The Setting sent to the gateway must carry the configured gateway URL and timeout.
            XElement setting = Received("PrescriptionModuleRequest").Element("Setting");
            Assert.Equal(siss.SisswayUrl + " " + siss.TimeoutInSeconds, setting.Element("EndpointAddress").Value + " " + setting.Element("TimeoutInSeconds").Value);
        }

        [Fact]
        public void OpenPatientDossierSendsThePatientWithTheTwoParameters()
        {
            // The ISO birth date is sent as year, month and day digits: 1990-02-01T00:00:00
            // becomes 19900201.
            JObject response = Post("SISSWAY/OpenPatientDossier", "{\"Request\":{\"ApplicationId\":\"APP\",\"OperatorTaxcode\":\"OPR\"," +
                "\"PatientTaxcode\":\"BNCLRA90B41F205Y\",\"PatientSurname\":\"BIANCHI\",\"PatientName\":\"LAURA\",\"PatientGender\":\"F\"," +
                "\"PatientBirthDate\":\"1990-02-01T00:00:00\",\"PatientExternalId\":\"EXT7\",\"MedicalRecordId\":\"NOS9\"}}");

            Assert.True((bool)response["Result"]);
            XElement sent = Received("CON.consultaStorico");
            Assert.Equal("APP OPR BNCLRA90B41F205Y BIANCHI LAURA 19900201 F EXT7 NOS9", string.Join(" ",
                new[] { "appl", "cfOperatore", "codiceFiscaleAssistito", "cognomeAssistito", "nomeAssistito", "dataNascitaAssistito", "sessoAssistito", "externalId", "numeroNosologico" }
                    .Select(n => (string)sent.Element(n))));
            // Both parameters are expected in this order, as name=value pairs.
            Assert.Equal(new[] { "AZIONE=SELMOD", "MODALITA=ELENCODOC" },
                sent.Element("parametri").Elements("parametro").Select(p => p.Element("nome").Value + "=" + p.Element("valore").Value));
        }
    }
}
