// Stand-in for WinRg.exe, the report program beside LocalServiceManager.exe. A report file is
// rendered as one PDF page holding its text.
//   WinRg /silent /pdf "@list" "out.pdf"   one page per report file named in the list file
//   WinRg /silent /pt "report" "printer"   renders the report and hands it to CUPS (lp -d printer)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

public static class Program
{
    static int Main(string[] args)
    {
        try
        {
            var rest = args.Where(a => !a.Equals("/silent", StringComparison.OrdinalIgnoreCase)).ToList();
            if (rest.Count == 3 && rest[0].Equals("/pdf", StringComparison.OrdinalIgnoreCase))
            {
                string[] reports = rest[1].StartsWith("@")
                    ? File.ReadAllLines(rest[1].Substring(1)).Where(l => l.Trim().Length > 0).ToArray()
                    : new[] { rest[1] };
                File.WriteAllBytes(rest[2], Pdf(reports));
                return 0;
            }
            if (rest.Count == 3 && rest[0].Equals("/pt", StringComparison.OrdinalIgnoreCase))
            {
                string pdf = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
                File.WriteAllBytes(pdf, Pdf(new[] { rest[1] }));
                try
                {
                    var lp = Process.Start(new ProcessStartInfo("lp", $"-d \"{rest[2]}\" -t \"{Path.GetFileName(rest[1])}\" \"{pdf}\"") { UseShellExecute = false });
                    lp.WaitForExit();
                    return lp.ExitCode;
                }
                finally
                {
                    File.Delete(pdf);
                }
            }
            Console.Error.WriteLine("Usage: WinRg /silent /pdf \"@list\" \"out.pdf\" | WinRg /silent /pt \"report\" \"printer\"");
            return 2;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.Message);
            return 1;
        }
    }

    /// <summary>A PDF with one A4 page per report, showing the report's text lines.</summary>
    static byte[] Pdf(IEnumerable<string> reports) =>
        PdfOfTexts(reports.Select(r => File.ReadAllText(r, Encoding.GetEncoding("ISO-8859-1"))));

    /// <summary>A PDF with one A4 page per text, showing its lines.</summary>
    public static byte[] PdfOfTexts(IEnumerable<string> pages)
    {
        var objects = new List<string> { null, null, "<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>" };
        var kids = new List<int>();
        foreach (string text in pages)
        {
            var content = new StringBuilder("BT /F1 10 Tf 40 800 Td 12 TL\n");
            foreach (string line in text.Replace("\r", "").Split('\n').Take(64))
            {
                string printable = new string(line.Select(c => c < 32 || c > 126 ? ' ' : c).ToArray());
                content.Append('(').Append(printable.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '\n");
            }
            content.Append("ET");
            objects.Add($"<< /Length {content.Length} >>\nstream\n{content}\nendstream");
            objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {objects.Count} 0 R >>");
            kids.Add(objects.Count);
        }
        objects[0] = "<< /Type /Catalog /Pages 2 0 R >>";
        objects[1] = $"<< /Type /Pages /Kids [{string.Join(" ", kids.Select(k => k + " 0 R"))}] /Count {kids.Count} >>";

        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (int i = 0; i < objects.Count; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }
        int xref = pdf.Length;
        pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
        foreach (int offset in offsets)
            pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
        pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.ASCII.GetBytes(pdf.ToString());
    }
}
