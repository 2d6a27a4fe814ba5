/*
 * A topmost window drives a fingerprint reader through one of three flows, chosen when it is shown
 * and again when the return button is clicked: identifying one scan among all owners, enrolling
 * the configured fingers, or verifying one scan against ownerId. Enrollment takes scanNumber scans
 * per finger, merges them into one template per finger, then sends each merged template to the
 * service and gathers the returned templates in registerResponse. Identification and verification
 * store the service reply in matchResponse. Each flow sets CancelByUser to true and only the check
 * button clears it, so FormClosing can tell an accepted result from an abandoned one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using log4net;
using ArkoBiometric;
using LocalServiceManager.Models;
using Telerik.WinControls;

namespace LocalServiceManager
{
    public class FingerPrintForm : Form
    {
        #region VARIABLES

        /// <summary>
        /// Scans per finger during enrollment. It also sizes the progress bar, and the merge step
        /// reads the first three scans of each finger, so it must not go below 3.
        /// </summary>
        private int scanNumber = 3;

        /// <summary>
        /// Owner to verify; null or whitespace selects enrollment unless identifying is set.
        /// </summary>
        private string ownerId;
        /// <summary>
        /// Scans of the finger being enrolled, cleared after each finger is merged.
        /// </summary>
        private List<CapturedSubject> fingerprints;
        /// <summary>
        /// One merged template per configured finger, in settings order, read by
        /// StartIdentifyFingerprints.
        /// </summary>
        private List<byte[]> mergedFingerprints;

        /// <summary>
        /// Latest scan. It is reset to null before each read so a failed read does not reuse the
        /// previous scan.
        /// </summary>
        private CapturedSubject acquiredFingerprint;
        private int numberOfFingerprintAcquired;

        LocalSettings localSettings;

        private static readonly ILog log = LogManager.GetLogger("FingerPrintForm");
        /// <summary>
        /// Set once a flow has shown its result. StartAcquiringFingerprints returns false when it
        /// finds it set.
        /// </summary>
        private bool finished;
        /// <summary>
        /// The public response fields are the form's output and can be read after it closes.
        /// </summary>
        public RegisterFingersResponse registerResponse;
        public FingerMatchResponse matchResponse;
        public bool identifying; // set by IdentifyFinger: the flow is Identify(), one scan searched among all owners
        /// <summary>
        /// Static, so one flag is shared by every instance. It is set by the check button or by a
        /// confirmed close, and each flow clears it when it starts.
        /// </summary>
        public static bool exiting = false;
        private System.Resources.ResourceManager LocalResourceManager;

        #endregion

        /// <summary>
        /// The default null ownerId selects enrollment.
        /// </summary>
        public FingerPrintForm(string ownerId = null)
        {
            InitializeComponent();
            // The check button stays disabled until a flow has a result to accept.
            this.checkPictBox.Enabled = false;
            this.ownerId = ownerId;
            this.registerResponse = new RegisterFingersResponse();
            this.matchResponse = new FingerMatchResponse();
            // Settings come from MainForm's static settings manager, which must exist before this
            // form is built.
            localSettings = MainForm.SettingsManager.localSettings;
            // One step per scan plus one per merged finger; for 2 fingers this is 3*2+2 = 8,
            // matching the increments in StartAcquiringFingerprints.
            radProgressBar.Maximum = scanNumber * localSettings.fingerprintSettings.fingers.Count + localSettings.fingerprintSettings.fingers.Count;
            // Localized messages are looked up by key from this form's resources.
            this.LocalResourceManager = new System.Resources.ResourceManager("LocalServiceManager.FingerPrintForm", typeof(FingerPrintForm).Assembly);

        }

        private void FingerPrintForm_Shown(object sender, EventArgs e)
        {
            // Unless identifying, a null, empty or whitespace id selects enrollment; any other
            // value selects verification.
            if (identifying)
                Identify();
            else if (string.IsNullOrWhiteSpace(ownerId))
                Register();
            else
                this.Verify();
        }

        void FingerPrintForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // CancelByUser stays true unless the check button was used, so any other way of
            // closing asks for confirmation; answering Cancel keeps the window open.
            if (this.registerResponse.CancelByUser || this.matchResponse.CancelByUser)
                if (MessageBox.Show(LocalResourceManager.GetString("ExitNoResults"), LocalResourceManager.GetString("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    exiting = true;
                else
                    e.Cancel = true;
        }

        /// <summary>
        /// Searches the service for any owner of one scan; a response with an owner means the finger
        /// is already enrolled, so that is shown as failure.
        /// </summary>
        void Identify()
        {
            CapturedSubject fingerprint = null;
            // Set before the scan, so closing during acquisition asks for confirmation.
            this.matchResponse.CancelByUser = true;
            exiting = false;

            this.radWaitingBar.Visible = true;
            this.radWaitingBar.StartWaiting();
            statusLabel.Text = LocalResourceManager.GetString("PleaseScan");
            
            try
            {
                // No scan (the reader failed) is a failed acquisition.
                fingerprint = FingerprintHelper.AcquireFingerprint() ?? throw new Exception(LocalResourceManager.GetString("PleaseScan"));
            }
            catch (Exception ex)
            {
                // Close raises FormClosing, and because CancelByUser is already true the user must
                // confirm. If the user cancels, the form stays open with no scan, and the return
                // skips the preview, which needs one.
                log.Error(ex);
                MessageBox.Show(LocalResourceManager.GetString("Verify"), LocalResourceManager.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
                return;
            }

            // The scan's image bytes are decoded for the preview.
            pcbImpronta.BackgroundImage = Image.FromStream(new MemoryStream(fingerprint.Image));
            statusLabel.Text = LocalResourceManager.GetString("LookingForAMatch");
            // Lets the new status text paint before the service call blocks the UI thread.
            Application.DoEvents();
            matchResponse = FingerprintHelper.Identify(fingerprint.Template, localSettings.fingerprintSettings.serviceUrl);
            // The reply replaces the response: closing counts as a cancel until the check button.
            matchResponse.CancelByUser = true;

            if (matchResponse.OwnerId != null)
            {
                statusLabel.Text = LocalResourceManager.GetString("AlreadyRegistered") + matchResponse.Owner;
                MessageBox.Show(LocalResourceManager.GetString("AlreadyRegistered") + matchResponse.Owner);
                pcbImpronta.BackgroundImage = Properties.Resources.fail1;
            }
            else
            {
                statusLabel.Text = LocalResourceManager.GetString("NotFound");
                MessageBox.Show(LocalResourceManager.GetString("NotFound"), LocalResourceManager.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                pcbImpronta.BackgroundImage = Properties.Resources.success1;
            }

            this.radWaitingBar.StopWaiting();
            this.radWaitingBar.Visible = false;
            this.checkPictBox.Enabled = true;
        }

        void Register()
        {
            this.registerResponse.CancelByUser = true;
            this.matchResponse.CancelByUser = true;
            exiting = false;
            finished = false;

            if (StartAcquiringFingerprints())
            {
                StartIdentifyFingerprints();
            }
        }

        /// <summary>
        /// Sends one scan and ownerId to the service and shows whether they match.
        /// </summary>
        void Verify()
        {
            // A fresh response keeps a result from an earlier run from being returned.
            matchResponse = new FingerMatchResponse();
            matchResponse.CancelByUser = true;
            exiting = false;

            // Shown already checks this, but the guard also covers the return button.
            if (!string.IsNullOrWhiteSpace(ownerId) )
            {
                this.radWaitingBar.Visible = true;
                this.radWaitingBar.StartWaiting();

                statusLabel.Text = LocalResourceManager.GetString("PleaseScan");

                CapturedSubject fingerprint = FingerprintHelper.AcquireFingerprint();
                // exiting may have been set while the acquisition call was running, for example by
                // closing the form; then the scan is ignored. No scan (the reader failed) is told.
                if (!exiting && fingerprint == null)
                    MessageBox.Show(LocalResourceManager.GetString("PleaseScan"), LocalResourceManager.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (!exiting)
                {
                    pcbImpronta.BackgroundImage = Image.FromStream(new MemoryStream(fingerprint.Image));
                    statusLabel.Text = LocalResourceManager.GetString("LookingForAMatch");
                    Application.DoEvents();

                    matchResponse = FingerprintHelper.Verify(fingerprint.Template, ownerId, localSettings.fingerprintSettings.serviceUrl);
                    // The reply replaces the response: closing counts as a cancel until the check button.
                    matchResponse.CancelByUser = true;

                    if (matchResponse.OwnerId != null)
                    {
                        this.statusLabel.Text = LocalResourceManager.GetString("Identify") + matchResponse.Owner;
                        this.pcbImpronta.BackgroundImage = Properties.Resources.success1;

                    }
                    else
                    {
                        statusLabel.Text = LocalResourceManager.GetString("NotOfTheSelected");
                        MessageBox.Show(LocalResourceManager.GetString("NotOfTheSelected"), LocalResourceManager.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // A non-match is stored as zero and empty strings instead of the service's
                        // null OwnerId, so callers read empty values.
                        matchResponse.Score = 0;
                        matchResponse.OwnerId = "";
                        matchResponse.Owner = "";
                        matchResponse.FingerId = "";
                        pcbImpronta.BackgroundImage = Properties.Resources.fail1;
                    }

                    this.radWaitingBar.StopWaiting();
                    this.radWaitingBar.Visible = false;
                    this.checkPictBox.Enabled = true;
                    // Marks the flow done, which makes a later enrollment scan loop stop.
                    finished = true;
                    Application.DoEvents();
                }
            }
            else
                MessageBox.Show(LocalResourceManager.GetString("InsertIdToVerify"), LocalResourceManager.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Returns true only when every configured finger has scanNumber scans and a merged
        /// template. It returns false on a failed read or when exiting or finished is set, and
        /// Register then skips the service step.
        /// </summary>
        bool StartAcquiringFingerprints()
        {
            // New lists, so a retry from the return button starts empty.
            fingerprints = new List<CapturedSubject>();
            mergedFingerprints = new List<byte[]>();
            checkPictBox.Enabled = false;
            foreach (Fingers finger in localSettings.fingerprintSettings.fingers)
            {
                numberOfFingerprintAcquired = 0;
                statusLabel.Text = String.Format("Scan {2} times {0} finger of {1} hand",
                                                                    finger.finger,
                                                                    finger.hand,
                                                                    scanNumber
                                                    );
                for (var i = 0; i < scanNumber; i++)
                {
                    try
                    {
                        // Reset first so a failed read leaves null rather than the previous scan.
                        acquiredFingerprint = null;
                        acquiredFingerprint = FingerprintHelper.AcquireFingerprint();
                        // No scan while the flow goes on (the reader failed) stops it with a
                        // message; so the loop below exits at once.
                        if (acquiredFingerprint == null && !exiting && !finished)
                            throw new Exception(LocalResourceManager.GetString("PleaseScan"));
                        do
                        {
                        }
                        while (acquiredFingerprint == null && !exiting && !finished);
                        // A close or accept during the scan abandons enrollment.
                        if (exiting || finished)
                            return false;

                        // The preview uses Image, while the flows' results use BackgroundImage.
                        pcbImpronta.Image = Image.FromStream(new MemoryStream(acquiredFingerprint.Image));
                        fingerprints.Add(acquiredFingerprint);
                        numberOfFingerprintAcquired++;
                        statusLabel.Text = string.Format("{0} of {1} fingerprints acquired for {2} finger of {3} hand",
                                                                                                                        numberOfFingerprintAcquired,
                                                                                                                        scanNumber,
                                                                                                                        finger.finger,
                                                                                                                        finger.hand);
                        radProgressBar.Value1++;
                        // Pumps pending messages so the preview and progress repaint and a close
                        // or click can set exiting before the next scan.
                        Application.DoEvents();
                    }
                    catch (Exception ex)
                    {
                        // Catches the failed-read exception and image decoding errors. The error
                        // is logged and shown, and enrollment stops.
                        log.Error(ex);
                        MessageBox.Show(ex.Message, LocalResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }
                }
                // Reads indexes 0 to 2 of this finger's scans; a scanNumber below 3 would make
                // this throw outside the try block.
                mergedFingerprints.Add(FingerprintHelper.MergeFingerPrints(fingerprints[0].Template,
                                                                             fingerprints[1].Template,
                                                                             fingerprints[2].Template)
                );
                // Cleared so the next finger's scans start again at index 0.
                fingerprints.Clear();
                radProgressBar.Value1++;
            }
            return true;
        }

        /// <summary>
        /// An owner in any reply means that finger is already enrolled, so the loop stops and
        /// enrollment is shown as failed. Otherwise the templates from every reply are gathered.
        /// </summary>
        void StartIdentifyFingerprints()
        {
            this.radWaitingBar.Visible = true;
            this.radWaitingBar.StartWaiting();
            List<RegisterFingersResponse.FingerTemplate> templates = new List<RegisterFingersResponse.FingerTemplate>();
            foreach (byte[] mergedFing in mergedFingerprints)
            {
                // IndexOf compares array references and adds one to give the 1-based position, for
                // example "Identifying 2 of 2 fingers".
                statusLabel.Text = string.Format("Identifying {0} of {1} fingers", (mergedFingerprints.IndexOf(mergedFing) + 1), mergedFingerprints.Count);
                Application.DoEvents();
                registerResponse = FingerprintHelper.IdentifyMergedFingerprints(mergedFing,localSettings.fingerprintSettings.serviceUrl);
                // The reply replaces the response: closing counts as a cancel until the check button.
                registerResponse.CancelByUser = true;
                if (registerResponse.OwnerId != null)
                {
                    statusLabel.Text = string.Format(LocalResourceManager.GetString("Compatible") + " {0} score: {1}", registerResponse.Owner, registerResponse.Score);
                    MessageBox.Show(string.Format(LocalResourceManager.GetString("Compatible") + " {0} score: {1}", registerResponse.Owner, registerResponse.Score),"",MessageBoxButtons.OK,MessageBoxIcon.Information);
                    pcbImpronta.BackgroundImage = pcbImpronta.Image;
                    pcbImpronta.BackgroundImage = Properties.Resources.fail1;
                    break;
                }
                templates.AddRange(registerResponse.Templates);
            }
            // After the loop registerResponse holds the last reply, or the matching one if the
            // loop broke.
            if(registerResponse.OwnerId == null)
            {
                statusLabel.Text = string.Format(LocalResourceManager.GetString("NotFound"));
                MessageBox.Show(LocalResourceManager.GetString("NotFound"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                pcbImpronta.BackgroundImage = pcbImpronta.Image;
                pcbImpronta.BackgroundImage = Properties.Resources.success1;
                // The last reply's templates are replaced by those gathered from all replies;
                // replies of one template each for two fingers leave two.
                registerResponse.Templates.Clear();
                registerResponse.Templates.AddRange(templates);
            }
                
            this.radWaitingBar.StopWaiting();
            this.radWaitingBar.Visible = false;
            this.checkPictBox.Enabled = true;
            finished = true;
            Application.DoEvents();
        }


        /// <summary>
        /// Clears the display and reruns the same flow chosen on Shown. Each flow sets CancelByUser
        /// itself, so closing still asks for confirmation.
        /// </summary>
        void returnPictBox_Click(object sender, EventArgs e)
        {
            this.checkPictBox.Enabled = false;
            this.pcbImpronta.BackgroundImage = null;
            this.pcbImpronta.Image = null;
            this.statusLabel.Text = "";
            // Resets progress so the increments reach Maximum again.
            this.radProgressBar.Value1 = 0;
            this.registerResponse = new RegisterFingersResponse();
            Application.DoEvents();
            if (identifying)
                Identify();
            else if (string.IsNullOrWhiteSpace(ownerId))
                Register();
            else
                Verify();
        }

        /// <summary>
        /// Accepts the result. Clearing CancelByUser lets FormClosing close without asking, and
        /// exiting stops any scan loop still running.
        /// </summary>
        void checkPictBox_Click(object sender, EventArgs e)
        {
            registerResponse.CancelByUser = false;
            matchResponse.CancelByUser = false;
            exiting = true;
            this.Close();
        }

        /// <summary>
        /// The hover handlers swap the button images on enter and leave.
        /// </summary>
        void returnPictBox_MouseEnter(object sender, EventArgs e)
        {
            returnPictBox.BackgroundImage = Properties.Resources.Delete_hover1;
        }

        void returnPictBox_MouseLeave(object sender, EventArgs e)
        {
            returnPictBox.BackgroundImage = Properties.Resources.Delete1;    
        }

        void checkPictBox_MouseEnter(object sender, EventArgs e)
        {
            checkPictBox.BackgroundImage = Properties.Resources.Check_hover1;
        }

        void checkPictBox_MouseLeave(object sender, EventArgs e)
        {
            checkPictBox.BackgroundImage = Properties.Resources.Check1;
        }

        /// <summary>
        /// Pulizia delle risorse in uso.
        /// </summary>
        /// <param name="disposing">true se le risorse gestite devono essere eliminate; false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pcbImpronta;
        private System.Windows.Forms.PictureBox returnPictBox;
        private System.Windows.Forms.PictureBox checkPictBox;
        private Telerik.WinControls.UI.RadLabel statusLabel;
        private Telerik.WinControls.UI.RadProgressBar radProgressBar;
        private Telerik.WinControls.UI.RadWaitingBar radWaitingBar;

        /// <summary>
        /// Builds the controls from the form's resources and wires the button, hover, Shown and
        /// FormClosing handlers. Shown starts a flow, and FormClosing guards the close.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FingerPrintForm));
            this.pcbImpronta = new System.Windows.Forms.PictureBox();
            this.returnPictBox = new System.Windows.Forms.PictureBox();
            this.checkPictBox = new System.Windows.Forms.PictureBox();
            this.statusLabel = new Telerik.WinControls.UI.RadLabel();
            this.radProgressBar = new Telerik.WinControls.UI.RadProgressBar();
            this.radWaitingBar = new Telerik.WinControls.UI.RadWaitingBar();
            ((System.ComponentModel.ISupportInitialize)(this.pcbImpronta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.returnPictBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkPictBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radProgressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radWaitingBar)).BeginInit();
            this.SuspendLayout();
            // 
            // pcbImpronta
            // 
            resources.ApplyResources(this.pcbImpronta, "pcbImpronta");
            this.pcbImpronta.BackColor = System.Drawing.Color.White;
            this.pcbImpronta.Name = "pcbImpronta";
            this.pcbImpronta.TabStop = false;
            // 
            // returnPictBox
            // 
            resources.ApplyResources(this.returnPictBox, "returnPictBox");
            this.returnPictBox.BackgroundImage = global::LocalServiceManager.Properties.Resources.Delete1;
            this.returnPictBox.Name = "returnPictBox";
            this.returnPictBox.TabStop = false;
            this.returnPictBox.Click += new System.EventHandler(this.returnPictBox_Click);
            this.returnPictBox.MouseEnter += new System.EventHandler(this.returnPictBox_MouseEnter);
            this.returnPictBox.MouseLeave += new System.EventHandler(this.returnPictBox_MouseLeave);
            // 
            // checkPictBox
            // 
            resources.ApplyResources(this.checkPictBox, "checkPictBox");
            this.checkPictBox.BackgroundImage = global::LocalServiceManager.Properties.Resources.Check1;
            this.checkPictBox.Name = "checkPictBox";
            this.checkPictBox.TabStop = false;
            this.checkPictBox.Click += new System.EventHandler(this.checkPictBox_Click);
            this.checkPictBox.MouseEnter += new System.EventHandler(this.checkPictBox_MouseEnter);
            this.checkPictBox.MouseLeave += new System.EventHandler(this.checkPictBox_MouseLeave);
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.statusLabel.Name = "statusLabel";
            // 
            // 
            // 
            this.statusLabel.RootElement.AccessibleDescription = resources.GetString("statusLabel.RootElement.AccessibleDescription");
            this.statusLabel.RootElement.AccessibleName = resources.GetString("statusLabel.RootElement.AccessibleName");
            this.statusLabel.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("statusLabel.RootElement.Alignment")));
            this.statusLabel.RootElement.AngleTransform = ((float)(resources.GetObject("statusLabel.RootElement.AngleTransform")));
            this.statusLabel.RootElement.ControlBounds = new System.Drawing.Rectangle(12, 59, 68, 22);
            this.statusLabel.RootElement.FlipText = ((bool)(resources.GetObject("statusLabel.RootElement.FlipText")));
            this.statusLabel.RootElement.KeyTip = resources.GetString("statusLabel.RootElement.KeyTip");
            this.statusLabel.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("statusLabel.RootElement.Margin")));
            this.statusLabel.RootElement.Text = resources.GetString("statusLabel.RootElement.Text");
            this.statusLabel.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("statusLabel.RootElement.TextOrientation")));
            this.statusLabel.RootElement.ToolTipText = resources.GetString("statusLabel.RootElement.ToolTipText");
            // 
            // radProgressBar
            // 
            resources.ApplyResources(this.radProgressBar, "radProgressBar");
            this.radProgressBar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radProgressBar.Name = "radProgressBar";
            // 
            // 
            // 
            this.radProgressBar.RootElement.AccessibleDescription = resources.GetString("radProgressBar.RootElement.AccessibleDescription");
            this.radProgressBar.RootElement.AccessibleName = resources.GetString("radProgressBar.RootElement.AccessibleName");
            this.radProgressBar.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("radProgressBar.RootElement.Alignment")));
            this.radProgressBar.RootElement.AngleTransform = ((float)(resources.GetObject("radProgressBar.RootElement.AngleTransform")));
            this.radProgressBar.RootElement.ControlBounds = new System.Drawing.Rectangle(12, 18, 422, 30);
            this.radProgressBar.RootElement.FlipText = ((bool)(resources.GetObject("radProgressBar.RootElement.FlipText")));
            this.radProgressBar.RootElement.KeyTip = resources.GetString("radProgressBar.RootElement.KeyTip");
            this.radProgressBar.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("radProgressBar.RootElement.Margin")));
            this.radProgressBar.RootElement.Text = resources.GetString("radProgressBar.RootElement.Text");
            this.radProgressBar.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("radProgressBar.RootElement.TextOrientation")));
            this.radProgressBar.RootElement.ToolTipText = resources.GetString("radProgressBar.RootElement.ToolTipText");
            // 
            // radWaitingBar
            // 
            resources.ApplyResources(this.radWaitingBar, "radWaitingBar");
            this.radWaitingBar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radWaitingBar.Name = "radWaitingBar";
            // 
            // 
            // 
            this.radWaitingBar.RootElement.AccessibleDescription = resources.GetString("radWaitingBar.RootElement.AccessibleDescription");
            this.radWaitingBar.RootElement.AccessibleName = resources.GetString("radWaitingBar.RootElement.AccessibleName");
            this.radWaitingBar.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("radWaitingBar.RootElement.Alignment")));
            this.radWaitingBar.RootElement.AngleTransform = ((float)(resources.GetObject("radWaitingBar.RootElement.AngleTransform")));
            this.radWaitingBar.RootElement.ControlBounds = new System.Drawing.Rectangle(12, 18, 422, 30);
            this.radWaitingBar.RootElement.FlipText = ((bool)(resources.GetObject("radWaitingBar.RootElement.FlipText")));
            this.radWaitingBar.RootElement.KeyTip = resources.GetString("radWaitingBar.RootElement.KeyTip");
            this.radWaitingBar.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("radWaitingBar.RootElement.Margin")));
            this.radWaitingBar.RootElement.Text = resources.GetString("radWaitingBar.RootElement.Text");
            this.radWaitingBar.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("radWaitingBar.RootElement.TextOrientation")));
            this.radWaitingBar.RootElement.ToolTipText = resources.GetString("radWaitingBar.RootElement.ToolTipText");
            // 
            // FingerPrintForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radWaitingBar);
            this.Controls.Add(this.radProgressBar);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.checkPictBox);
            this.Controls.Add(this.returnPictBox);
            this.Controls.Add(this.pcbImpronta);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FingerPrintForm";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FingerPrintForm_FormClosing);
            this.Shown += new System.EventHandler(this.FingerPrintForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pcbImpronta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.returnPictBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkPictBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radProgressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radWaitingBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
