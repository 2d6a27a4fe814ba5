/*
 * Drives the settings dialog as a user would. Each test opens it from the tray menu, edits
 * controls on the UI thread through the Ui helpers, and answers the message boxes that Save and
 * Cancel raise. It then checks both the XML that LocalSettings reads back from disk and what a
 * reopened dialog shows. KeepingSettings wraps every test so the local settings file, the
 * in-memory localSettings and the report types are put back even when an assertion throws, because
 * the dialog object is shared through MainForm.SettingsManager. Every open must end with Close,
 * which answers the leave-without-saving question and waits for the window to hide.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;

namespace LocalServiceManager.Tests
{
    /// <summary>
    /// The "Program" collection keeps these tests from running alongside other tests that drive the
    /// same running program and its single settings dialog.
    /// </summary>
    [Collection("Program")]
    public class SettingsTests
    {
        /// <summary>
        /// Expected message texts come from the form's own resources, so the asserts compare with
        /// whatever string the dialog itself would load rather than a hard-coded text.
        /// </summary>
        private static readonly ResourceManager Strings = new ResourceManager("LocalServiceManager.SettingsForm", typeof(SettingsForm).Assembly);
        /// <summary>
        /// KeepingSettings snapshots this file's text before each test and writes it back
        /// afterwards.
        /// </summary>
        private static readonly string LocalFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LocalServiceLocalSettings.xml");

        /// <summary>
        /// The fixture is taken only so xUnit has the program running before these tests; it is not
        /// kept.
        /// </summary>
        public SettingsTests(ProgramFixture program) { }

        /// <summary>Opens the settings from the tray menu's Settings item, on the UI thread.</summary>
        private static SettingsForm OpenFromTray()
        {
            // The Settings item is found by its text; First throws if the tray menu has no such
            // item.
            MenuItem item = MainForm.m_menu.MenuItems.Cast<MenuItem>().First(i => i.Text == "Settings");
            // The click is posted to the main form's thread with BeginInvoke so this thread is not
            // blocked while the dialog opens; it then waits for the form to appear.
            Application.OpenForms.OfType<MainForm>().First().BeginInvoke(new Action(item.PerformClick));
            return Ui.WaitForForm<SettingsForm>();
        }

        /// <summary>Clicks a button that answers with a message box and returns the box's text.</summary>
        private static string ClickAndAnswer(Form form, string button, DialogResult answer = DialogResult.OK)
        {
            // BeginInvoke rather than Invoke, because the click raises a modal message box that
            // would hold the call until answered; this thread must stay free to answer it.
            form.BeginInvoke(new Action(() => Ui.Click(form, button)));
            return Ui.AnswerMessageBox(answer);
        }

        private static void Close(Form form)
        {
            // Cancel always asks before leaving; the default OK answer confirms leaving without
            // saving.
            Assert.Equal(Strings.GetString("ExitNoSave"), ClickAndAnswer(form, "btnCancel"));
            // Once closed the dialog has no window handle any more, so it is only looked at.
            for (int i = 0; i < 100 && form.Visible; i++)
                Thread.Sleep(100);
            // The loop polls up to 100 times at 100 ms, about ten seconds, before this assert
            // decides.
            Assert.False(form.Visible);
        }

        /// <summary>
        /// The cast throws if the control found under that name is of another type.
        /// </summary>
        private static T Get<T>(Form form, string name) where T : Control => (T)Ui.Find(form, name);

        /// <summary>
        /// The tab is selected on the UI thread before its controls are touched, as a user would
        /// do.
        /// </summary>
        private static void ShowTab(Form form, string page) =>
            Ui.On(form, () => Get<TabControl>(form, "tabControl").SelectedTab = Get<TabPage>(form, page));

        /// <summary>Runs a test with the local settings file and objects put back afterwards.</summary>
        private static void KeepingSettings(Action test)
        {
            // The dialog is the same instance each time it is opened, so anything a test leaves in
            // it would reach later tests.
            SettingsForm settings = MainForm.SettingsManager;
            // ReadAllText throws if the file is absent, so every wrapped test needs the local
            // settings file to exist beforehand.
            string saved = File.ReadAllText(LocalFile);
            // The list reference itself is kept; tests assign a new list rather than changing this
            // one, so putting the reference back restores it.
            List<CD> reportTypes = settings.appSettings.ReportTypes;
            try
            {
                test();
            }
            finally
            {
                File.WriteAllText(LocalFile, saved);
                // Reloading from the restored file brings the in-memory settings back in step with
                // the file.
                settings.localSettings = LocalSettings.ReadConfiguration(true);
                settings.appSettings.ReportTypes = reportTypes;
            }
        }

        [Fact]
        public void SaveWritesTheLocalSettingsAndReopeningShowsThem() => KeepingSettings(() =>
        {
            // Two report types give the printer grid two rows: row 0 is REF and row 1 is PRE.
            MainForm.SettingsManager.appSettings.ReportTypes = new List<CD> { new CD("REF", "Report"), new CD("PRE", "Prescription") };
            // The first installed printer is used, so this test needs at least one printer on the
            // machine.
            string printer = PrinterSettings.InstalledPrinters[0];

            // Each value is changed on its own tab, as a user does; the screen is left on the last one.
            SettingsForm form = OpenFromTray();
            ShowTab(form, "Print");
            Ui.On(form, () =>
            {
                Get<RadDropDownList>(form, "printersDropDown").Text = printer;
                Get<RadTextBox>(form, "winrgTextbox").Text = "45";
                // Index 2 of the scaling list is expected to be saved as Fif and shown again as
                // "Fit".
                Get<RadDropDownList>(form, "cmbPdfScaling").SelectedIndex = 2;
                // Only the PRE row gets a printer; the REF row stays empty, which is saved as
                // "REF=" and reopened as a null cell.
                Get<RadGridView>(form, "radGridView1").Rows[1].Cells["PrintersColumn"].Value = printer;
            });
            ShowTab(form, "Siss");
            Ui.On(form, () => Get<TextBox>(form, "txtUrlSiss").Text = "http://localhost:1/siss");
            ShowTab(form, "Fingerprint");
            // Checking "ansx" is expected to save exactly one finger, the left ring finger.
            Ui.On(form, () => Get<CheckBox>(form, "ansx").Checked = true);
            Assert.Equal(Strings.GetString("ValuesSaved"), ClickAndAnswer(form, "btnSave"));
            // Cancel asks first: answering Cancel keeps the screen open.
            Assert.Equal(Strings.GetString("ExitNoSave"), ClickAndAnswer(form, "btnCancel", DialogResult.Cancel));
            // Visible is read on the UI thread through Ui.On.
            Assert.True(Ui.On(form, () => form.Visible));
            Close(form);

            // The file is read from disk, apart from the dialog, to show that Save really wrote
            // it.
            LocalSettings written = LocalSettings.ReadConfiguration(true);
            Assert.Equal(printer, written.printSettings.DefaultPrinter);
            Assert.Equal(45, written.printSettings.WinrgTimeOut);
            Assert.Equal(PrintSettings.PDFPageScalingMode.Fif, written.printSettings.PdfPageScaling);
            Assert.Equal(new[] { "REF=", "PRE=" + printer }, written.printSettings.ReportPrinters.Select(p => p.ReportType + "=" + p.PrinterName));
            Assert.Equal("http://localhost:1/siss", written.sissSettings.Url);
            Assert.Equal(new[] { "ring left" }, written.fingerprintSettings.fingers.Select(f => f.finger + " " + f.hand));

            form = OpenFromTray();
            ShowTab(form, "Print");
            // The values are gathered in one UI-thread call and compared only after Close, so a
            // failing assert cannot leave the dialog open for the next test.
            object[] print = Ui.On(form, () => new object[]
            {
                Get<RadDropDownList>(form, "printersDropDown").Text,
                Get<RadTextBox>(form, "winrgTextbox").Text,
                Get<RadDropDownList>(form, "cmbPdfScaling").Text,
                Get<RadGridView>(form, "radGridView1").Rows[0].Cells["PrintersColumn"].Value,
                Get<RadGridView>(form, "radGridView1").Rows[1].Cells["PrintersColumn"].Value,
            });
            ShowTab(form, "Siss");
            string url = Ui.On(form, () => Get<TextBox>(form, "txtUrlSiss").Text);
            ShowTab(form, "Fingerprint");
            bool ring = Ui.On(form, () => Get<CheckBox>(form, "ansx").Checked);
            // The box is unchecked and the dialog is then closed without saving, so the change is
            // discarded.
            Ui.On(form, () => Get<CheckBox>(form, "ansx").Checked = false);
            Close(form);
            Assert.Equal(new object[] { printer, "45", "Fit", null, printer }, print);
            Assert.Equal("http://localhost:1/siss", url);
            Assert.True(ring);
        });

        [Fact]
        public void SaveWithATextInANumberFieldWritesNothingAndSaysWhy() => KeepingSettings(() =>
        {
            // The common settings file's last write time is taken before the save and compared
            // after it, showing that the failed save did not rewrite it.
            string common = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LocalServiceCommonSettings.xml");
            DateTime written = File.GetLastWriteTimeUtc(common);
            SettingsForm form = OpenFromTray();
            ShowTab(form, "Print");
            Ui.On(form, () => Get<RadTextBox>(form, "winrgTextbox").Text = "ten");
            // The box shows the parse error's own message, the one .NET gives when "ten" is read
            // as a whole number.
            Assert.Equal("Input string was not in a correct format.", ClickAndAnswer(form, "btnSave"));
            Close(form);
            Assert.Equal(written, File.GetLastWriteTimeUtc(common));
        });

        [Fact]
        public void TestScanShowsThePageOfTheChosenScanner() => KeepingSettings(() =>
        {
            // A blank 120 by 80 PNG is written to the temp folder, and LSM_SCANNER_IMAGE points
            // the program at it; the scan result must have that size.
            string page = Path.Combine(Path.GetTempPath(), "settings-scan.png");
            using (var bitmap = new Bitmap(120, 80))
                bitmap.Save(page, ImageFormat.Png);
            Environment.SetEnvironmentVariable("LSM_SCANNER_IMAGE", page);
            try
            {
                SettingsForm form = OpenFromTray();
                ShowTab(form, "Scanner");
                Size shown = Ui.On(form, () =>
                {
                    // The first scanner in the list is picked, and the button is clicked within
                    // the same UI-thread call, so the picture box is read right after the test
                    // scan has run.
                    Get<RadDropDownList>(form, "scannerDropDown").SelectedIndex = 0;
                    Get<RadButton>(form, "radButton1").PerformClick();
                    return Get<PictureBox>(form, "testPictureBox").Image.Size;
                });
                Close(form);
                Assert.Equal(new Size(120, 80), shown);
            }
            finally
            {
                // Cleared in finally, so later tests see no scanner image even if an assert
                // failed.
                Environment.SetEnvironmentVariable("LSM_SCANNER_IMAGE", null);
                File.Delete(page);
            }
        });

        [Fact]
        public void SavingTheFingerprintSwitchAddsAndRemovesTheTrayEntry() => KeepingSettings(() =>
        {
            // The loop first saves the opposite of the current value and then the current value,
            // so the second save puts the setting back as it was.
            bool enabled = MainForm.SettingsManager.localSettings.fingerprintSettings.enabledOnStation;
            SettingsForm form = OpenFromTray();
            foreach (bool on in new[] { !enabled, enabled })
            {
                Ui.On(form, () => Get<CheckBox>(form, "enableCheckBox").Checked = on);
                Assert.Equal(Strings.GetString("ValuesSaved"), ClickAndAnswer(form, "btnSave"));
                // Saving alone adds or removes the tray menu's Fingerprint entry, with no restart.
                Assert.Equal(on, MainForm.m_menu.MenuItems.ContainsKey("Fingerprint"));
                // The switch is also read back from the file on disk.
                Assert.Equal(on, LocalSettings.ReadConfiguration(true).fingerprintSettings.enabledOnStation);
            }
            Close(form);
        });
    }
}
