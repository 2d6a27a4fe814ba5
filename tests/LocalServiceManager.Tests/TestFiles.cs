using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace LocalServiceManager.Tests
{
    /// <summary>Test data made at run time: an operator's smart card and PDF documents.</summary>
    public static class TestFiles
    {
        /// <summary>
        /// Makes card.p12 (its password is the PIN) and card.cer in the folder, for holder ROSSI
        /// MARIO with the fiscal code as serialNumber, and returns the card's path. The PKCS#12
        /// algorithms are those Mono reads.
        /// </summary>
        public static string Card(string folder, string pin, string serialNumber = "TINIT-RSSMRA80A01F205X")
        {
            Openssl(folder, "req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 30 -subj \"/CN=ROSSI MARIO/SN=ROSSI/GN=MARIO/serialNumber=" + serialNumber + "\"");
            Openssl(folder, "pkcs12 -export -in cert.pem -inkey key.pem -out card.p12 -passout pass:" + pin + " -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1");
            Openssl(folder, "x509 -in cert.pem -outform DER -out card.cer");
            return Path.Combine(folder, "card.p12");
        }

        private static void Openssl(string folder, string arguments)
        {
            var start = new ProcessStartInfo("openssl", arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardError = true };
            using (Process process = Process.Start(start))
            {
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, error);
            }
        }

        /// <summary>A PDF whose every page shows the text and the page number (written as the WinRg stand-in writes its PDFs).</summary>
        public static byte[] Pdf(string text, int pageCount = 1) =>
            global::Program.PdfOfTexts(Enumerable.Range(1, pageCount).Select(i => $"{text} page {i}"));
    }
}
