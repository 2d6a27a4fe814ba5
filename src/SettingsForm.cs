/*
 * A settings window reads three configuration objects (application feature flags, common settings
 * and per-scope local settings), shows them across one tab per enabled feature, and writes them
 * back when Save is clicked. Loading runs loadSettings, then displaySavedSettings, which fills the
 * update-manager controls and then initUIBySettings, which removes the tabs of disabled features
 * and calls one display method per remaining tab. Saving runs the matching fill methods in the
 * same feature order to copy control values into localSettings, then writes the update-manager
 * config, the common settings and the local settings. applyTlsSettings runs after both load and
 * save and changes the process-wide TLS protocol. Several tabs also have test actions (fingerprint
 * service ping, scanner acquire, smart-card sign, SISS card read, graphometric sign) that use the
 * values on screen, not the saved ones.
 */
using LocalServiceManager.BiometricService;
using LocalServiceManager.Models;
using Microsoft.Win32;
using Saraff.Twain;
using SignHelper.Graphometric;
using SignHelper.NET4;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography.X509Certificates;
using System.Printing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using log4net;

namespace LocalServiceManager
{
    /// <summary>
    /// SettingsForm
    /// </summary>
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Holds AllUsers, which chooses whether localSettings is read from and written to the
        /// all-users or the current-user scope, and EnableUpdateManager.
        /// </summary>
        public CommonSettings commonSettings; 
        /// <summary>
        /// Per-scope feature settings; the display methods read it into the controls and the fill
        /// methods overwrite its members from the controls.
        /// </summary>
        public LocalSettings localSettings;


        /// <summary>
        /// Source names in TWAIN order, so an item's index in scannerDropDown is also its TWAIN
        /// source index.
        /// </summary>
        public List<string> _scannerList;

        /// <summary>
        /// Installed printer names shared by every GridData row.
        /// </summary>
        private List<string> printersList;
        /// <summary>
        /// A second list with the same printer names, bound only to printersDropDown, so the
        /// default-printer list and the grid rows do not share one list object.
        /// </summary>
        private List<string> newPrintersList {
            get;
            set;
        }

        /// <summary>
        /// Feature flags and report types; initUIBySettings and fillLocalSettings both check the
        /// same flags, so a hidden tab's settings are never filled from its controls.
        /// </summary>
        public AppSettings appSettings {
            get;
            set;
        }

        /// <summary>
        /// Rows bound to radGridView1, one per report type in appSettings.ReportTypes, in that
        /// order.
        /// </summary>
        private List<GridData> data;

        /// <summary>
        /// Looks up localized message and label strings by key from the SettingsForm resources.
        /// </summary>
        ResourceManager LocalResourceManager;

        /// <summary>
        /// Rebuilt on each save by fillFingers and then handed to localSettings.
        /// </summary>
        private List<Fingers> selectedFingers;

        /// <summary>
        /// All errors and TLS debug messages go to the logger named "LSM".
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("LSM");

        /// <summary>
        /// One TWAIN session kept for the form's lifetime; displayScannerSettings opens its source
        /// manager and btnTestScanner_Click acquires from it.
        /// </summary>
        public Twain32 _twain {
            get; set;
        }

        /// <summary>
        /// Construction order matters: the grid columns must exist before loadSettings fills grid
        /// cells by column name, and the resource manager must exist before GetVersion and the
        /// display methods look up strings.
        /// </summary>
        public SettingsForm()
        {
            InitializeComponent();
            LocalResourceManager = new ResourceManager("LocalServiceManager.SettingsForm", Assembly.GetExecutingAssembly());
            this._twain = new Twain32();
            // Acquired images arrive through this event, not as the result of Acquire.
            _twain.AcquireCompleted += new EventHandler(_twain_AcquireCompleted);
            GenerateColumns();
            // Reads all settings, fills every visible tab and applies TLS, all before the form is
            // shown.
            loadSettings();
            GetVersion(); 
            // Load runs displaySavedSettings a second time, so the controls are filled again once
            // the handle exists.
            this.Load += new EventHandler(SettingsForm_Load);
            this.tabControl.Selected += new TabControlEventHandler(tabControl_Selected);
        }

        private void SettingsForm_Load(Object sender, EventArgs e) {
            displaySavedSettings();
        }

        // Gestisco la nascita di tab di pagina
        private void tabControl_Selected(object sender, TabControlEventArgs e) {
            // Nessuna firma selezionata e neanche letta
            if (e.TabPage == this.FirmaDigitale) {
                // Entering the digital-sign tab always clears the PIN and file fields and disables
                // the test panel, so a card has to be read again before each test.
                this.enableSignTest(false);
            }                           
        }

        /// <summary>
        /// Builds the version label from the file version of the running assembly; on any failure
        /// the label is left empty and the error is logged.
        /// </summary>
        private void GetVersion()
        {
            try
            {
                string version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
                lblVersion.Text = LocalResourceManager.GetString("Version") + " "
                    + version;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                lblVersion.Text = "";
            }
        }

        /// <summary>
        /// Rebuilds the finger list from the ten check boxes in a fixed order: little, ring,
        /// middle, index, thumb, left before right for each. For example, with migsx and poldx
        /// checked the list is [little/left, thumb/right]; with none checked it is empty and
        /// replaces whatever was stored before.
        /// </summary>
        private void fillFingers() {

            selectedFingers = new List<Fingers>();

            if (migsx.Checked) 
            {
                selectedFingers.Add(new Fingers(FingersEnum.little, HandsEnum.left));
            }

            if (migdx.Checked)
            {
                selectedFingers.Add(new Fingers(FingersEnum.little, HandsEnum.right));
            }

            if (ansx.Checked)
            {
                selectedFingers.Add(new Fingers(FingersEnum.ring, HandsEnum.left));
            }

            if (andx.Checked)
            {
                selectedFingers.Add(new Fingers(FingersEnum.ring, HandsEnum.right));
            }

            if (medsx.Checked)
            {
                selectedFingers.Add(new Fingers(FingersEnum.middle, HandsEnum.left));
            }

            if (meddx.Checked)
            {
                selectedFingers.Add(new Fingers(FingersEnum.middle, HandsEnum.right));
            }

            if (indsx.Checked)
            {
                selectedFingers.Add(new Fingers(FingersEnum.index, HandsEnum.left));
            }

            if (inddx.Checked)
            {
                selectedFingers.Add(new Fingers(FingersEnum.index, HandsEnum.right));
            }

            if (polsx.Checked)
            {
                selectedFingers.Add(new Fingers(FingersEnum.thumb, HandsEnum.left));
            }

            if (poldx.Checked)
            {
                selectedFingers.Add(new Fingers(FingersEnum.thumb, HandsEnum.right));
            }

            // The list is replaced, not merged, so an unchecked finger drops out of the saved
            // settings.
            localSettings.fingerprintSettings.fingers = selectedFingers;
        }

        /// <summary>
        /// Copies the fingerprint tab into localSettings and also adds or removes the "Fingerprint"
        /// item on MainForm's static menu right away, before any file is written.
        /// </summary>
        private void fillFingerprintSettings()
        {

            if (enableCheckBox.Checked)
            {
                localSettings.fingerprintSettings.enabledOnStation = true;
                // The key check keeps a second save with the box still checked from adding a
                // duplicate menu item.
                if (!MainForm.m_menu.MenuItems.ContainsKey("Fingerprint"))
                {
                    MenuItem m = new MenuItem();
                    m.Text = "Fingerprint";
                    m.Click += new EventHandler(MainForm.mnuFinger_Click);
                    m.Name = "Fingerprint";
                    MainForm.m_menu.MenuItems.Add(m);
                }
            }
            else
            {
                localSettings.fingerprintSettings.enabledOnStation = false;
                if (MainForm.m_menu.MenuItems.ContainsKey("Fingerprint"))
                {
                    MainForm.m_menu.MenuItems.RemoveByKey("Fingerprint");
                }
            }

            // The URL is stored exactly as typed; testButton_Click tests the same box, so a test
            // may use a value that has not been saved.
            localSettings.fingerprintSettings.serviceUrl = urlTextBox.Text;
            
            fillFingers();
        }

