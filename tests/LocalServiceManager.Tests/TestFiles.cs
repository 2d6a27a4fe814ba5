using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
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

        /// <summary>A PDF whose every page shows the text and the page number.</summary>
        public static byte[] Pdf(string text, int pageCount = 1)
        {
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            var kids = new List<string>();
            for (int i = 1; i <= pageCount; i++)
            {
                string content = $"BT /F1 24 Tf 72 720 Td ({text} page {i}) Tj ET";
                objects.Add($"<< /Length {content.Length} >>\nstream\n{content}\nendstream");
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {objects.Count} 0 R >>");
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = $"<< /Type /Pages /Kids [{string.Join(" ", kids)}] /Count {pageCount} >>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append(o.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
