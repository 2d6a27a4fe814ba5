/*
 * Runs print commands through the program's print routes and checks what reaches the CUPS queue
 * named by Queue. Reports are served by a local TestWebServer, and the output PDFs are found by
 * the per-test token in their text and counted with pdftotext and pdfinfo. The constructor saves
 * the shared print settings, and Dispose restores them, switches printing back on and stops the
 * web server. PostPrint and Warning post a Commands array, and Warning also collects the
 * PrinterManager.OnError messages. WaitFor polls a condition, PrintedPages waits for output files
 * newer than started, and CellEvent raises grid cell events on the UI thread.
 */
using LocalServiceManager.Forms;
using LocalServiceManager.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LocalServiceManager.Tests
{
    /// <summary>
    /// The print jobs as the web application calls them: the reports come from a local web server
    /// and are printed on the CUPS queue "PDF" (cups-pdf), whose output files are read back.
    /// </summary>
    [Collection("Program")]
    public class PrintTests : IDisposable
    {
        private const string Queue = "PDF";
        private readonly ProgramFixture program;
        private readonly TestWebServer web = new TestWebServer();
        /// <summary>
        /// Two seconds before construction, so output written right at the start still counts;
        /// older files in the output folders are ignored by PrintedPages.
        /// </summary>
        private readonly DateTime started = DateTime.Now.AddSeconds(-2);
        /// <summary>
        /// "lsm" plus ten hex digits, passed to TestFiles.Pdf and searched for in the printed text
        /// so that this test's output can be told apart from other files in the folders.
        /// </summary>
        private readonly string token = "lsm" + Guid.NewGuid().ToString("N").Substring(0, 10);
        private readonly string defaultPrinter;
        private readonly List<RepPrinters> byType;
        private readonly List<RepPrintersByName> byName;

        public PrintTests(ProgramFixture program)
        {
            this.program = program;
            // The lists are kept by reference; the tests assign new lists rather than changing
            // these, so Dispose can put the originals back.
            PrintSettings print = MainForm.SettingsManager.localSettings.printSettings;
            defaultPrinter = print.DefaultPrinter;
            byType = print.ReportPrinters;
            byName = print.ReportPrintersByName;
        }

        public void Dispose()
        {
            PrintSettings print = MainForm.SettingsManager.localSettings.printSettings;
            print.DefaultPrinter = defaultPrinter;
            print.ReportPrinters = byType;
            print.ReportPrintersByName = byName;
            // Printing is switched on unconditionally, undoing the test that disables it.
            MainForm.SettingsManager.appSettings.IsPrintEnabled = true;
            web.Dispose();
        }

        [Fact]
        public void GetWorkStationPrintersListsTheCupsQueues()
        {
            // All three routes list the same queues; for the cups-pdf queue the description equals
            // its name.
            foreach (string route in new[] { "GetWorkStationPrinters", "LSM/GetWorkStationPrinters", "Printers/GetWorkStationPrinters" })
            {
                var printers = JsonConvert.DeserializeObject<List<Printer>>(program.Post(route).Content.ReadAsStringAsync().Result);
                Assert.Contains(printers, p => p.Name == Queue && p.Description == Queue);
            }
        }

        [Fact]
        public void PrintUrlPrintsTheDownloadedPdfOnTheQueue()
        {
            web.Put("report.pdf", TestFiles.Pdf(token, 2), "application/pdf");

            var response = PostPrint(new { Type = "PrintUrl", CommandUrl = web.Url("report.pdf"), CommandDescription = token, PrinterName = Queue });

            Assert.True(response.IsSuccessStatusCode, response.ToString());
            // Exactly one output file, of two pages.
            Assert.Equal(new[] { 2 }, PrintedPages(token, 1));
        }

        [Fact]
        public void InvokeUrlAndPrintGetsTheReportListAndPrintsEachReport()
        {
            // Maps report name Lab to the queue; report b asks for "lab", so the name lookup must
            // ignore case.
            MainForm.SettingsManager.localSettings.printSettings.ReportPrintersByName = new List<RepPrintersByName> { new RepPrintersByName("Lab", Queue) };
            web.Put("a.pdf", TestFiles.Pdf(token, 2), "application/pdf");
            web.Put("b.pdf", TestFiles.Pdf(token, 1), "application/pdf");
            // The second report names no printer: its report name leads to the queue.
            web.Put("reports", JsonConvert.SerializeObject(new object[]
            {
                new { ReportUri = web.Url("a.pdf"), PrinterName = Queue },
                new { ReportUri = web.Url("b.pdf"), ReportName = "lab" },
            }));

            // With no Type, the command URL is read as a JSON list of reports, each downloaded and
            // printed on its own printer.
            var response = PostPrint(new
            {
                CommandUrl = web.Url("reports"), CommandDescription = token, PrinterName = Queue,
                Headers = new[] { new { Name = "X-Caller", Value = token } },
            });

            Assert.True(response.IsSuccessStatusCode, response.ToString());
            // Sorted smallest first: b has one page, a has two.
            Assert.Equal(new[] { 1, 2 }, PrintedPages(token, 2));
            // The X-Caller header must reach both the list request and every PDF download.
            Assert.Equal(token, web.Gets.Single(g => g.Path == "/reports").Headers["X-Caller"]);
            Assert.All(web.Gets.Where(g => g.Path.EndsWith(".pdf")), g => Assert.Equal(token, g.Headers["X-Caller"]));
        }

        [Fact]
        public void RgfReportIsPrintedThroughWinRg()
        {
            // No content type is given; the .rgf file goes through WinRg.exe and is expected to
            // print as one page.
            web.Put("report.rgf", Encoding.ASCII.GetBytes("Report " + token + "\r\nsecond line\r\n"));

            var response = PostPrint(new { Type = "PrintUrl", CommandUrl = web.Url("report.rgf"), PrinterName = Queue });

            Assert.True(response.IsSuccessStatusCode, response.ToString());
            Assert.Equal(new[] { 1 }, PrintedPages(token, 1));

            // Without WinRg nothing is printed: the report is left in error.
            string winRg = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WinRg.exe");
            var notifications = new System.Collections.Concurrent.ConcurrentQueue<string>();
            PrinterForm.NotificationHandler notified = (s, title, message, icon) => notifications.Enqueue(title + ": " + message);
            MainForm.PrinterManager.Notification += notified;
            // Renaming WinRg.exe takes it away; the finally block renames it back and
            // unsubscribes, so later tests see the program as before.
            File.Move(winRg, winRg + ".off");
            try
            {
                PostPrint(new { Type = "PrintUrl", CommandUrl = web.Url("report.rgf"), PrinterName = Queue });
                WaitFor(() => notifications.Contains("Printing: Some documents could not be printed: see the print queue."), "error notification");
            }
            finally
            {
                File.Move(winRg + ".off", winRg);
                MainForm.PrinterManager.Notification -= notified;
            }
        }

        [Fact]
        public void LongPdfIsPrintedInBatchesOfTenPages()
        {
            web.Put("long.pdf", TestFiles.Pdf(token, 12), "application/pdf");

            PostPrint(new { Type = "PrintUrl", CommandUrl = web.Url("long.pdf"), CommandDescription = token, PrinterName = Queue });

            // Twelve pages in batches of ten make two output files, of 10 and 2 pages, listed as
            // [2, 10].
            Assert.Equal(new[] { 2, 10 }, PrintedPages(token, 2));
        }

        [Fact]
        public void PrinterIsChosenByNameThenReportNameThenTypeThenDefault()
        {
            // None of these queues exists, so each warning names the printer that was chosen:
            // PrinterName first, then the report name (matched ignoring case, so LAB finds Lab),
            // then the document type (referto finds Referto), then the default.
            PrintSettings print = MainForm.SettingsManager.localSettings.printSettings;
            print.DefaultPrinter = "DefaultQueue";
            print.ReportPrinters = new List<RepPrinters> { new RepPrinters("Other", "OtherQueue"), new RepPrinters("Referto", "TypeQueue") };
            print.ReportPrintersByName = new List<RepPrintersByName> { new RepPrintersByName("Lab", "NameQueue") };

            Assert.Equal("Printer GivenQueue is not installed.", Warning(new { PrinterName = "GivenQueue", ReportName = "Lab", DocumentType = "Referto" }));
            Assert.Equal("Printer NameQueue is not installed.", Warning(new { ReportName = "LAB", DocumentType = "Referto" }));
            Assert.Equal("Printer TypeQueue is not installed.", Warning(new { ReportName = "Other", DocumentType = "referto" }));
            Assert.Equal("Printer DefaultQueue is not installed.", Warning(new { ReportName = "Other", DocumentType = "Letter" }));
        }

        [Fact]
        public void CommandWithoutPrinterAnswersNoPrintToRunAndWarns()
        {
            PrintSettings print = MainForm.SettingsManager.localSettings.printSettings;
            print.DefaultPrinter = null;
            print.ReportPrinters = new List<RepPrinters>();
            print.ReportPrintersByName = new List<RepPrintersByName>();

            // With nothing configured, each missing source has its own message; a bare CommandUrl
            // gives the generic one.
            Assert.Equal("Printer Missing is not installed.", Warning(new { PrinterName = "Missing" }));
            Assert.Equal("No printer is set for report Lab.", Warning(new { ReportName = "Lab", DocumentType = "Referto" }));
            Assert.Equal("No printer is set for document type Referto.", Warning(new { DocumentType = "Referto" }));
            Assert.Equal("No printer is set.", Warning(new { CommandUrl = web.Url("reports") }));

            // One command with a printer is enough for the call to succeed; the first failure is still shown.
            web.Put("report.pdf", TestFiles.Pdf(token, 1), "application/pdf");
            // One good command makes the call succeed; since Warning expects a single message,
            // only the first of the two failures is reported.
            string warning = Warning(new object[]
            {
                new { Type = "PrintUrl", CommandUrl = web.Url("report.pdf"), CommandDescription = token, PrinterName = Queue },
                new { PrinterName = "Missing" },
                new { PrinterName = "Missing2" },
            }, accepted: true);
            Assert.Equal("Printer Missing is not installed.", warning);
            Assert.Equal(new[] { 1 }, PrintedPages(token, 1));
        }

        [Fact]
        public void QueueScreenShowsTheErrorRowAndItsDetails()
        {
            var notifications = new System.Collections.Concurrent.ConcurrentQueue<string>();
            PrinterForm.NotificationHandler notified = (s, title, message, icon) => notifications.Enqueue(title + ": " + message);
            MainForm.PrinterManager.Notification += notified;
            try
            {
                // missing.pdf was never put on the server, so the download fails with 404 and the
                // job ends in error.
                PostPrint(new { Type = "PrintUrl", CommandUrl = web.Url("missing.pdf"), CommandDescription = token, PrinterName = Queue, ReportName = "Lab", DocumentType = "Referto" });

                // The tray menu item's handler, on the UI thread.
                MainForm main = Application.OpenForms.OfType<MainForm>().Single();
                // mnuPrint_Click is private, so it is found by reflection; BeginInvoke runs it on
                // the UI thread without waiting for it.
                MethodInfo menuItem = typeof(MainForm).GetMethod("mnuPrint_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                main.BeginInvoke(new Action(() => menuItem.Invoke(main, new object[] { null, EventArgs.Empty })));
                PrinterForm queue = Ui.WaitForForm<PrinterForm>();
                var grid = (DataGridView)Ui.Find(queue, "reportsGridView");
                // WaitFor treats 0 as not found, so the index is shifted up by one while waiting
                // and shifted back afterwards; for example, a match at row 0 yields 1, then 0.
                int row = WaitFor(() => Ui.On(queue, () => grid.Rows.Cast<DataGridViewRow>()
                    .Where(r => r.DataBoundItem is GeneratedReport g && g.Description == token && g.State == GeneratedReport.stateEnum.error)
                    .Select(r => r.Index + 1).FirstOrDefault()), "an error row") - 1;
                Assert.Equal("error", Ui.On(queue, () => grid.Rows[row].Cells["State"].FormattedValue as string));
                WaitFor(() => notifications.Contains("Printing: Some documents could not be printed: see the print queue."), "error notification");

                // A click on the description does nothing, a click on the state opens the details.
                CellEvent(queue, grid, "OnCellClick", "Description", row);
                Assert.False(Ui.On(queue, () => Application.OpenForms.OfType<PrintItemDetails>().Any()));
                CellEvent(queue, grid, "OnCellClick", "State", row);
                var details = Ui.WaitForForm<PrintItemDetails>();
                // The type label joins report name and document type with " - ".
                Assert.Equal("Lab - Referto", Ui.On(details, () => Ui.Find(details, "lblType").Text));
                Assert.Equal(token, Ui.On(details, () => Ui.Find(details, "lblDescription").Text));
                Assert.Equal(web.Url("missing.pdf"), Ui.On(details, () => Ui.Find(details, "lblUrl").Text));
                Assert.Contains("404", Ui.On(details, () => Ui.Find(details, "lblErrorMessage").Text));
                Assert.Contains("WebException", Ui.On(details, () => Ui.Find(details, "lblErrorDeteils").Text));
                Ui.On(details, details.Close);

                // A double-click anywhere on the row opens them too.
                CellEvent(queue, grid, "OnCellDoubleClick", "Description", row);
                details = Ui.WaitForForm<PrintItemDetails>();
                Ui.On(details, details.Close);

                // The context menu clears the rows in error.
                Ui.On(queue, () => grid.ContextMenuStrip.Items["pulisciToolStripMenuItem"].PerformClick());
                Assert.DoesNotContain(Ui.On(queue, () => grid.Rows.Cast<DataGridViewRow>().ToList()), r => r.DataBoundItem is GeneratedReport g && g.State == GeneratedReport.stateEnum.error);
                Ui.On(queue, queue.Close);

                // Once the window is closed, print jobs are still taken.
                web.Put("report.pdf", TestFiles.Pdf(token, 1), "application/pdf");
                Assert.True(PostPrint(new { Type = "PrintUrl", CommandUrl = web.Url("report.pdf"), PrinterName = Queue }).IsSuccessStatusCode);
                Assert.Equal(new[] { 1 }, PrintedPages(token, 1));
            }
            finally
            {
                MainForm.PrinterManager.Notification -= notified;
            }
        }

        [Fact]
        public void DisabledPrintingShowsAMessageAndPrintsNothing()
        {
            // Both the print route and the printer list show the message box and still answer
            // success; the POST stays pending until the box is answered.
            MainForm.SettingsManager.appSettings.IsPrintEnabled = false;
            web.Put("report.pdf", TestFiles.Pdf(token, 1), "application/pdf");

            foreach (string route in new[] { "Print", "GetWorkStationPrinters" })
            {
                string body = JsonConvert.SerializeObject(new { Commands = new[] { new { Type = "PrintUrl", CommandUrl = web.Url("report.pdf"), PrinterName = Queue } } });
                var post = program.Client.PostAsync(route, new StringContent(body, Encoding.UTF8, "application/json"));
                Assert.Equal("Printing is not enabled. Please, check your settings.", Ui.AnswerMessageBox());
                Assert.True(post.Result.IsSuccessStatusCode);
            }
            // After three seconds no download must have been made, so nothing was queued for
            // printing.
            Thread.Sleep(3000);
            Assert.Empty(web.Gets);
        }

        private HttpResponseMessage PostPrint(params object[] commands) =>
            program.Post("Printers/Print", JsonConvert.SerializeObject(new { Commands = commands }));

        /// <summary>Posts the commands and returns the warning the tray shows for them.</summary>
        private string Warning(object commands, bool accepted = false)
        {
            var warnings = new List<string>();
            EventHandler<ErrorEventArgs> onError = (s, e) => warnings.Add(e.Message);
            MainForm.PrinterManager.OnError += onError;
            try
            {
                // A single command is wrapped in an array; an object[] is sent as the command list
                // as it is.
                var response = PostPrint(commands as object[] ?? new[] { commands });
                Assert.Equal(accepted, response.IsSuccessStatusCode);
                if (!accepted)
                {
                    // A call with no runnable command answers 500 with "No print to run" in its
                    // body.
                    Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
                    Assert.Contains("No print to run", response.Content.ReadAsStringAsync().Result);
                }
                // Exactly one warning must have been raised by the time the response is read.
                return warnings.Single();
            }
            finally
            {
                MainForm.PrinterManager.OnError -= onError;
            }
        }

        private static void CellEvent(Form form, DataGridView grid, string method, string column, int row)
        {
            // Looks up the protected DataGridView handler by name and parameter type, then raises
            // it with the cell of the named column and row.
            MethodInfo raise = typeof(DataGridView).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(DataGridViewCellEventArgs) }, null);
            // Not waited for: the details open as a modal dialog.
            form.BeginInvoke(new Action(() => raise.Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns[column].Index, row) })));
            // An empty call on the form's thread is queued behind the event, so the caller goes on
            // only after that event has been dispatched.
            Ui.On(form, () => { });
        }

        /// <summary>
        /// Polls every 250 ms for up to 60 s and returns the first value that is not the type's
        /// default, so false, 0 and null mean not ready; otherwise it throws a TimeoutException
        /// naming what was awaited.
        /// </summary>
        private static T WaitFor<T>(Func<T> value, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            for (T v = value(); DateTime.Now < end; v = value())
            {
                if (!EqualityComparer<T>.Default.Equals(v, default(T)))
                    return v;
                Thread.Sleep(250);
            }
            throw new TimeoutException("No " + what + ".");
        }

        /// <summary>
        /// Waits for the given number of cups-pdf output files holding the token in their text and
        /// returns their page counts, smallest first.
        /// </summary>
        private List<int> PrintedPages(string text, int files)
        {
            // Both cups-pdf output folders are scanned: the PDF folder in the user's home and the
            // anonymous spool folder.
            string[] folders = { Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"), "/var/spool/cups-pdf/ANONYMOUS" };
            var read = new HashSet<string>();
            var pages = new List<int>();
            WaitFor(() =>
            {
                foreach (string file in folders.Where(Directory.Exists).SelectMany(f => Directory.GetFiles(f, "*.pdf")))
                {
                    // Files already read or older than started are skipped; a file pdftotext
                    // cannot read yet is not marked read, so it is tried again on the next poll.
                    if (read.Contains(file) || File.GetLastWriteTime(file) < started || !Run("pdftotext", "\"" + file + "\" -", out string content))
                        continue;
                    // Files without the token are marked read here and never counted.
                    read.Add(file);
                    // pdfinfo prints a line such as "Pages:   2"; the text after the six-character
                    // label is trimmed and parsed, giving 2.
                    if (content.Contains(text) && Run("pdfinfo", "\"" + file + "\"", out string info))
                        pages.Add(int.Parse(info.Split('\n').First(l => l.StartsWith("Pages:")).Substring(6).Trim()));
                }
                return pages.Count >= files;
            }, files + " printed files with " + text);
            Thread.Sleep(2000);
            return pages.OrderBy(p => p).ToList();
        }

        private static bool Run(string program, string arguments, out string output)
        {
            var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit, so a full output pipe
                // cannot block the child while the test waits for it to exit.
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Only an exit code of 0 counts as success; the output is still returned
                // otherwise.
                return process.ExitCode == 0;
            }
        }
    }
}