        /// <summary>
        /// Rebuilds ReportPrinters with one entry per grid row in row order, pairing the hidden
        /// report key with the chosen printer.
        /// </summary>
        private void fillPrinterSettings()
        {
            localSettings.printSettings.ReportPrinters = new List<RepPrinters>();
            foreach (GridViewRowInfo gridRow in radGridView1.Rows) {
                if (gridRow.Cells["PrintersColumn"].Value != null)
                {
                    // The key comes from the hidden column bound to GridData.key, so every row
                    // carries the key of its report type even though the user never sees it.
                    localSettings.printSettings.ReportPrinters.Add(new RepPrinters(gridRow.Cells["HiddenColumnKey"].Value.ToString(), gridRow.Cells["PrintersColumn"].Value.ToString()));
                }
                else {
                    // A row with no printer chosen is still stored, with a null printer name, so
                    // positions in the list stay in step with the grid rows.
                    localSettings.printSettings.ReportPrinters.Add(new RepPrinters(gridRow.Cells["HiddenColumnKey"].Value.ToString(), null));
                }
            }
            // int.Parse throws FormatException on empty or non-numeric text, which aborts the
            // whole save through the catch in saveButton_Click.
            localSettings.printSettings.WinrgTimeOut = int.Parse(winrgTextbox.Text);
            localSettings.printSettings.DefaultPrinter = printersDropDown.Text;
            // The cast relies on the item order None, Reduce, Fit set in InitializeComponent
            // matching the enum values 0, 1, 2; with nothing selected, -1 is cast as is.
            localSettings.printSettings.PdfPageScaling = (PrintSettings.PDFPageScalingMode)cmbPdfScaling.SelectedIndex;
        }

        /// <summary>
        /// Stores the display text of the dropdown, which displayScannerSettings later matches
        /// against TWAIN product names.
        /// </summary>
        private void fillScannerSettings()
        {
            localSettings.scannerSettings.DefaultScanner = scannerDropDown.Text;
        }

        private void fillSissSettings()
        {
            localSettings.sissSettings.Url = txtUrlSiss.Text;
            localSettings.sissSettings.SisswayUrl = txtUrlSissway.Text;
            // The control allows 1 to 60000, and ToInt32 drops any fractional part, so a stored
            // value of 0 is not reachable through this field.
            localSettings.sissSettings.TimeoutInSeconds = decimal.ToInt32(txtSISSTimeout.Value);
        }

        /// <summary>
        /// All five number fields are parsed before anything is assigned, so a non-integer in any
        /// of them throws before signSettings changes, and the message becomes the warning shown by
        /// saveButton_Click.
        /// </summary>
        private void fillSignSettings()
        {

            int posX;
            if (!int.TryParse(this.txtSignX.Text, out posX))
            {
                throw new Exception("PoxX should be integer");
            }

            int posY;
            if (!int.TryParse(this.txtSignY.Text, out posY))
            {
                throw new Exception("PoxY should be integer");
            }

            int width;
            if (!int.TryParse(this.txtSignW.Text, out width))
            {
                throw new Exception("Width should be integer");
            }

            int height;
            if (!int.TryParse(this.txtSignH.Text, out height))
            {
                throw new Exception("Height should be integer");
            }

            int posPage;
            if (!int.TryParse(this.txtSignPage.Text, out posPage))
            {
                throw new Exception("Page should be integer");
            }

            // Stored settings can lack a sign section; it is created here so the assignments below
            // always have a target.
            if (localSettings.signSettings == null)
                localSettings.signSettings = new SignSettings();

            localSettings.signSettings.SignVisible = this.cbFirmaVisibile.Checked;
            localSettings.signSettings.Left = posX;
            localSettings.signSettings.Top = posY;
            localSettings.signSettings.Width = width;
            localSettings.signSettings.Height = height;

            localSettings.signSettings.FlagCF = this.cbSignShowCF.Checked;
            localSettings.signSettings.FlagCN = this.cbSignShowCN.Checked;
            localSettings.signSettings.FlagEMail = this.cbSignShowEMail.Checked;
            localSettings.signSettings.FlagIssue = this.cbSignShowIssuer.Checked;
            localSettings.signSettings.FlagReportId = this.cbSignShowReport.Checked;
            localSettings.signSettings.FlagRole = this.cbSignShowRole.Checked;
            localSettings.signSettings.FlagTime = this.cbSignShowTime.Checked;
            localSettings.signSettings.FlagValid = this.cbSignShowValid.Checked;
            localSettings.signSettings.Page = posPage;

            localSettings.signSettings.Reason = this.txtSignReason.Text;
        }

