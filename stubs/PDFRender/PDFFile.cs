// Stand-in for the commercial O2S PDFRender4NET renderer: Open counts the pages of the file
// (poppler's pdfinfo), Print hands the file, page range, scaling and document name to CUPS (lp).
using System;
using System.Diagnostics;
using System.IO;
using System.Printing;
using System.Text.RegularExpressions;
using O2S.Components.PDFRender4NET.Printing;

namespace O2S.Components.PDFRender4NET.Printing
{
    public enum PageScaling { None, Reduce, Fif }

    public class PDFPrintSettings
    {
        public PDFPrintSettings(PrintQueue printQueue) { PrintQueue = printQueue; }
        public PrintQueue PrintQueue { get; }
        public PageScaling PageScaling { get; set; }
        public string DocumentName { get; set; }
        /// <summary>Pages to print, e.g. "11 - 20".</summary>
        public string PrintRanges { get; set; }
    }
}

namespace O2S.Components.PDFRender4NET.WPF
{
    public class PDFFile : IDisposable
    {
        private readonly string path;

        private PDFFile(string path, int pageCount) { this.path = path; PageCount = pageCount; }

        /// <summary>
        /// The serial number is stored but never read in this stub, while the real library takes it
        /// as its license key.
        /// </summary>
        public string SerialNumber { get; set; }
        public int PageCount { get; }

        public static PDFFile Open(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException("PDF file not found", path);
            string info = Run("pdfinfo", Quote(path), out int exit);
            Match pages = Regex.Match(info, @"^Pages:\s+(\d+)", RegexOptions.Multiline);
            if (exit != 0 || !pages.Success)
                throw new InvalidDataException("Not a readable PDF file: " + path + " " + info.Trim());
            return new PDFFile(path, int.Parse(pages.Groups[1].Value));
        }

        public void Print(PDFPrintSettings settings)
        {
            if (settings.PrintQueue == null)
                throw new ArgumentException("No print queue.");
            string args = "-d " + Quote(settings.PrintQueue.FullName);
            if (!string.IsNullOrWhiteSpace(settings.PrintRanges))
                args += " -P " + Regex.Replace(settings.PrintRanges, @"\s", "");
            if (!string.IsNullOrWhiteSpace(settings.DocumentName))
                args += " -t " + Quote(settings.DocumentName);
            if (settings.PageScaling != PageScaling.None)
                args += " -o fit-to-page";
            string output = Run("lp", args + " " + Quote(path), out int exit);
            if (exit != 0)
                throw new IOException("lp failed: " + output.Trim());
        }

        /// <summary>
        /// Dispose does nothing here, because no document is held open. The real PDFFile releases
        /// the opened document.
        /// </summary>
        public void Dispose() { }

        private static string Quote(string s) => "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

        private static string Run(string program, string arguments, out int exitCode)
        {
            var start = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output;
            }
        }
    }
}