        #region Graphometric Sign
        /// <summary>
        /// When graphometric signing is enabled, the save is refused if no device model is
        /// selected. Otherwise the device type, model and reader are stored, and the fixed position
        /// is stored only when cbGraphoSignFixed is checked.
        /// </summary>
        private void fillGraphoSettings(){
            if(appSettings.IsGraphometricSignEnabled){
                if(this.GraphoDeviceModelDropDown.SelectedIndex < 0){
                    throw new Exception("Please select device model");
                }
            }

            // Index 0 is "Tablet PC" as added by displayGraphoSettings; any other index, including
            // -1, stores false.
            localSettings.graphometricSettings.IsTabletPC = graphoDeviceTypeDropDown.SelectedIndex == 0;

            // Stores the position in the model list, not a name. Each device type has its own list
            // and both start with "Unknown", so the same number names different models under the
            // two types.
            localSettings.graphometricSettings.Model = GraphoDeviceModelDropDown.SelectedIndex;


            // With the box checked, int.Parse throws on any empty or non-numeric field, and the
            // save is aborted.
            if (this.cbGraphoSignFixed.Checked)
            {
                localSettings.graphometricSettings.PosX = int.Parse(this.txtGraphoSignX.Text);
                localSettings.graphometricSettings.PosY = int.Parse(this.txtGraphoSignY.Text);
                localSettings.graphometricSettings.Width = int.Parse(this.txtGraphoSignW.Text);
                localSettings.graphometricSettings.Height = int.Parse(this.txtGraphoSignH.Text);
                localSettings.graphometricSettings.Page = int.Parse(this.txtGraphoSignPag.Text);
                localSettings.graphometricSettings.GapX = int.Parse(this.txtGraphoSignGapX.Text);
                localSettings.graphometricSettings.GapY = int.Parse(this.txtGraphoSignGapY.Text);
            }
            else
            {
                // All zeros mean no fixed position: displayGraphoSettings checks the box only when
                // PosX, PosY, Width, Height and Page are all above zero, so zeros read back as
                // unchecked.
                localSettings.graphometricSettings.PosX = 0;
                localSettings.graphometricSettings.PosY = 0;
                localSettings.graphometricSettings.Width = 0;
                localSettings.graphometricSettings.Height = 0;
                localSettings.graphometricSettings.Page = 0;
                localSettings.graphometricSettings.GapX = 0;
                localSettings.graphometricSettings.GapY = 0;
            }

            // With no reader selected, an empty string is stored. displayGraphoSettings then finds
            // no matching certificate and leaves the reader dropdown with no selection.
            if (graphoSignReaderDropDown.SelectedItem != null)
            {
                localSettings.graphometricSettings.Reader = graphoSignReaderDropDown.SelectedItem.ToString();
            }
            else
            {
                localSettings.graphometricSettings.Reader = string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Reads the TLS choice back into the enum. The dropdown items are the enum names added by
        /// displayAdvancedSettings, so parsing maps each item to its member.
        /// </summary>
        private void fillAdvancedSettings()
        {
            AdvancedSettings.TlsProtocolTypeEnum newTlsType;
            // SelectedItem must not be null here; a null selection throws, and saveButton_Click
            // reports that as a failed save.
            if (Enum.TryParse(dropDownTlsType.SelectedItem.ToString(), out newTlsType))
            {
                localSettings.advancedSettings.TlsProtocolType = newTlsType;
            }
            else
            {
                // In an expression the simple name AdvancedSettings finds the form's tab-page
                // field, so the namespace-qualified name is needed to reach the settings class
                // enum.
                localSettings.advancedSettings.TlsProtocolType = LocalServiceManager.AdvancedSettings.TlsProtocolTypeEnum.Auto;

            }

        }

        #region initUi

        /// <summary>
        /// Initialization GUI by configuration
        /// </summary>
        private void initUIBySettings()
        {
            // The radio buttons show the scope the settings were loaded from; saveButton_Click
            // reads them back to choose the scope that will be written.
            if (this.commonSettings.AllUsers)
            {
                allUsersRadioButton.IsChecked = true;
            }
            else
            {
                currentUserRadioButton.IsChecked = true;
            }

            if (!appSettings.IsFingerprintEnabled)
            {
                tabControl.TabPages.Remove(Fingerprint);
            }
            else
            {
                this.displayFingerprintSettings();
           
            }

            if (!appSettings.IsScanEnabled)
            {
                tabControl.TabPages.Remove(Scanner);
            }
            else
            {
                this.displayScannerSettings();
            }

            if (!appSettings.IsPrintEnabled)
            { 
                tabControl.TabPages.Remove(Print);
            }
            else
            {
                this.displayPrintingSettings();
            }

            if (!appSettings.IsDigitalSignEnabled)
            {
                tabControl.TabPages.Remove(this.FirmaDigitale);
            }
            else
            {
                this.displaySignSettings();
            }

            // One tab serves both SISS flags, so it is shown when either one is on, and
            // fillLocalSettings uses the same either-or test.
            if (!appSettings.IsSISSEnabled && !appSettings.IsSISSWAYEnabled)
            {
                tabControl.TabPages.Remove(this.Siss);
            }
            else
            {
                this.displaySissSettings();
            }

            if (!appSettings.IsGraphometricSignEnabled)
            {
                tabControl.TabPages.Remove(this.GraphometricSign);
            }
            else
            {
                this.displayGraphoSettings();
            }

            // The advanced tab has no feature flag and is always filled.
            this.displayAdvancedSettings();

            
        }

        /// <summary>
        /// Fills the default-printer dropdown and the report grid, then places stored printers into
        /// grid rows by position. ReportPrinters[i] goes to row i, matched by index and not by key,
        /// so it relies on appSettings.ReportTypes keeping the order used when the settings were
        /// saved.
        /// </summary>
        private void displayPrintingSettings() {
            newPrintersList = new List<string>();
            printersList = new List<string>();
            foreach (string p in GetInstalledPrinters())
            {
                printersList.Add(p);
                newPrintersList.Add(p);
            }

            // Binding replaces the dropdown items; the saved default printer is put back by
            // setting Text below.
            printersDropDown.DataSource = newPrintersList;
            data = new List<GridData>();
            foreach(CD rep in appSettings.ReportTypes)
            {
                GridData d = new GridData();
                d.key = rep.Key;
                d.name = rep.Name;
                data.Add(d);
            }


            // Every row points at the same printersList instance.
            foreach (GridData d in data)
            {
                d.printersList = printersList;
            }

            this.radGridView1.DataSource = data;

            // Entries beyond the number of rows are skipped. For example, with 3 saved printers
            // and 2 report types, only the first 2 are shown, and the next save writes back just
            // 2.
            for (int i = 0; i < localSettings.printSettings.ReportPrinters.Count; i++) {
                if (i < radGridView1.Rows.Count) {
                    radGridView1.Rows[i].Cells["PrintersColumn"].Value = localSettings.printSettings.ReportPrinters[i].PrinterName;
                }
            }

            winrgTextbox.Text = this.localSettings.printSettings.WinrgTimeOut.ToString();
            printersDropDown.Text = this.localSettings.printSettings.DefaultPrinter;
            // The stored scaling mode becomes a list index, using the same None/Reduce/Fit order
            // that fillPrinterSettings casts back.
            cmbPdfScaling.SelectedIndex = (int)this.localSettings.printSettings.PdfPageScaling;
        }

        /// <summary>
        /// Opens the TWAIN source manager, lists every source's product name and preselects the one
        /// equal to the saved default scanner; any exception is only logged, which leaves the
        /// dropdown empty.
        /// </summary>
        private void displayScannerSettings() {
            try
            {
                if (appSettings.IsScanEnabled)
                {
                    // OpenDSM must run before SourcesCount and GetSourceProductName can list the
                    // sources.
                    this._twain.OpenDSM();

                    _scannerList = new List<string>();

                    if (_twain != null && _twain.SourcesCount > 0)
                    {
                        for (int i = 0; i < _twain.SourcesCount; i++)
                        {
                            _scannerList.Add(_twain.GetSourceProductName(i));
                        }

                        // Binding the list in TWAIN order is what lets btnTestScanner_Click pass
                        // SelectedIndex straight to SourceIndex.
                        this.scannerDropDown.DataSource = this._scannerList;

                        // The selection is cleared first, so it stays empty when no source matches
                        // the saved name.
                        scannerDropDown.SelectedIndex = -1;

                        if (localSettings.scannerSettings.DefaultScanner != null)
                        {
                            for (int i = 0; i < _twain.SourcesCount; i++)
                            {
                                // The comparison is exact and case-sensitive; a renamed source
                                // leaves nothing selected, and the next save stores the dropdown's
                                // current text.
                                if (localSettings.scannerSettings.DefaultScanner.Equals(_twain.GetSourceProductName(i)))
                                {
                                    scannerDropDown.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Only ever sets boxes to checked, so boxes for fingers not in the stored list keep their
        /// designer state (unchecked).
        /// </summary>
        private void displayFingerprintSettings() {

            if (localSettings.fingerprintSettings.enabledOnStation) {
                enableCheckBox.Checked = true;
            }

            if (!String.IsNullOrEmpty(localSettings.fingerprintSettings.serviceUrl))
            {
                urlTextBox.Text = localSettings.fingerprintSettings.serviceUrl;
            }
            
            // Each stored finger is checked by its finger and hand: left goes to the ...sx box,
            // any other hand to the ...dx box.
            foreach (Fingers f in localSettings.fingerprintSettings.fingers) {
                if (f.finger == FingersEnum.thumb)
                {
                    if (f.hand == HandsEnum.left)
                    {
                        polsx.Checked = true;
                    }
                    else
                    {
                        poldx.Checked = true;
                    }
                }
                else if (f.finger == FingersEnum.index)
                {
                    if (f.hand == HandsEnum.left)
                    {
                        indsx.Checked = true;
                    }
                    else
                    {
                        inddx.Checked = true;
                    }
                }
                else if (f.finger == FingersEnum.middle)
                {
                    if (f.hand == HandsEnum.left)
                    {
                        medsx.Checked = true;
                    }
                    else
                    {
                        meddx.Checked = true;
                    }
                }
                else if (f.finger == FingersEnum.ring) {
                    if (f.hand == HandsEnum.left)
                    {
                        ansx.Checked = true;
                    }
                    else {
                        andx.Checked = true;
                    }
                }
                else if (f.finger == FingersEnum.little) {
                    if (f.hand == HandsEnum.left)
                    {
                        migsx.Checked = true;
                    }
                    else {
                        migdx.Checked = true;
                    }
                }
            }
        }

        private void displaySissSettings() {
            this.txtUrlSiss.Text = localSettings.sissSettings.Url;
            // NumericUpDown throws ArgumentOutOfRangeException if the stored timeout lies outside
            // the control's 1 to 60000 range.
            this.txtSISSTimeout.Value =  localSettings.sissSettings.TimeoutInSeconds;
            this.txtUrlSissway.Text = localSettings.sissSettings.SisswayUrl;
        }

        /// <summary>
        /// Copies the visible-signature settings into the appearance tab; with no stored sign
        /// section only the visibility box is cleared, and the text fields keep their designer
        /// values.
        /// </summary>
        private void displaySignSettings()
        {
            if (localSettings.signSettings != null)
            {
                this.cbFirmaVisibile.Checked = localSettings.signSettings.SignVisible;
                this.txtSignX.Text = localSettings.signSettings.Left.ToString();
                this.txtSignY.Text = localSettings.signSettings.Top.ToString();
                this.txtSignW.Text = localSettings.signSettings.Width.ToString();
                this.txtSignH.Text = localSettings.signSettings.Height.ToString();
                this.txtSignPage.Text = localSettings.signSettings.Page.ToString();
                this.cbSignShowCF.Checked = localSettings.signSettings.FlagCF;
                this.cbSignShowCN.Checked = localSettings.signSettings.FlagCN;
                this.cbSignShowEMail.Checked = localSettings.signSettings.FlagEMail;
                this.cbSignShowIssuer.Checked = localSettings.signSettings.FlagIssue;
                this.cbSignShowRole.Checked = localSettings.signSettings.FlagRole;
                this.cbSignShowTime.Checked = localSettings.signSettings.FlagTime;
                this.cbSignShowValid.Checked = localSettings.signSettings.FlagValid;
                this.cbSignShowReport.Checked = localSettings.signSettings.FlagReportId;
                this.txtSignReason.Text = localSettings.signSettings.Reason;
            }
            else
            {
                this.cbFirmaVisibile.Checked = false;
            }

            // The position and field groups follow the visibility box; after this,
            // cbFirmaVisibile_CheckedChanged keeps them in step.
            this.gbSignPos.Enabled = this.cbFirmaVisibile.Checked;
            this.gbSignFields.Enabled = this.cbFirmaVisibile.Checked;
        }

        #region Graphometric Sign
        /// <summary>
        /// Rebuilds the two device-type items, selects the stored type, restores model, fixed
        /// position and reader. Setting the type index raises
        /// graphoDeviceTypeDropDown_SelectedIndexChanged, which fills the model list, so the model
        /// index has to be set after it.
        /// </summary>
        private void displayGraphoSettings(){
            this.graphoDeviceTypeDropDown.Items.Clear();
            this.graphoDeviceTypeDropDown.Items.Add("Tablet PC");
            this.graphoDeviceTypeDropDown.Items.Add("Device Tablet");

            // Index 0 is "Tablet PC" and 1 is "Device Tablet", the same order fillGraphoSettings
            // reads back.
            if (localSettings.graphometricSettings.IsTabletPC)
            {
                this.graphoDeviceTypeDropDown.SelectedIndex = 0;
            }else{
                this.graphoDeviceTypeDropDown.SelectedIndex = 1;
            }

            // The stored number is applied to whichever model list the device type just produced.
            this.GraphoDeviceModelDropDown.SelectedIndex = localSettings.graphometricSettings.Model;

            // GapX and GapY are not part of the test. A position saved with any of the five values
            // at 0, for example Page 0, reloads with the box unchecked, and the next save then
            // writes all zeros.
            this.cbGraphoSignFixed.Checked = (localSettings.graphometricSettings.PosX > 0 &&
                                                localSettings.graphometricSettings.PosY > 0 &&
                                                localSettings.graphometricSettings.Width > 0 &&
                                                localSettings.graphometricSettings.Height > 0 &&
                                                localSettings.graphometricSettings.Page > 0);

            // The chained assignment sets Enabled and then Visible to the same value as the check
            // box.
            this.gbGraphoSignPos.Visible =
            this.gbGraphoSignPos.Enabled = this.cbGraphoSignFixed.Checked;

            this.txtGraphoSignX.Text = localSettings.graphometricSettings.PosX.ToString(); ;
            this.txtGraphoSignY.Text = localSettings.graphometricSettings.PosY.ToString(); ;
            this.txtGraphoSignW.Text = localSettings.graphometricSettings.Width.ToString(); ;
            this.txtGraphoSignH.Text = localSettings.graphometricSettings.Height.ToString(); ;
            this.txtGraphoSignPag.Text = localSettings.graphometricSettings.Page.ToString(); ;
            this.txtGraphoSignGapX.Text = localSettings.graphometricSettings.GapX.ToString(); ;
            this.txtGraphoSignGapY.Text = localSettings.graphometricSettings.GapY.ToString(); ;

            // Reader names come from the certificates that SignGraphometric reports as managed.
            List<string> certificates = new SignGraphometric(false, 0).GetManagedCertificates();
            this.graphoSignReaderDropDown.Items.Clear();
            this.graphoSignReaderDropDown.Items.AddRange(certificates);
            // IndexOf returns -1 when the stored reader is not in the list, which leaves nothing
            // selected.
            this.graphoSignReaderDropDown.SelectedIndex = certificates.IndexOf(localSettings.graphometricSettings.Reader);
        }
        #endregion

        /// <summary>
        /// Lists every TlsProtocolTypeEnum name and selects the one equal to the stored value;
        /// FindIndex gives -1, meaning no selection, when no item's text matches.
        /// </summary>
        private void displayAdvancedSettings()
        {
            dropDownTlsType.Items.Clear();
            dropDownTlsType.Items.AddRange(Enum.GetNames(typeof(AdvancedSettings.TlsProtocolTypeEnum)));
            dropDownTlsType.SelectedIndex = dropDownTlsType.Items.ToList().FindIndex(item => item.Text == localSettings.advancedSettings.TlsProtocolType.ToString());
        }
        #endregion

        /// <summary>
        /// Mirrors initUIBySettings flag for flag, so only the tabs on screen are copied back and
        /// other sections of localSettings keep their loaded values.
        /// </summary>
        private void fillLocalSettings() {
            if (appSettings.IsFingerprintEnabled)
            {
                fillFingerprintSettings();
            }

            if (appSettings.IsPrintEnabled)
            {
                fillPrinterSettings();
            }

            if (appSettings.IsScanEnabled)
            {
                fillScannerSettings();
            }

            if (appSettings.IsSISSEnabled || appSettings.IsSISSWAYEnabled)
            {
                fillSissSettings();
            }

            if (appSettings.IsDigitalSignEnabled)
            {
                fillSignSettings();
            }

            if (appSettings.IsGraphometricSignEnabled)
            {
                fillGraphoSettings();
            }

            // Runs for every save, since the advanced tab is never removed.
            fillAdvancedSettings();
        }

        /// <summary>
        /// Order matters. fillLocalSettings runs first: if it throws on bad input, nothing is
        /// written. Redisplaying before applying TLS shows exactly what was stored.
        /// </summary>
        private void saveSettings() {
            fillLocalSettings();
            // This call sets commonSettings.EnableUpdateManager from the check box, so it must
            // come before the common settings are written.
            this.WriteUpdateManagerConfiguration();
            CommonSettings.WriteConfiguration(this.commonSettings);

            // AllUsers was just set from the radio buttons, so the same localSettings object is
            // written to whichever scope is now selected, even when it was loaded from the other
            // one.
            LocalSettings.WriteConfiguration(this.commonSettings.AllUsers, this.localSettings);

            displaySavedSettings();

            this.applyTlsSettings();

        }

        /// <summary>
        /// appSettings is read first because the display methods check its flags. commonSettings
        /// comes before localSettings because its AllUsers value picks the scope to read.
        /// </summary>
        private void loadSettings() {

            appSettings = AppSettings.ReadConfiguration();

            commonSettings = CommonSettings.ReadConfiguration();
            localSettings = LocalSettings.ReadConfiguration(this.commonSettings.AllUsers);

            displaySavedSettings();

            // Applies the stored TLS choice as soon as the form is built, not only after a save.
            this.applyTlsSettings();
         }

        /// <summary>
        /// Changes ServicePointManager.SecurityProtocol for the whole process, except when the
        /// setting is Auto or missing.
        /// </summary>
        private void applyTlsSettings()
        {
            if (localSettings.advancedSettings != null && localSettings.advancedSettings.TlsProtocolType != LocalServiceManager.AdvancedSettings.TlsProtocolTypeEnum.Auto)
            {
                // The cast keeps the numeric value, so each non-Auto member of TlsProtocolTypeEnum
                // has to carry the value of the matching SecurityProtocolType flag.
                System.Net.ServicePointManager.SecurityProtocol = (System.Net.SecurityProtocolType)localSettings.advancedSettings.TlsProtocolType;
                log.DebugFormat("Impostato TLS a {0} - {1}", (int)System.Net.ServicePointManager.SecurityProtocol, localSettings.advancedSettings.TlsProtocolType.ToString());
            }
            else
            {
                // Logs the unchanged protocol value as a number.
                log.DebugFormat("Nessuna modifica all'impostazione TLS: {0}", (int)System.Net.ServicePointManager.SecurityProtocol);
            }
        
        
        }

        /// <summary>
        /// Runs on construction, on Load and after each save; the update tab is filled first and
        /// then every feature tab.
        /// </summary>
        private void displaySavedSettings()
        {
            ReadUpdateManagerConfiguration();
            
            initUIBySettings();
        }

        /// <summary>
        /// Stores the chosen scope in commonSettings and saves; any exception from the fill or
        /// write steps is shown as a warning and the success message is skipped.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            // Moving focus to another control first means a grid cell or box that is still being
            // edited loses focus before the values are read.
            this.winrgTextbox.Focus();

            try
            {
                // Both branches save; only the AllUsers value they set differs.
                if (allUsersRadioButton.IsChecked)
                {
                    commonSettings.AllUsers = true;
                    saveSettings();
                }
                else {
                    commonSettings.AllUsers = false;
                    saveSettings();
                }
            }
            catch (Exception ex)
            {
                // A value that is not valid (e.g. a number field with text) saves nothing.
                log.Error(ex);
                MessageBox.Show(ex.Message, LocalResourceManager.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Reached only when saveSettings returned without throwing.
            MessageBox.Show(LocalResourceManager.GetString("ValuesSaved"), 
                LocalResourceManager.GetString("Warning"), 
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }

        /// <summary>
        /// Closes the form without saving, and only after the user confirms with OK.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show(LocalResourceManager.GetString("ExitNoSave"), 
                LocalResourceManager.GetString("Warning"), MessageBoxButtons.OKCancel, 
                MessageBoxIcon.Question);
            if (dialogResult.Equals(DialogResult.OK))
            {
                Close();
            }
        }

        /// <summary>
        /// Calls Ping on the fingerprint SOAP service at the URL currently in the box; false and
        /// exceptions are reported separately, the latter with the exception message appended.
        /// </summary>
        private void testButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (FingerMatcherSoapClient client = new FingerMatcherSoapClient())
                {
                    // The client's endpoint is replaced before the call, so the test ignores the
                    // endpoint the client was configured with.
                    Helpers.AssignNewUri(client, urlTextBox.Text);
                    if (client.Ping())
                    {
                        MessageBox.Show(LocalResourceManager.GetString("TestSuccessfull"), LocalResourceManager.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(LocalResourceManager.GetString("TestUnsuccessfull"), LocalResourceManager.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                MessageBox.Show(LocalResourceManager.GetString("UnpredictError") + ex.Message,
                    LocalResourceManager.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds three columns: the visible report name, a hidden key and a printer combo.
        /// fillPrinterSettings and displayPrintingSettings find the last two by the names
        /// "HiddenColumnKey" and "PrintersColumn", so renaming a column breaks both.
        /// </summary>
        private void GenerateColumns() {

            GridViewTextBoxColumn ReportColumn = new GridViewTextBoxColumn();
            ReportColumn.Name = "ReportColumn";
            ReportColumn.HeaderText = "Report type";
            // FieldName must match the GridData property name exactly, "name" here and "key"
            // below.
            ReportColumn.FieldName = "name";
            ReportColumn.ReadOnly = true;
            radGridView1.Columns.Add(ReportColumn);

            GridViewTextBoxColumn HiddenColumnKey = new GridViewTextBoxColumn();
            HiddenColumnKey.Name = "HiddenColumnKey";
            HiddenColumnKey.FieldName = "key";
            HiddenColumnKey.IsVisible = false;
            radGridView1.Columns.Add(HiddenColumnKey);

            // The combo has no FieldName, so its value is not bound to GridData;
            // displayPrintingSettings writes the cells and fillPrinterSettings reads them back.
            GridViewComboBoxColumn Printers = new GridViewComboBoxColumn();
            Printers.Name = "PrintersColumn";
            Printers.HeaderText = "Printers";
            // The printer list is read once, when the form is built.
            Printers.DataSource = GetInstalledPrinters();
            radGridView1.Columns.Add(Printers);
        }

        /// <summary>
        /// The four mouse handlers switch the picture-box buttons between their normal and hover
        /// images.
        /// </summary>
        private void btnSave_MouseEnter(object sender, EventArgs e)
        {
            btnSave.BackgroundImage = global::LocalServiceManager.Properties.Resources.Save_hover1;
        }

        private void btnSave_MouseLeave(object sender, EventArgs e)
        {
            btnSave.BackgroundImage = global::LocalServiceManager.Properties.Resources.Save1;
        }

        private void btnCancel_MouseEnter(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = global::LocalServiceManager.Properties.Resources.Delete_hover1;
        }

        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = global::LocalServiceManager.Properties.Resources.Delete1;
        }

        /// <summary>
        /// Closes any open source, selects the one chosen in the dropdown and starts acquisition;
        /// the image arrives later in _twain_AcquireCompleted, and exceptions are shown with their
        /// type name as the title.
        /// </summary>
        private void btnTestScanner_Click(object sender, EventArgs e)
        {
            try
            {
                // The source is closed before SourceIndex is changed, so a second test can switch
                // to another scanner.
                this._twain.CloseDataSource();
                
                this._twain.SourceIndex = scannerDropDown.SelectedIndex;

                this._twain.Acquire();
            }
            catch (Exception ex) {
                log.Error(ex);
                MessageBox.Show(ex.Message, ex.GetType().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //Event dopo eventuale acquisizione
        void _twain_AcquireCompleted(object sender, EventArgs e) {
            // Only the first acquired image is shown; with zero images the picture stays as it
            // was.
            if (_twain.ImageCount > 0)
            {
                testPictureBox.Image = _twain.GetImage(0);
            }
        }

        // Verifica gli stampanti installati
        IEnumerable<string> GetInstalledPrinters()
        {
            // Lists local printers and printer connections by full name.
            EnumeratedPrintQueueTypes[] queueAttributes = { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections };

            PrintServer server = new PrintServer();
            // The Select is lazy, so the queues are enumerated again each time the result is
            // iterated.
            return server.GetPrintQueues(queueAttributes).Select<PrintQueue, string>(p => p.FullName);
        }

        #region Update Manager
        /// <summary>
        /// Shows the update settings from UpdateManager.exe's own .config next to this assembly;
        /// missing keys fall back to 60 and a default URL. When the exe is absent, the update
        /// controls are disabled and the enable box is cleared.
        /// </summary>
        private void ReadUpdateManagerConfiguration() {
            chkEnableUpdate.Checked = commonSettings.EnableUpdateManager;

            string exeFile = GetUpdateManagerExeFile();
            // OpenExeConfiguration opens the configuration belonging to the exe at that path, not
            // this program's configuration.
            if (ExistUpdateManagerExeFile()) {
                
                Configuration config = ConfigurationManager.OpenExeConfiguration(exeFile);
                KeyValueConfigurationCollection appSettingsUp = config.AppSettings.Settings;


                chkEnableUpdate.Enabled = true;

                chkSilentUpdate.Checked = false;
                if (appSettingsUp["Silent"] != null)
                {
                    // Matches "true" in any letter case, which also accepts the "True" that
                    // WriteUpdateManagerConfiguration writes.
                    chkSilentUpdate.Checked = String.Equals(appSettingsUp["Silent"].Value, "true", StringComparison.CurrentCultureIgnoreCase);
                }

                // "60" stays when the key is missing or holds a non-integer.
                this.txtUpdateTimeOut.Text = "60";
                int interval;
                if (appSettingsUp["CheckUpdateInterval"] != null)
                {
                    if(int.TryParse(appSettingsUp["CheckUpdateInterval"].Value, out interval))
                        this.txtUpdateTimeOut.Text = interval.ToString();
                }

                this.txtServerUpdate.Text = "http://localhost/LSM/Updates.zip";
                if (appSettingsUp["UpdateFileURL"] != null)
                {
                    this.txtServerUpdate.Text = appSettingsUp["UpdateFileURL"].Value;    
                }
                
            }
            else {
                // The enable box is cleared here regardless of commonSettings.EnableUpdateManager.
                chkEnableUpdate.Checked = false;
                chkEnableUpdate.Enabled = false;

                this.chkSilentUpdate.Enabled = false;
                this.txtUpdateTimeOut.Enabled = false;
                this.txtServerUpdate.Enabled = false;

            }
        }

        /// <summary>
        /// Copies the three update values into UpdateManager.exe's configuration, adding any key
        /// that is missing.
        /// </summary>
        private void WriteUpdateManagerConfiguration() {

            // Invoco il codice di salvataggio solo se il file necessario per l'esecuzione esiste
            commonSettings.EnableUpdateManager = chkEnableUpdate.Checked;
            string exeFile = GetUpdateManagerExeFile();
            if (File.Exists(exeFile))
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(exeFile);
                KeyValueConfigurationCollection appSettingsUp = config.AppSettings.Settings;

                // int.TryParse sets interval to 0 when parsing fails, so the 60 is overwritten;
                // text such as "abc" is written as 0.
                int interval = 60;
                int.TryParse(this.txtUpdateTimeOut.Text, out interval);
                

                if (appSettingsUp["Silent"] != null)
                {
                    // bool.ToString gives "True" or "False".
                    appSettingsUp["Silent"].Value = chkSilentUpdate.Checked.ToString();
                }
                else
                {
                    appSettingsUp.Add("Silent", chkSilentUpdate.Checked.ToString());
                }

                if (appSettingsUp["CheckUpdateInterval"] != null)
                {
                    appSettingsUp["CheckUpdateInterval"].Value = interval.ToString();
                }
                else
                {
                    appSettingsUp.Add("CheckUpdateInterval", interval.ToString());
                }

                if (appSettingsUp["UpdateFileURL"] != null)
                {
                    appSettingsUp["UpdateFileURL"].Value = this.txtServerUpdate.Text;
                }
                else
                {
                    appSettingsUp.Add("UpdateFileURL", this.txtServerUpdate.Text);
                }

                // Modified mode writes only settings that changed.
                config.Save(ConfigurationSaveMode.Modified);
            }
        }

        /// <summary>
        /// Always resolves to UpdateManager.exe in the directory of the running assembly, whatever
        /// the current directory is.
        /// </summary>
        public static string GetUpdateManagerExeFile() {

            return Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "UpdateManager.exe");
        }

        
        /// <summary>
        /// Public static so code outside the form can check for the update manager without creating
        /// the form.
        /// </summary>
        public static bool ExistUpdateManagerExeFile() {
            return File.Exists(GetUpdateManagerExeFile());
        }
        #endregion

        #region Firma digitale
        /// <summary>
        /// Reads the smart card and shows its owner; on success the sign test panel is enabled, and
        /// on failure it is disabled and the error code and message are shown.
        /// </summary>
        private void btnReadSmartCard_Click(object sender, EventArgs e)
        {
            // The "Reading" text is set before the blocking card call.
            lblOwnerSmartCard.Text = this.LocalResourceManager.GetString("Reading");
            SmartCardInfo response = SignForm.GetSmartCardInfo();
            log.DebugFormat("ReadSmartCard:{0}", response.Result);

            if (response.Result)
            {
                lblOwnerSmartCard.Text = response.Owner;
                // Enabling here is the only way the sign test panel is turned on.
                this.enableSignTest(true);
            }
            else
            {
                this.enableSignTest(false);
                this.showErrorSignResponse(response, this.LocalResourceManager.GetString("ReadSmartCard"));
            }
        }

        /// <summary>
        /// Needs both a PIN and a file. The PIN is checked first, and only if that succeeds does
        /// the modal SignForm open and sign the one file, as PAdES when rbPAdES is checked and
        /// otherwise as CAdES.
        /// </summary>
        private void btnSign_Click(object sender, EventArgs e)
        {

            bool pinfilled, filetosignfilled;
            string pin;
            string fileToSign;

            pin = this.txtPinSmartCard.Text;
            fileToSign = this.txtFileToSign.Text;

            pinfilled = !string.IsNullOrWhiteSpace(pin);
            filetosignfilled = !string.IsNullOrWhiteSpace(fileToSign);

            // Both flags are plain bools, so the non-short-circuit & gives the same result as &&.
            if (pinfilled & filetosignfilled)
            {
                bool rbPADES = this.rbPAdES.Checked;

                // A wrong PIN is reported under the "CheckPin" title and the sign dialog never
                // opens.
                SignResponse response = SignForm.CheckPin(pin);

                if (response.Result)
                {
                    SignInfo result;

                    SignRequest request = new SignRequest();
                    request.Pin = pin;
                    // The upload target is the file's own directory.
                    request.UploadUri = Path.GetDirectoryName(fileToSign);
                    request.FilesToSign = new FileToSign[1] {new FileToSign(){ ID = "1", FileName = fileToSign}};

                    // The result is read after ShowDialog returns and before the form is disposed.
                    using (var form = new SignForm(request, "", rbPADES))
                    {

                        form.ShowDialog();
                        result = form.Response;
                    }

                    // SignInfo is accepted where SignResponse is expected, so signing errors use
                    // the same message format as card errors.
                    if (result.Result)
                    {
                        MessageBox.Show(this.LocalResourceManager.GetString("SignCompleted"), this.LocalResourceManager.GetString("Sign"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        this.showErrorSignResponse(result, this.LocalResourceManager.GetString("Sign"));
                    }
                }
                else
                {
                    this.showErrorSignResponse(response, this.LocalResourceManager.GetString("CheckPin"));
                }



            }
            else if (!pinfilled & !filetosignfilled)
            {
                // The three warnings cover both fields missing, only the PIN missing and only the
                // file missing.
                MessageBox.Show(this.LocalResourceManager.GetString("NoPinNoFileName"), this.LocalResourceManager.GetString("Sign"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (!pinfilled)
            {
                MessageBox.Show(this.LocalResourceManager.GetString("NoPin"), this.LocalResourceManager.GetString("Sign"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                MessageBox.Show(this.LocalResourceManager.GetString("NoFileName"), this.LocalResourceManager.GetString("Sign"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // Metodo utilizzato per abilitare o disabilitare il pannello di test firma al variare della configurazione nelle impostazioni
        private void enableSignTest(bool enable) {
            txtPinSmartCard.Enabled = enable;
            btnSelectFileToSign.Enabled = enable;
            btnSign.Enabled = enable;
            // Disabling also clears the PIN and file, so reading a card again never reuses an
            // earlier PIN.
            if (!enable) {
                lblOwnerSmartCard.Text = this.LocalResourceManager.GetString("NoSmartCard");
                txtPinSmartCard.Text= string.Empty;
                txtFileToSign.Text = string.Empty;
                
            }
        }

        // Scrivo un messaggio per l'utente quando viene restituita una risposta non OK dalla firma o dalla lettura
        // del tipo di firma
        private void showErrorSignResponse(SignResponse response, string title) {
            // Builds "code - message". For example, a code X with message "timeout" gives "X -
            // timeout"; a null code with message "m" gives " - m"; a code with an empty message
            // gives just the code.
            string message = response.ErrorCode != null ? response.ErrorCode.ToString() : string.Empty;

            if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                message += " - " + response.ErrorMessage;
            }
            MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #region SISS
        /// <summary>
        /// Reads the SISS card and shows the operator; unlike the digital-sign tab, nothing is
        /// enabled or disabled.
        /// </summary>
        private void btnReadSISSCard_Click(object sender, EventArgs e)
        {
            SmartCardInfo response = new SissHelpers().GetSmartCardInfo();
            log.DebugFormat("ReadSISSSmartCard:{0}", response.Result);

            if (response.Result)
            {
                this.lbl_SISSOperator.Text = response.Owner;
            }
            else
            {
                this.showErrorSignResponse(response, this.LocalResourceManager.GetString("ReadSISSSmartCard"));
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Keeps the position and field groups enabled only while the signature is visible.
        /// </summary>
        private void cbFirmaVisibile_CheckedChanged(object sender, EventArgs e)
        {
            this.gbSignPos.Enabled = this.cbFirmaVisibile.Checked;
            this.gbSignFields.Enabled = this.cbFirmaVisibile.Checked;
        }

        /// <summary>
        /// The file box is disabled in InitializeComponent, so this dialog is the only way to fill
        /// it; cancelling clears it.
        /// </summary>
        private void btnSelectFileToSign_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK && !string.IsNullOrWhiteSpace(this.openFileDialog1.FileName))
            {
                this.txtFileToSign.Text = this.openFileDialog1.FileName;
            }
            else
            {
                this.txtFileToSign.Text = string.Empty;
            }
        }

        #region Firma Grafometrica

        /// <summary>
        /// Signs the chosen file locally with the graphometric helper and writes the result next to
        /// it; the spin editor gives the number of signatures.
        /// </summary>
        private void btSignGrapho_Click(object sender, EventArgs e)
        {
            string fileToSign = this.txtFileToSignGrapho.Text;
            GraphometricSignatureHelper helper = new GraphometricSignatureHelper();

            if (!string.IsNullOrWhiteSpace(fileToSign))
            {
                // A null spin value counts as one signature.
                int numberOfSignatures = decimal.ToInt32(this.radSpinEditor1.NullableValue ?? 1);
                // ChangeExtension replaces the last extension, so C:\docs\a.pdf becomes
                // C:\docs\a.signed.pdf.
                string outputFileName = Path.ChangeExtension(fileToSign, ".signed.pdf");
                // A result from an earlier test is deleted first, so the output file is always
                // newly written.
                if (File.Exists(outputFileName)) {
                    File.Delete(outputFileName);
                }

                GraphometricSignResponse response = helper.SignLocal(fileToSign, Path.ChangeExtension(fileToSign, ".signed.pdf"), numberOfSignatures);

                if (response.Result)
                {
                    MessageBox.Show(this.LocalResourceManager.GetString("SignCompleted"), this.LocalResourceManager.GetString("Sign"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(response.ErrorMessage, this.LocalResourceManager.GetString("Sign"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
            else
            {
                MessageBox.Show(this.LocalResourceManager.GetString("NoFileName"), this.LocalResourceManager.GetString("Sign"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Shares openFileDialog1 with the digital-sign tab; cancelling clears the box.
        /// </summary>
        private void btnSelectFileToSignGrapho_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK && !string.IsNullOrWhiteSpace(this.openFileDialog1.FileName))
            {
                this.txtFileToSignGrapho.Text = this.openFileDialog1.FileName;
            }
            else
            {
                this.txtFileToSignGrapho.Text = string.Empty;
            }
        }

        /// <summary>
        /// Fills the model list for the chosen device type. fillGraphoSettings saves the position
        /// in this list, so entries must keep their order, with new ones added only at the end, or
        /// saved numbers will point at other models.
        /// </summary>
        private void graphoDeviceTypeDropDown_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            switch (graphoDeviceTypeDropDown.SelectedIndex)
            {
                // Index 0 is "Tablet PC".
                case 0:
                    {
                        this.GraphoDeviceModelDropDown.Enabled = true;
                        this.GraphoDeviceModelDropDown.Items.Clear();
                        this.GraphoDeviceModelDropDown.Items.Add("Unknown");
                        this.GraphoDeviceModelDropDown.Items.Add("Generic");
                        this.GraphoDeviceModelDropDown.Items.Add("AsusB121");
                        this.GraphoDeviceModelDropDown.Items.Add("AsusEP121");
                        this.GraphoDeviceModelDropDown.Items.Add("FujitsuQ550");
                        this.GraphoDeviceModelDropDown.Items.Add("SamsungSlate7");
                        this.GraphoDeviceModelDropDown.Items.Add("HPEliteBook2760p");
                        this.GraphoDeviceModelDropDown.Items.Add("EuronovateEnSign");
                        this.GraphoDeviceModelDropDown.Items.Add("PanasonicToughBook");
                        this.GraphoDeviceModelDropDown.Items.Add("SamsungAtivSmartPC");
                        this.GraphoDeviceModelDropDown.Items.Add("CustomSignPad");
                        this.GraphoDeviceModelDropDown.Items.Add("WacomAdonis");
                        this.GraphoDeviceModelDropDown.Items.Add("DellLatitude10");
                        this.GraphoDeviceModelDropDown.Items.Add("SonyVaioDuo11");
                        this.GraphoDeviceModelDropDown.Items.Add("MotionComputingCL900");
                        this.GraphoDeviceModelDropDown.Items.Add("MotionComputingC5_F5");
                        this.GraphoDeviceModelDropDown.Items.Add("MicrosoftSurfacePro");
                        this.GraphoDeviceModelDropDown.Items.Add("SonyVaioDuo13");
                        this.GraphoDeviceModelDropDown.Items.Add("LenovoThinkPadTablet2");
                        this.GraphoDeviceModelDropDown.Items.Add("LenovoThinkPadHelix");
                        this.GraphoDeviceModelDropDown.Items.Add("ArborM1042");
                        this.GraphoDeviceModelDropDown.Items.Add("ToshibaPortegeZ10t");
                        this.GraphoDeviceModelDropDown.Items.Add("SamsungAtivTab3");
                        this.GraphoDeviceModelDropDown.Items.Add("AsusTaichi21");
                        this.GraphoDeviceModelDropDown.Items.Add("FujitsuQ704");
                        this.GraphoDeviceModelDropDown.Items.Add("AsusTaichi31");
                        this.GraphoDeviceModelDropDown.Items.Add("ElcomSecureSign");
                        this.GraphoDeviceModelDropDown.Items.Add("DellVenue8");
                        this.GraphoDeviceModelDropDown.Items.Add("DellVenue11");
                        this.GraphoDeviceModelDropDown.Items.Add("FujitsuT902");
                        this.GraphoDeviceModelDropDown.Items.Add("FujitsuQ584");
                        this.GraphoDeviceModelDropDown.Items.Add("FujitsuT904");
                        this.GraphoDeviceModelDropDown.Items.Add("HPElitePad1000");
                        this.GraphoDeviceModelDropDown.Items.Add("EuronovateEnSign12M");
                        this.GraphoDeviceModelDropDown.Items.Add("WacomCintiqCompanion13HD");
                        this.GraphoDeviceModelDropDown.Items.Add("WacomCintiqCompanionHybrid13HD");
                        this.GraphoDeviceModelDropDown.Items.Add("LenovoThinkPad10");
                        this.GraphoDeviceModelDropDown.Items.Add("HPEliteBookRevolve810");
                        this.GraphoDeviceModelDropDown.Items.Add("MicrosoftSurfacePro3");
                        this.GraphoDeviceModelDropDown.Items.Add("WacomDTU1031X");
                        this.GraphoDeviceModelDropDown.Items.Add("GetacF110");
                        this.GraphoDeviceModelDropDown.Items.Add("HPProX2612");
                        this.GraphoDeviceModelDropDown.Items.Add("LenovoThinkPadHelix2");
                        this.GraphoDeviceModelDropDown.Items.Add("HPProTablet408");
                        this.GraphoDeviceModelDropDown.Items.Add("BancorTablet10");
                        this.GraphoDeviceModelDropDown.Items.Add("WacomDTU1141");
                        this.GraphoDeviceModelDropDown.Items.Add("DellVenue10Pro5055");
                        this.GraphoDeviceModelDropDown.Items.Add("MicrosoftSurface3");
                        this.GraphoDeviceModelDropDown.Items.Add("MicrosoftSurfacePro4");
                        this.GraphoDeviceModelDropDown.Items.Add("FujitsuStylisticR720");
                        this.GraphoDeviceModelDropDown.Items.Add("LenovoIdeaPadMIIX700");
                        this.GraphoDeviceModelDropDown.Items.Add("LenovoThinkPadYogaX1");
                        this.GraphoDeviceModelDropDown.Items.Add("LenovoThinkPadYoga260");
                        this.GraphoDeviceModelDropDown.Items.Add("GenericExternal");
                        this.GraphoDeviceModelDropDown.Items.Add("HPEliteX21012G1");
                        this.GraphoDeviceModelDropDown.Items.Add("AcerSwitch10V");
                        this.GraphoDeviceModelDropDown.Items.Add("AcerSwitch11V");
                        this.GraphoDeviceModelDropDown.Items.Add("AcerAspireR13");
                        this.GraphoDeviceModelDropDown.Items.Add("DellVenue10Pro5056");
                        this.GraphoDeviceModelDropDown.Items.Add("LenovoThinkPadX1Tablet");
                        this.GraphoDeviceModelDropDown.Items.Add("DellLatitude115175");
                        this.GraphoDeviceModelDropDown.Items.Add("DellVenue8Pro5055");
                        this.GraphoDeviceModelDropDown.Items.Add("SamsungGalaxyTabProSLTE");
                        this.GraphoDeviceModelDropDown.Items.Add("FujitsuT936");
                        this.GraphoDeviceModelDropDown.Items.Add("WacomDTK1651");
                        this.GraphoDeviceModelDropDown.Items.Add("AcerSwitchAlpha12");
                        this.GraphoDeviceModelDropDown.Items.Add("PanasonicToughPadFZG1");
                        this.GraphoDeviceModelDropDown.Items.Add("SharpLLP202V");
                        this.GraphoDeviceModelDropDown.Items.Add("CustomTouchSignPad");
                        this.GraphoDeviceModelDropDown.Items.Add("HPEliteX21012G2");
                        this.GraphoDeviceModelDropDown.Items.Add("HPEliteBookX3601030G2");
                        this.GraphoDeviceModelDropDown.Items.Add("HPProX2612G2");
                        this.GraphoDeviceModelDropDown.Items.Add("HPSprout");
                        this.GraphoDeviceModelDropDown.Items.Add("DellLatitude127275");
                        this.GraphoDeviceModelDropDown.Items.Add("HPSproutProG2");
                        this.GraphoDeviceModelDropDown.Items.Add("LenovoThinkPadYogaX1OLED");
                        this.GraphoDeviceModelDropDown.Items.Add("LenovoThinkPadYoga370");
                        this.GraphoDeviceModelDropDown.Items.Add("MicrosoftSurfacePro2017");
                        this.GraphoDeviceModelDropDown.Items.Add("DellLatitude5285");
                        this.GraphoDeviceModelDropDown.Items.Add("LenovoYogaBook");
                        this.GraphoDeviceModelDropDown.Items.Add("MicrosoftSurfaceLaptop");
                        this.GraphoDeviceModelDropDown.Items.Add("AcerSwitch5");
                        this.GraphoDeviceModelDropDown.Items.Add("PanasonicToughBookFZG1");
                        this.GraphoDeviceModelDropDown.Items.Add("PanasonicToughBookCFXZ6");
                        this.GraphoDeviceModelDropDown.Items.Add("PanasonicToughBookCF33");
                        this.GraphoDeviceModelDropDown.Items.Add("PanasonicToughBookCF20");
                        this.GraphoDeviceModelDropDown.Items.Add("XyzmoNT10011");
                        this.GraphoDeviceModelDropDown.Items.Add("SamsungGalaxyBook12LTE");
                        this.GraphoDeviceModelDropDown.Items.Add("XyzmoNT10012");

                        break;
                    }
                // Index 1 is "Device Tablet".
                case 1:
                    {
                        this.GraphoDeviceModelDropDown.Enabled = true;
                        this.GraphoDeviceModelDropDown.Items.Clear();
                        this.GraphoDeviceModelDropDown.Items.Add("Unknown");
                        this.GraphoDeviceModelDropDown.Items.Add("WacomSTU300");
                        this.GraphoDeviceModelDropDown.Items.Add("WacomSTU500");
                        this.GraphoDeviceModelDropDown.Items.Add("WacomSTU520");
                        this.GraphoDeviceModelDropDown.Items.Add("WacomSTU430");
                        this.GraphoDeviceModelDropDown.Items.Add("WacomSTU530");
                        this.GraphoDeviceModelDropDown.Items.Add("WacomSTU540");
                        this.GraphoDeviceModelDropDown.Items.Add("XyzmoNT5010");
                        this.GraphoDeviceModelDropDown.Items.Add("ViewSonicPD0521");
                        this.GraphoDeviceModelDropDown.Items.Add("ViewSonicPD0524");
                        break;
                    }
                // With no device type selected, the model list is disabled and keeps its previous
                // items.
                default:
                    {
                        this.GraphoDeviceModelDropDown.Enabled = false;
                        break;
                    }
            }
        }

        /// <summary>
        /// The same chained assignment as in displayGraphoSettings, so both paths show and enable
        /// the position group in one step.
        /// </summary>
        private void cbGraphoSignFixed_CheckedChanged(object sender, EventArgs e)
        {
            this.gbGraphoSignPos.Visible =
            this.gbGraphoSignPos.Enabled = this.cbGraphoSignFixed.Checked;
        }
        #endregion

        #region Nested type: GridData

        /// <summary>
        /// One grid row per report type; the grid columns bind key and name by those exact property
        /// names.
        /// </summary>
        private class GridData
        {
            /// <summary>
            /// Holds the shared installed-printer list set by displayPrintingSettings.
            /// </summary>
            public List<string> printersList
            {
                get;
                set;
            }

            /// <summary>
            /// The report type key read back through the hidden column when saving.
            /// </summary>
            public string key
            {
                get;
                set;
            }

            public string name
            {
                get;
                set;
            }

            public GridData()
            {
            }
        }

        #endregion

    }
}
