namespace LocalServiceManager
{
    partial class SettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            Telerik.WinControls.UI.RadListDataItem radListDataItem1 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem2 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem3 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.currentUserRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            this.allUsersRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.Update = new System.Windows.Forms.TabPage();
            this.chkSilentUpdate = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtUpdateTimeOut = new Telerik.WinControls.UI.RadTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtServerUpdate = new Telerik.WinControls.UI.RadTextBox();
            this.chkEnableUpdate = new System.Windows.Forms.CheckBox();
            this.Print = new System.Windows.Forms.TabPage();
            this.cmbPdfScaling = new Telerik.WinControls.UI.RadDropDownList();
            this.label15 = new System.Windows.Forms.Label();
            this.printersDropDown = new Telerik.WinControls.UI.RadDropDownList();
            this.radGridView1 = new Telerik.WinControls.UI.RadGridView();
            this.winrgTextbox = new Telerik.WinControls.UI.RadTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Fingerprint = new System.Windows.Forms.TabPage();
            this.enableCheckBox = new System.Windows.Forms.CheckBox();
            this.migdx = new System.Windows.Forms.CheckBox();
            this.andx = new System.Windows.Forms.CheckBox();
            this.meddx = new System.Windows.Forms.CheckBox();
            this.inddx = new System.Windows.Forms.CheckBox();
            this.poldx = new System.Windows.Forms.CheckBox();
            this.polsx = new System.Windows.Forms.CheckBox();
            this.indsx = new System.Windows.Forms.CheckBox();
            this.medsx = new System.Windows.Forms.CheckBox();
            this.ansx = new System.Windows.Forms.CheckBox();
            this.migsx = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.testButton = new Telerik.WinControls.UI.RadButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.urlTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.Scanner = new System.Windows.Forms.TabPage();
            this.testPictureBox = new System.Windows.Forms.PictureBox();
            this.radButton1 = new Telerik.WinControls.UI.RadButton();
            this.label8 = new System.Windows.Forms.Label();
            this.scannerDropDown = new Telerik.WinControls.UI.RadDropDownList();
            this.FirmaDigitale = new System.Windows.Forms.TabPage();
            this.tabControlSign = new System.Windows.Forms.TabControl();
            this.FirmaDigitaleTest = new System.Windows.Forms.TabPage();
            this.rbPAdES = new System.Windows.Forms.RadioButton();
            this.rbCAdES = new System.Windows.Forms.RadioButton();
            this.txtPinSmartCard = new Telerik.WinControls.UI.RadTextBox();
            this.btnSelectFileToSign = new Telerik.WinControls.UI.RadButton();
            this.label9 = new System.Windows.Forms.Label();
            this.btnSign = new Telerik.WinControls.UI.RadButton();
            this.txtFileToSign = new Telerik.WinControls.UI.RadTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.FirmaDigitaleAspetto = new System.Windows.Forms.TabPage();
            this.gbSignFields = new System.Windows.Forms.GroupBox();
            this.cbSignShowReport = new System.Windows.Forms.CheckBox();
            this.cbSignShowRole = new System.Windows.Forms.CheckBox();
            this.cbSignShowValid = new System.Windows.Forms.CheckBox();
            this.cbSignShowIssuer = new System.Windows.Forms.CheckBox();
            this.cbSignShowTime = new System.Windows.Forms.CheckBox();
            this.cbSignShowCF = new System.Windows.Forms.CheckBox();
            this.cbSignShowEMail = new System.Windows.Forms.CheckBox();
            this.cbSignShowCN = new System.Windows.Forms.CheckBox();
            this.label22 = new System.Windows.Forms.Label();
            this.txtSignReason = new System.Windows.Forms.TextBox();
            this.gbSignPos = new System.Windows.Forms.GroupBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtSignPage = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.txtSignH = new System.Windows.Forms.TextBox();
            this.txtSignW = new System.Windows.Forms.TextBox();
            this.txtSignY = new System.Windows.Forms.TextBox();
            this.txtSignX = new System.Windows.Forms.TextBox();
            this.cbFirmaVisibile = new System.Windows.Forms.CheckBox();
            this.lblOwnerSmartCard = new System.Windows.Forms.Label();
            this.btnReadSmartCard = new Telerik.WinControls.UI.RadButton();
            this.Siss = new System.Windows.Forms.TabPage();
            this.txtUrlSissway = new System.Windows.Forms.TextBox();
            this.lblSisswayUrl = new System.Windows.Forms.Label();
            this.txtSISSTimeout = new System.Windows.Forms.NumericUpDown();
            this.lblSISSTimeout = new System.Windows.Forms.Label();
            this.txtUrlSiss = new System.Windows.Forms.TextBox();
            this.lblSissUrl = new System.Windows.Forms.Label();
            this.lbl_SISSOperator = new System.Windows.Forms.Label();
            this.btnReadSISSCard = new System.Windows.Forms.Button();
            this.GraphometricSign = new System.Windows.Forms.TabPage();
            this.label31 = new System.Windows.Forms.Label();
            this.graphoSignReaderDropDown = new Telerik.WinControls.UI.RadDropDownList();
            this.cbGraphoSignFixed = new System.Windows.Forms.CheckBox();
            this.gbGraphoSignPos = new System.Windows.Forms.GroupBox();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.txtGraphoSignGapY = new System.Windows.Forms.TextBox();
            this.txtGraphoSignGapX = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.txtGraphoSignPag = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.txtGraphoSignH = new System.Windows.Forms.TextBox();
            this.txtGraphoSignW = new System.Windows.Forms.TextBox();
            this.txtGraphoSignY = new System.Windows.Forms.TextBox();
            this.txtGraphoSignX = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.gbGraphoTest = new System.Windows.Forms.GroupBox();
            this.radSpinEditor1 = new Telerik.WinControls.UI.RadSpinEditor();
            this.txtFileToSignGrapho = new Telerik.WinControls.UI.RadTextBox();
            this.btnSelectFileToSignGrapho = new Telerik.WinControls.UI.RadButton();
            this.btSignGrapho = new Telerik.WinControls.UI.RadButton();
            this.GraphoDeviceModelDropDown = new Telerik.WinControls.UI.RadDropDownList();
            this.graphoDeviceTypeDropDown = new Telerik.WinControls.UI.RadDropDownList();
            this.AdvancedSettings = new System.Windows.Forms.TabPage();
            this.lblTlsType = new System.Windows.Forms.Label();
            this.dropDownTlsType = new Telerik.WinControls.UI.RadDropDownList();
            this.btnSave = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.PictureBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.currentUserRadioButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allUsersRadioButton)).BeginInit();
            this.tabControl.SuspendLayout();
            this.Update.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtUpdateTimeOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerUpdate)).BeginInit();
            this.Print.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPdfScaling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printersDropDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.winrgTextbox)).BeginInit();
            this.Fingerprint.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.urlTextBox)).BeginInit();
            this.Scanner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.testPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scannerDropDown)).BeginInit();
            this.FirmaDigitale.SuspendLayout();
            this.tabControlSign.SuspendLayout();
            this.FirmaDigitaleTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPinSmartCard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSelectFileToSign)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSign)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileToSign)).BeginInit();
            this.FirmaDigitaleAspetto.SuspendLayout();
            this.gbSignFields.SuspendLayout();
            this.gbSignPos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnReadSmartCard)).BeginInit();
            this.Siss.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSISSTimeout)).BeginInit();
            this.GraphometricSign.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.graphoSignReaderDropDown)).BeginInit();
            this.gbGraphoSignPos.SuspendLayout();
            this.gbGraphoTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radSpinEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileToSignGrapho)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSelectFileToSignGrapho)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btSignGrapho)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GraphoDeviceModelDropDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.graphoDeviceTypeDropDown)).BeginInit();
            this.AdvancedSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownTlsType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            this.SuspendLayout();
            // 
            // currentUserRadioButton
            // 
            this.currentUserRadioButton.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.currentUserRadioButton.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.currentUserRadioButton, "currentUserRadioButton");
            this.currentUserRadioButton.Name = "currentUserRadioButton";
            this.currentUserRadioButton.RootElement.ControlBounds = new System.Drawing.Rectangle(15, 550, 135, 27);
            this.currentUserRadioButton.RootElement.StretchHorizontally = true;
            this.currentUserRadioButton.RootElement.StretchVertically = true;
            this.currentUserRadioButton.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // allUsersRadioButton
            // 
            this.allUsersRadioButton.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.allUsersRadioButton, "allUsersRadioButton");
            this.allUsersRadioButton.Name = "allUsersRadioButton";
            this.allUsersRadioButton.RootElement.ControlBounds = new System.Drawing.Rectangle(176, 550, 104, 27);
            this.allUsersRadioButton.RootElement.StretchHorizontally = true;
            this.allUsersRadioButton.RootElement.StretchVertically = true;
            this.allUsersRadioButton.TabStop = false;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.Update);
            this.tabControl.Controls.Add(this.Print);
            this.tabControl.Controls.Add(this.Fingerprint);
            this.tabControl.Controls.Add(this.Scanner);
            this.tabControl.Controls.Add(this.FirmaDigitale);
            this.tabControl.Controls.Add(this.Siss);
            this.tabControl.Controls.Add(this.GraphometricSign);
            this.tabControl.Controls.Add(this.AdvancedSettings);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // Update
            // 
            this.Update.Controls.Add(this.chkSilentUpdate);
            this.Update.Controls.Add(this.label14);
            this.Update.Controls.Add(this.label12);
            this.Update.Controls.Add(this.txtUpdateTimeOut);
            this.Update.Controls.Add(this.label10);
            this.Update.Controls.Add(this.label11);
            this.Update.Controls.Add(this.txtServerUpdate);
            this.Update.Controls.Add(this.chkEnableUpdate);
            resources.ApplyResources(this.Update, "Update");
            this.Update.Name = "Update";
            this.Update.UseVisualStyleBackColor = true;
            // 
            // chkSilentUpdate
            // 
            resources.ApplyResources(this.chkSilentUpdate, "chkSilentUpdate");
            this.chkSilentUpdate.Name = "chkSilentUpdate";
            this.chkSilentUpdate.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // txtUpdateTimeOut
            // 
            this.txtUpdateTimeOut.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.txtUpdateTimeOut, "txtUpdateTimeOut");
            this.txtUpdateTimeOut.Name = "txtUpdateTimeOut";
            this.txtUpdateTimeOut.RootElement.ControlBounds = new System.Drawing.Rectangle(147, 136, 81, 33);
            this.txtUpdateTimeOut.RootElement.StretchVertically = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // txtServerUpdate
            // 
            this.txtServerUpdate.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.txtServerUpdate, "txtServerUpdate");
            this.txtServerUpdate.Name = "txtServerUpdate";
            this.txtServerUpdate.RootElement.ControlBounds = new System.Drawing.Rectangle(147, 84, 492, 28);
            this.txtServerUpdate.RootElement.StretchVertically = true;
            // 
            // chkEnableUpdate
            // 
            resources.ApplyResources(this.chkEnableUpdate, "chkEnableUpdate");
            this.chkEnableUpdate.Name = "chkEnableUpdate";
            this.chkEnableUpdate.UseVisualStyleBackColor = true;
            // 
            // Print
            // 
            this.Print.Controls.Add(this.cmbPdfScaling);
            this.Print.Controls.Add(this.label15);
            this.Print.Controls.Add(this.printersDropDown);
            this.Print.Controls.Add(this.radGridView1);
            this.Print.Controls.Add(this.winrgTextbox);
            this.Print.Controls.Add(this.label2);
            this.Print.Controls.Add(this.label1);
            this.Print.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.Print, "Print");
            this.Print.Name = "Print";
            this.Print.UseVisualStyleBackColor = true;
            // 
            // cmbPdfScaling
            // 
            this.cmbPdfScaling.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmbPdfScaling.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            radListDataItem1.Text = "None";
            radListDataItem2.Text = "Reduce";
            radListDataItem3.Text = "Fit";
            this.cmbPdfScaling.Items.Add(radListDataItem1);
            this.cmbPdfScaling.Items.Add(radListDataItem2);
            this.cmbPdfScaling.Items.Add(radListDataItem3);
            resources.ApplyResources(this.cmbPdfScaling, "cmbPdfScaling");
            this.cmbPdfScaling.Name = "cmbPdfScaling";
            this.cmbPdfScaling.RootElement.ControlBounds = new System.Drawing.Rectangle(528, 39, 150, 33);
            this.cmbPdfScaling.RootElement.StretchVertically = true;
            // 
            // label15
            // 
            this.label15.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // printersDropDown
            // 
            this.printersDropDown.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.printersDropDown, "printersDropDown");
            this.printersDropDown.Name = "printersDropDown";
            this.printersDropDown.RootElement.ControlBounds = new System.Drawing.Rectangle(195, 93, 483, 33);
            this.printersDropDown.RootElement.StretchVertically = true;
            // 
            // radGridView1
            // 
            this.radGridView1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.radGridView1, "radGridView1");
            this.radGridView1.ForeColor = System.Drawing.Color.Black;
            // 
            // 
            // 
            this.radGridView1.MasterTemplate.AllowAddNewRow = false;
            this.radGridView1.MasterTemplate.AutoGenerateColumns = false;
            this.radGridView1.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.radGridView1.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.radGridView1.Name = "radGridView1";
            // 
            // 
            // 
            this.radGridView1.RootElement.AccessibleDescription = resources.GetString("radGridView1.RootElement.AccessibleDescription");
            this.radGridView1.RootElement.AccessibleName = resources.GetString("radGridView1.RootElement.AccessibleName");
            this.radGridView1.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("radGridView1.RootElement.Alignment")));
            this.radGridView1.RootElement.AngleTransform = ((float)(resources.GetObject("radGridView1.RootElement.AngleTransform")));
            this.radGridView1.RootElement.ControlBounds = new System.Drawing.Rectangle(9, 146, 916, 304);
            this.radGridView1.RootElement.FlipText = ((bool)(resources.GetObject("radGridView1.RootElement.FlipText")));
            this.radGridView1.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("radGridView1.RootElement.Margin")));
            this.radGridView1.RootElement.Text = resources.GetString("radGridView1.RootElement.Text");
            this.radGridView1.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("radGridView1.RootElement.TextOrientation")));
            this.radGridView1.ShowGroupPanel = false;
            // 
            // winrgTextbox
            // 
            this.winrgTextbox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.winrgTextbox, "winrgTextbox");
            this.winrgTextbox.Name = "winrgTextbox";
            this.winrgTextbox.RootElement.ControlBounds = new System.Drawing.Rectangle(195, 39, 154, 33);
            this.winrgTextbox.RootElement.StretchVertically = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            // 
            // Fingerprint
            // 
            this.Fingerprint.Controls.Add(this.enableCheckBox);
            this.Fingerprint.Controls.Add(this.migdx);
            this.Fingerprint.Controls.Add(this.andx);
            this.Fingerprint.Controls.Add(this.meddx);
            this.Fingerprint.Controls.Add(this.inddx);
            this.Fingerprint.Controls.Add(this.poldx);
            this.Fingerprint.Controls.Add(this.polsx);
            this.Fingerprint.Controls.Add(this.indsx);
            this.Fingerprint.Controls.Add(this.medsx);
            this.Fingerprint.Controls.Add(this.ansx);
            this.Fingerprint.Controls.Add(this.migsx);
            this.Fingerprint.Controls.Add(this.pictureBox1);
            this.Fingerprint.Controls.Add(this.testButton);
            this.Fingerprint.Controls.Add(this.label4);
            this.Fingerprint.Controls.Add(this.label3);
            this.Fingerprint.Controls.Add(this.label6);
            this.Fingerprint.Controls.Add(this.label7);
            this.Fingerprint.Controls.Add(this.urlTextBox);
            resources.ApplyResources(this.Fingerprint, "Fingerprint");
            this.Fingerprint.Name = "Fingerprint";
            this.Fingerprint.UseVisualStyleBackColor = true;
            // 
            // enableCheckBox
            // 
            resources.ApplyResources(this.enableCheckBox, "enableCheckBox");
            this.enableCheckBox.Name = "enableCheckBox";
            this.enableCheckBox.UseVisualStyleBackColor = true;
            // 
            // migdx
            // 
            resources.ApplyResources(this.migdx, "migdx");
            this.migdx.Name = "migdx";
            this.migdx.UseVisualStyleBackColor = true;
            // 
            // andx
            // 
            resources.ApplyResources(this.andx, "andx");
            this.andx.Name = "andx";
            this.andx.UseVisualStyleBackColor = true;
            // 
            // meddx
            // 
            resources.ApplyResources(this.meddx, "meddx");
            this.meddx.Name = "meddx";
            this.meddx.UseVisualStyleBackColor = true;
            // 
            // inddx
            // 
            resources.ApplyResources(this.inddx, "inddx");
            this.inddx.Name = "inddx";
            this.inddx.UseVisualStyleBackColor = true;
            // 
            // poldx
            // 
            resources.ApplyResources(this.poldx, "poldx");
            this.poldx.Name = "poldx";
            this.poldx.UseVisualStyleBackColor = true;
            // 
            // polsx
            // 
            resources.ApplyResources(this.polsx, "polsx");
            this.polsx.Name = "polsx";
            this.polsx.UseVisualStyleBackColor = true;
            // 
            // indsx
            // 
            resources.ApplyResources(this.indsx, "indsx");
            this.indsx.Name = "indsx";
            this.indsx.UseVisualStyleBackColor = true;
            // 
            // medsx
            // 
            resources.ApplyResources(this.medsx, "medsx");
            this.medsx.Name = "medsx";
            this.medsx.UseVisualStyleBackColor = true;
            // 
            // ansx
            // 
            resources.ApplyResources(this.ansx, "ansx");
            this.ansx.Name = "ansx";
            this.ansx.UseVisualStyleBackColor = true;
            // 
            // migsx
            // 
            resources.ApplyResources(this.migsx, "migsx");
            this.migsx.Name = "migsx";
            this.migsx.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::LocalServiceManager.Properties.Resources.Hands;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // testButton
            // 
            this.testButton.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.testButton, "testButton");
            this.testButton.Name = "testButton";
            this.testButton.RootElement.ControlBounds = new System.Drawing.Rectangle(866, 374, 54, 36);
            this.testButton.Click += new System.EventHandler(this.testButton_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // urlTextBox
            // 
            this.urlTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.urlTextBox, "urlTextBox");
            this.urlTextBox.Name = "urlTextBox";
            this.urlTextBox.RootElement.ControlBounds = new System.Drawing.Rectangle(90, 376, 770, 28);
            this.urlTextBox.RootElement.StretchVertically = true;
            // 
            // Scanner
            // 
            this.Scanner.Controls.Add(this.testPictureBox);
            this.Scanner.Controls.Add(this.radButton1);
            this.Scanner.Controls.Add(this.label8);
            this.Scanner.Controls.Add(this.scannerDropDown);
            resources.ApplyResources(this.Scanner, "Scanner");
            this.Scanner.Name = "Scanner";
            this.Scanner.UseVisualStyleBackColor = true;
            // 
            // testPictureBox
            // 
            resources.ApplyResources(this.testPictureBox, "testPictureBox");
            this.testPictureBox.Name = "testPictureBox";
            this.testPictureBox.TabStop = false;
            // 
            // radButton1
            // 
            this.radButton1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.radButton1, "radButton1");
            this.radButton1.Name = "radButton1";
            this.radButton1.RootElement.ControlBounds = new System.Drawing.Rectangle(22, 87, 165, 36);
            this.radButton1.Click += new System.EventHandler(this.btnTestScanner_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            // 
            // scannerDropDown
            // 
            this.scannerDropDown.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.scannerDropDown, "scannerDropDown");
            this.scannerDropDown.Name = "scannerDropDown";
            this.scannerDropDown.RootElement.ControlBounds = new System.Drawing.Rectangle(195, 22, 483, 33);
            this.scannerDropDown.RootElement.StretchVertically = true;
            // 
            // FirmaDigitale
            // 
            this.FirmaDigitale.Controls.Add(this.tabControlSign);
            this.FirmaDigitale.Controls.Add(this.lblOwnerSmartCard);
            this.FirmaDigitale.Controls.Add(this.btnReadSmartCard);
            resources.ApplyResources(this.FirmaDigitale, "FirmaDigitale");
            this.FirmaDigitale.Name = "FirmaDigitale";
            this.FirmaDigitale.UseVisualStyleBackColor = true;
            // 
            // tabControlSign
            // 
            resources.ApplyResources(this.tabControlSign, "tabControlSign");
            this.tabControlSign.Controls.Add(this.FirmaDigitaleTest);
            this.tabControlSign.Controls.Add(this.FirmaDigitaleAspetto);
            this.tabControlSign.Name = "tabControlSign";
            this.tabControlSign.SelectedIndex = 0;
            // 
            // FirmaDigitaleTest
            // 
            this.FirmaDigitaleTest.Controls.Add(this.rbPAdES);
            this.FirmaDigitaleTest.Controls.Add(this.rbCAdES);
            this.FirmaDigitaleTest.Controls.Add(this.txtPinSmartCard);
            this.FirmaDigitaleTest.Controls.Add(this.btnSelectFileToSign);
            this.FirmaDigitaleTest.Controls.Add(this.label9);
            this.FirmaDigitaleTest.Controls.Add(this.btnSign);
            this.FirmaDigitaleTest.Controls.Add(this.txtFileToSign);
            this.FirmaDigitaleTest.Controls.Add(this.label13);
            resources.ApplyResources(this.FirmaDigitaleTest, "FirmaDigitaleTest");
            this.FirmaDigitaleTest.Name = "FirmaDigitaleTest";
            this.FirmaDigitaleTest.UseVisualStyleBackColor = true;
            // 
            // rbPAdES
            // 
            resources.ApplyResources(this.rbPAdES, "rbPAdES");
            this.rbPAdES.Name = "rbPAdES";
            this.rbPAdES.UseVisualStyleBackColor = true;
            // 
            // rbCAdES
            // 
            resources.ApplyResources(this.rbCAdES, "rbCAdES");
            this.rbCAdES.Checked = true;
            this.rbCAdES.Name = "rbCAdES";
            this.rbCAdES.TabStop = true;
            this.rbCAdES.UseVisualStyleBackColor = true;
            // 
            // txtPinSmartCard
            // 
            this.txtPinSmartCard.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.txtPinSmartCard, "txtPinSmartCard");
            this.txtPinSmartCard.Name = "txtPinSmartCard";
            this.txtPinSmartCard.PasswordChar = '*';
            this.txtPinSmartCard.RootElement.ControlBounds = new System.Drawing.Rectangle(14, 110, 150, 28);
            this.txtPinSmartCard.RootElement.StretchVertically = true;
            // 
            // btnSelectFileToSign
            // 
            this.btnSelectFileToSign.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.btnSelectFileToSign, "btnSelectFileToSign");
            this.btnSelectFileToSign.Name = "btnSelectFileToSign";
            this.btnSelectFileToSign.RootElement.ControlBounds = new System.Drawing.Rectangle(597, 108, 45, 36);
            this.btnSelectFileToSign.Click += new System.EventHandler(this.btnSelectFileToSign_Click);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Name = "label9";
            // 
            // btnSign
            // 
            this.btnSign.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.btnSign, "btnSign");
            this.btnSign.Name = "btnSign";
            this.btnSign.RootElement.ControlBounds = new System.Drawing.Rectangle(711, 108, 165, 36);
            this.btnSign.Click += new System.EventHandler(this.btnSign_Click);
            // 
            // txtFileToSign
            // 
            this.txtFileToSign.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.txtFileToSign, "txtFileToSign");
            this.txtFileToSign.Name = "txtFileToSign";
            this.txtFileToSign.RootElement.ControlBounds = new System.Drawing.Rectangle(171, 110, 423, 38);
            this.txtFileToSign.RootElement.Enabled = false;
            this.txtFileToSign.RootElement.StretchVertically = true;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Name = "label13";
            // 
            // FirmaDigitaleAspetto
            // 
            this.FirmaDigitaleAspetto.Controls.Add(this.gbSignFields);
            this.FirmaDigitaleAspetto.Controls.Add(this.gbSignPos);
            this.FirmaDigitaleAspetto.Controls.Add(this.cbFirmaVisibile);
            resources.ApplyResources(this.FirmaDigitaleAspetto, "FirmaDigitaleAspetto");
            this.FirmaDigitaleAspetto.Name = "FirmaDigitaleAspetto";
            this.FirmaDigitaleAspetto.UseVisualStyleBackColor = true;
            // 
            // gbSignFields
            // 
            this.gbSignFields.Controls.Add(this.cbSignShowReport);
            this.gbSignFields.Controls.Add(this.cbSignShowRole);
            this.gbSignFields.Controls.Add(this.cbSignShowValid);
            this.gbSignFields.Controls.Add(this.cbSignShowIssuer);
            this.gbSignFields.Controls.Add(this.cbSignShowTime);
            this.gbSignFields.Controls.Add(this.cbSignShowCF);
            this.gbSignFields.Controls.Add(this.cbSignShowEMail);
            this.gbSignFields.Controls.Add(this.cbSignShowCN);
            this.gbSignFields.Controls.Add(this.label22);
            this.gbSignFields.Controls.Add(this.txtSignReason);
            resources.ApplyResources(this.gbSignFields, "gbSignFields");
            this.gbSignFields.Name = "gbSignFields";
            this.gbSignFields.TabStop = false;
            // 
            // cbSignShowReport
            // 
            resources.ApplyResources(this.cbSignShowReport, "cbSignShowReport");
            this.cbSignShowReport.Name = "cbSignShowReport";
            this.cbSignShowReport.UseVisualStyleBackColor = true;
            // 
            // cbSignShowRole
            // 
            resources.ApplyResources(this.cbSignShowRole, "cbSignShowRole");
            this.cbSignShowRole.Name = "cbSignShowRole";
            this.cbSignShowRole.UseVisualStyleBackColor = true;
            // 
            // cbSignShowValid
            // 
            resources.ApplyResources(this.cbSignShowValid, "cbSignShowValid");
            this.cbSignShowValid.Name = "cbSignShowValid";
            this.cbSignShowValid.UseVisualStyleBackColor = true;
            // 
            // cbSignShowIssuer
            // 
            resources.ApplyResources(this.cbSignShowIssuer, "cbSignShowIssuer");
            this.cbSignShowIssuer.Name = "cbSignShowIssuer";
            this.cbSignShowIssuer.UseVisualStyleBackColor = true;
            // 
            // cbSignShowTime
            // 
            resources.ApplyResources(this.cbSignShowTime, "cbSignShowTime");
            this.cbSignShowTime.Name = "cbSignShowTime";
            this.cbSignShowTime.UseVisualStyleBackColor = true;
            // 
            // cbSignShowCF
            // 
            resources.ApplyResources(this.cbSignShowCF, "cbSignShowCF");
            this.cbSignShowCF.Name = "cbSignShowCF";
            this.cbSignShowCF.UseVisualStyleBackColor = true;
            // 
            // cbSignShowEMail
            // 
            resources.ApplyResources(this.cbSignShowEMail, "cbSignShowEMail");
            this.cbSignShowEMail.Name = "cbSignShowEMail";
            this.cbSignShowEMail.UseVisualStyleBackColor = true;
            // 
            // cbSignShowCN
            // 
            resources.ApplyResources(this.cbSignShowCN, "cbSignShowCN");
            this.cbSignShowCN.Name = "cbSignShowCN";
            this.cbSignShowCN.UseVisualStyleBackColor = true;
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // txtSignReason
            // 
            resources.ApplyResources(this.txtSignReason, "txtSignReason");
            this.txtSignReason.Name = "txtSignReason";
            // 
            // gbSignPos
            // 
            this.gbSignPos.Controls.Add(this.label19);
            this.gbSignPos.Controls.Add(this.txtSignPage);
            this.gbSignPos.Controls.Add(this.label17);
            this.gbSignPos.Controls.Add(this.label18);
            this.gbSignPos.Controls.Add(this.label20);
            this.gbSignPos.Controls.Add(this.label21);
            this.gbSignPos.Controls.Add(this.txtSignH);
            this.gbSignPos.Controls.Add(this.txtSignW);
            this.gbSignPos.Controls.Add(this.txtSignY);
            this.gbSignPos.Controls.Add(this.txtSignX);
            resources.ApplyResources(this.gbSignPos, "gbSignPos");
            this.gbSignPos.Name = "gbSignPos";
            this.gbSignPos.TabStop = false;
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // txtSignPage
            // 
            resources.ApplyResources(this.txtSignPage, "txtSignPage");
            this.txtSignPage.Name = "txtSignPage";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // txtSignH
            // 
            resources.ApplyResources(this.txtSignH, "txtSignH");
            this.txtSignH.Name = "txtSignH";
            // 
            // txtSignW
            // 
            resources.ApplyResources(this.txtSignW, "txtSignW");
            this.txtSignW.Name = "txtSignW";
            // 
            // txtSignY
            // 
            resources.ApplyResources(this.txtSignY, "txtSignY");
            this.txtSignY.Name = "txtSignY";
            // 
            // txtSignX
            // 
            resources.ApplyResources(this.txtSignX, "txtSignX");
            this.txtSignX.Name = "txtSignX";
            // 
            // cbFirmaVisibile
            // 
            resources.ApplyResources(this.cbFirmaVisibile, "cbFirmaVisibile");
            this.cbFirmaVisibile.Name = "cbFirmaVisibile";
            this.cbFirmaVisibile.UseVisualStyleBackColor = true;
            this.cbFirmaVisibile.CheckedChanged += new System.EventHandler(this.cbFirmaVisibile_CheckedChanged);
            // 
            // lblOwnerSmartCard
            // 
            resources.ApplyResources(this.lblOwnerSmartCard, "lblOwnerSmartCard");
            this.lblOwnerSmartCard.ForeColor = System.Drawing.Color.Black;
            this.lblOwnerSmartCard.Name = "lblOwnerSmartCard";
            // 
            // btnReadSmartCard
            // 
            this.btnReadSmartCard.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.btnReadSmartCard, "btnReadSmartCard");
            this.btnReadSmartCard.Name = "btnReadSmartCard";
            this.btnReadSmartCard.RootElement.ControlBounds = new System.Drawing.Rectangle(735, 27, 165, 36);
            this.btnReadSmartCard.Click += new System.EventHandler(this.btnReadSmartCard_Click);
            // 
            // Siss
            // 
            this.Siss.Controls.Add(this.txtUrlSissway);
            this.Siss.Controls.Add(this.lblSisswayUrl);
            this.Siss.Controls.Add(this.txtSISSTimeout);
            this.Siss.Controls.Add(this.lblSISSTimeout);
            this.Siss.Controls.Add(this.txtUrlSiss);
            this.Siss.Controls.Add(this.lblSissUrl);
            this.Siss.Controls.Add(this.lbl_SISSOperator);
            this.Siss.Controls.Add(this.btnReadSISSCard);
            resources.ApplyResources(this.Siss, "Siss");
            this.Siss.Name = "Siss";
            this.Siss.UseVisualStyleBackColor = true;
            // 
            // txtUrlSissway
            // 
            resources.ApplyResources(this.txtUrlSissway, "txtUrlSissway");
            this.txtUrlSissway.Name = "txtUrlSissway";
            // 
            // lblSisswayUrl
            // 
            resources.ApplyResources(this.lblSisswayUrl, "lblSisswayUrl");
            this.lblSisswayUrl.Name = "lblSisswayUrl";
            // 
            // txtSISSTimeout
            // 
            resources.ApplyResources(this.txtSISSTimeout, "txtSISSTimeout");
            this.txtSISSTimeout.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.txtSISSTimeout.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtSISSTimeout.Name = "txtSISSTimeout";
            this.txtSISSTimeout.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblSISSTimeout
            // 
            resources.ApplyResources(this.lblSISSTimeout, "lblSISSTimeout");
            this.lblSISSTimeout.Name = "lblSISSTimeout";
            // 
            // txtUrlSiss
            // 
            resources.ApplyResources(this.txtUrlSiss, "txtUrlSiss");
            this.txtUrlSiss.Name = "txtUrlSiss";
            // 
            // lblSissUrl
            // 
            resources.ApplyResources(this.lblSissUrl, "lblSissUrl");
            this.lblSissUrl.Name = "lblSissUrl";
            // 
            // lbl_SISSOperator
            // 
            resources.ApplyResources(this.lbl_SISSOperator, "lbl_SISSOperator");
            this.lbl_SISSOperator.Name = "lbl_SISSOperator";
            // 
            // btnReadSISSCard
            // 
            resources.ApplyResources(this.btnReadSISSCard, "btnReadSISSCard");
            this.btnReadSISSCard.Name = "btnReadSISSCard";
            this.btnReadSISSCard.UseVisualStyleBackColor = true;
            this.btnReadSISSCard.Click += new System.EventHandler(this.btnReadSISSCard_Click);
            // 
            // GraphometricSign
            // 
            this.GraphometricSign.Controls.Add(this.label31);
            this.GraphometricSign.Controls.Add(this.graphoSignReaderDropDown);
            this.GraphometricSign.Controls.Add(this.cbGraphoSignFixed);
            this.GraphometricSign.Controls.Add(this.gbGraphoSignPos);
            this.GraphometricSign.Controls.Add(this.label23);
            this.GraphometricSign.Controls.Add(this.label16);
            this.GraphometricSign.Controls.Add(this.gbGraphoTest);
            this.GraphometricSign.Controls.Add(this.GraphoDeviceModelDropDown);
            this.GraphometricSign.Controls.Add(this.graphoDeviceTypeDropDown);
            resources.ApplyResources(this.GraphometricSign, "GraphometricSign");
            this.GraphometricSign.Name = "GraphometricSign";
            this.GraphometricSign.UseVisualStyleBackColor = true;
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.ForeColor = System.Drawing.Color.Black;
            this.label31.Name = "label31";
            // 
            // graphoSignReaderDropDown
            // 
            this.graphoSignReaderDropDown.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.graphoSignReaderDropDown, "graphoSignReaderDropDown");
            this.graphoSignReaderDropDown.Name = "graphoSignReaderDropDown";
            this.graphoSignReaderDropDown.RootElement.ControlBounds = new System.Drawing.Rectangle(176, 184, 378, 39);
            this.graphoSignReaderDropDown.RootElement.StretchVertically = true;
            // 
            // cbGraphoSignFixed
            // 
            resources.ApplyResources(this.cbGraphoSignFixed, "cbGraphoSignFixed");
            this.cbGraphoSignFixed.Name = "cbGraphoSignFixed";
            this.cbGraphoSignFixed.UseVisualStyleBackColor = true;
            this.cbGraphoSignFixed.CheckedChanged += new System.EventHandler(this.cbGraphoSignFixed_CheckedChanged);
            // 
            // gbGraphoSignPos
            // 
            this.gbGraphoSignPos.Controls.Add(this.label29);
            this.gbGraphoSignPos.Controls.Add(this.label30);
            this.gbGraphoSignPos.Controls.Add(this.txtGraphoSignGapY);
            this.gbGraphoSignPos.Controls.Add(this.txtGraphoSignGapX);
            this.gbGraphoSignPos.Controls.Add(this.label24);
            this.gbGraphoSignPos.Controls.Add(this.txtGraphoSignPag);
            this.gbGraphoSignPos.Controls.Add(this.label25);
            this.gbGraphoSignPos.Controls.Add(this.label26);
            this.gbGraphoSignPos.Controls.Add(this.label27);
            this.gbGraphoSignPos.Controls.Add(this.label28);
            this.gbGraphoSignPos.Controls.Add(this.txtGraphoSignH);
            this.gbGraphoSignPos.Controls.Add(this.txtGraphoSignW);
            this.gbGraphoSignPos.Controls.Add(this.txtGraphoSignY);
            this.gbGraphoSignPos.Controls.Add(this.txtGraphoSignX);
            resources.ApplyResources(this.gbGraphoSignPos, "gbGraphoSignPos");
            this.gbGraphoSignPos.Name = "gbGraphoSignPos";
            this.gbGraphoSignPos.TabStop = false;
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // txtGraphoSignGapY
            // 
            resources.ApplyResources(this.txtGraphoSignGapY, "txtGraphoSignGapY");
            this.txtGraphoSignGapY.Name = "txtGraphoSignGapY";
            // 
            // txtGraphoSignGapX
            // 
            resources.ApplyResources(this.txtGraphoSignGapX, "txtGraphoSignGapX");
            this.txtGraphoSignGapX.Name = "txtGraphoSignGapX";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // txtGraphoSignPag
            // 
            resources.ApplyResources(this.txtGraphoSignPag, "txtGraphoSignPag");
            this.txtGraphoSignPag.Name = "txtGraphoSignPag";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // txtGraphoSignH
            // 
            resources.ApplyResources(this.txtGraphoSignH, "txtGraphoSignH");
            this.txtGraphoSignH.Name = "txtGraphoSignH";
            // 
            // txtGraphoSignW
            // 
            resources.ApplyResources(this.txtGraphoSignW, "txtGraphoSignW");
            this.txtGraphoSignW.Name = "txtGraphoSignW";
            // 
            // txtGraphoSignY
            // 
            resources.ApplyResources(this.txtGraphoSignY, "txtGraphoSignY");
            this.txtGraphoSignY.Name = "txtGraphoSignY";
            // 
            // txtGraphoSignX
            // 
            resources.ApplyResources(this.txtGraphoSignX, "txtGraphoSignX");
            this.txtGraphoSignX.Name = "txtGraphoSignX";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.ForeColor = System.Drawing.Color.Black;
            this.label23.Name = "label23";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Name = "label16";
            // 
            // gbGraphoTest
            // 
            this.gbGraphoTest.Controls.Add(this.label5);
            this.gbGraphoTest.Controls.Add(this.radSpinEditor1);
            this.gbGraphoTest.Controls.Add(this.txtFileToSignGrapho);
            this.gbGraphoTest.Controls.Add(this.btnSelectFileToSignGrapho);
            this.gbGraphoTest.Controls.Add(this.btSignGrapho);
            resources.ApplyResources(this.gbGraphoTest, "gbGraphoTest");
            this.gbGraphoTest.Name = "gbGraphoTest";
            this.gbGraphoTest.TabStop = false;
            // 
            // radSpinEditor1
            // 
            resources.ApplyResources(this.radSpinEditor1, "radSpinEditor1");
            this.radSpinEditor1.Name = "radSpinEditor1";
            this.radSpinEditor1.NullableValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.radSpinEditor1.TabStop = false;
            this.radSpinEditor1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // txtFileToSignGrapho
            // 
            resources.ApplyResources(this.txtFileToSignGrapho, "txtFileToSignGrapho");
            this.txtFileToSignGrapho.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtFileToSignGrapho.Name = "txtFileToSignGrapho";
            this.txtFileToSignGrapho.RootElement.ControlBounds = new System.Drawing.Rectangle(20, 78, 420, 57);
            this.txtFileToSignGrapho.RootElement.Enabled = false;
            // 
            // btnSelectFileToSignGrapho
            // 
            this.btnSelectFileToSignGrapho.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.btnSelectFileToSignGrapho, "btnSelectFileToSignGrapho");
            this.btnSelectFileToSignGrapho.Name = "btnSelectFileToSignGrapho";
            this.btnSelectFileToSignGrapho.RootElement.ControlBounds = new System.Drawing.Rectangle(446, 76, 45, 36);
            this.btnSelectFileToSignGrapho.Click += new System.EventHandler(this.btnSelectFileToSignGrapho_Click);
            // 
            // btSignGrapho
            // 
            this.btSignGrapho.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.btSignGrapho, "btSignGrapho");
            this.btSignGrapho.Name = "btSignGrapho";
            this.btSignGrapho.RootElement.ControlBounds = new System.Drawing.Rectangle(621, 70, 165, 36);
            this.btSignGrapho.Click += new System.EventHandler(this.btSignGrapho_Click);
            // 
            // GraphoDeviceModelDropDown
            // 
            this.GraphoDeviceModelDropDown.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.GraphoDeviceModelDropDown, "GraphoDeviceModelDropDown");
            this.GraphoDeviceModelDropDown.Name = "GraphoDeviceModelDropDown";
            this.GraphoDeviceModelDropDown.RootElement.ControlBounds = new System.Drawing.Rectangle(177, 118, 378, 39);
            this.GraphoDeviceModelDropDown.RootElement.StretchVertically = true;
            // 
            // graphoDeviceTypeDropDown
            // 
            this.graphoDeviceTypeDropDown.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.graphoDeviceTypeDropDown, "graphoDeviceTypeDropDown");
            this.graphoDeviceTypeDropDown.Name = "graphoDeviceTypeDropDown";
            this.graphoDeviceTypeDropDown.RootElement.ControlBounds = new System.Drawing.Rectangle(176, 52, 378, 39);
            this.graphoDeviceTypeDropDown.RootElement.StretchVertically = true;
            this.graphoDeviceTypeDropDown.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.graphoDeviceTypeDropDown_SelectedIndexChanged);
            // 
            // AdvancedSettings
            // 
            this.AdvancedSettings.Controls.Add(this.lblTlsType);
            this.AdvancedSettings.Controls.Add(this.dropDownTlsType);
            resources.ApplyResources(this.AdvancedSettings, "AdvancedSettings");
            this.AdvancedSettings.Name = "AdvancedSettings";
            this.AdvancedSettings.UseVisualStyleBackColor = true;
            // 
            // lblTlsType
            // 
            resources.ApplyResources(this.lblTlsType, "lblTlsType");
            this.lblTlsType.ForeColor = System.Drawing.Color.Black;
            this.lblTlsType.Name = "lblTlsType";
            // 
            // dropDownTlsType
            // 
            this.dropDownTlsType.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.dropDownTlsType, "dropDownTlsType");
            this.dropDownTlsType.Name = "dropDownTlsType";
            this.dropDownTlsType.RootElement.ControlBounds = new System.Drawing.Rectangle(216, 45, 378, 39);
            this.dropDownTlsType.RootElement.StretchVertically = true;
            // 
            // btnSave
            // 
            this.btnSave.BackgroundImage = global::LocalServiceManager.Properties.Resources.Save1;
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.TabStop = false;
            this.btnSave.Click += new System.EventHandler(this.saveButton_Click);
            this.btnSave.MouseEnter += new System.EventHandler(this.btnSave_MouseEnter);
            this.btnSave.MouseLeave += new System.EventHandler(this.btnSave_MouseLeave);
            // 
            // btnCancel
            // 
            this.btnCancel.BackgroundImage = global::LocalServiceManager.Properties.Resources.Delete1;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabStop = false;
            this.btnCancel.Click += new System.EventHandler(this.cancelButton_Click);
            this.btnCancel.MouseEnter += new System.EventHandler(this.btnCancel_MouseEnter);
            this.btnCancel.MouseLeave += new System.EventHandler(this.btnCancel_MouseLeave);
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            // 
            // SettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.allUsersRadioButton);
            this.Controls.Add(this.currentUserRadioButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            ((System.ComponentModel.ISupportInitialize)(this.currentUserRadioButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allUsersRadioButton)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.Update.ResumeLayout(false);
            this.Update.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtUpdateTimeOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerUpdate)).EndInit();
            this.Print.ResumeLayout(false);
            this.Print.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPdfScaling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printersDropDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.winrgTextbox)).EndInit();
            this.Fingerprint.ResumeLayout(false);
            this.Fingerprint.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.urlTextBox)).EndInit();
            this.Scanner.ResumeLayout(false);
            this.Scanner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.testPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scannerDropDown)).EndInit();
            this.FirmaDigitale.ResumeLayout(false);
            this.FirmaDigitale.PerformLayout();
            this.tabControlSign.ResumeLayout(false);
            this.FirmaDigitaleTest.ResumeLayout(false);
            this.FirmaDigitaleTest.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPinSmartCard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSelectFileToSign)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSign)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileToSign)).EndInit();
            this.FirmaDigitaleAspetto.ResumeLayout(false);
            this.FirmaDigitaleAspetto.PerformLayout();
            this.gbSignFields.ResumeLayout(false);
            this.gbSignFields.PerformLayout();
            this.gbSignPos.ResumeLayout(false);
            this.gbSignPos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnReadSmartCard)).EndInit();
            this.Siss.ResumeLayout(false);
            this.Siss.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSISSTimeout)).EndInit();
            this.GraphometricSign.ResumeLayout(false);
            this.GraphometricSign.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.graphoSignReaderDropDown)).EndInit();
            this.gbGraphoSignPos.ResumeLayout(false);
            this.gbGraphoSignPos.PerformLayout();
            this.gbGraphoTest.ResumeLayout(false);
            this.gbGraphoTest.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radSpinEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileToSignGrapho)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSelectFileToSignGrapho)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btSignGrapho)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GraphoDeviceModelDropDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.graphoDeviceTypeDropDown)).EndInit();
            this.AdvancedSettings.ResumeLayout(false);
            this.AdvancedSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownTlsType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Telerik.WinControls.UI.RadRadioButton currentUserRadioButton;
        private Telerik.WinControls.UI.RadRadioButton allUsersRadioButton;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage Print;
        private System.Windows.Forms.TabPage Fingerprint;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Telerik.WinControls.UI.RadTextBox winrgTextbox;
        private Telerik.WinControls.UI.RadGridView radGridView1;
        private Telerik.WinControls.UI.RadDropDownList printersDropDown;
        private System.Windows.Forms.CheckBox migdx;
        private System.Windows.Forms.CheckBox andx;
        private System.Windows.Forms.CheckBox meddx;
        private System.Windows.Forms.CheckBox inddx;
        private System.Windows.Forms.CheckBox poldx;
        private System.Windows.Forms.CheckBox polsx;
        private System.Windows.Forms.CheckBox indsx;
        private System.Windows.Forms.CheckBox medsx;
        private System.Windows.Forms.CheckBox ansx;
        private System.Windows.Forms.CheckBox migsx;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Telerik.WinControls.UI.RadButton testButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private Telerik.WinControls.UI.RadTextBox urlTextBox;
        private System.Windows.Forms.CheckBox enableCheckBox;
        private System.Windows.Forms.PictureBox btnSave;
        private System.Windows.Forms.PictureBox btnCancel;
        private System.Windows.Forms.TabPage Scanner;
        private System.Windows.Forms.Label label8;
        private Telerik.WinControls.UI.RadDropDownList scannerDropDown;
        private Telerik.WinControls.UI.RadButton radButton1;
        private System.Windows.Forms.PictureBox testPictureBox;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.TabPage Update;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label12;
        private Telerik.WinControls.UI.RadTextBox txtUpdateTimeOut;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private Telerik.WinControls.UI.RadTextBox txtServerUpdate;
        private System.Windows.Forms.CheckBox chkEnableUpdate;
        private System.Windows.Forms.CheckBox chkSilentUpdate;
        private System.Windows.Forms.TabPage FirmaDigitale;
        private System.Windows.Forms.Label lblOwnerSmartCard;
        private Telerik.WinControls.UI.RadButton btnReadSmartCard;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private Telerik.WinControls.UI.RadDropDownList cmbPdfScaling;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TabPage Siss;
        private System.Windows.Forms.Button btnReadSISSCard;
        private System.Windows.Forms.Label lbl_SISSOperator;
        private System.Windows.Forms.TextBox txtUrlSiss;
        private System.Windows.Forms.Label lblSissUrl;
        private System.Windows.Forms.NumericUpDown txtSISSTimeout;
        private System.Windows.Forms.Label lblSISSTimeout;
        private System.Windows.Forms.TextBox txtUrlSissway;
        private System.Windows.Forms.Label lblSisswayUrl;
        private System.Windows.Forms.TabControl tabControlSign;
        private System.Windows.Forms.TabPage FirmaDigitaleTest;
        private System.Windows.Forms.RadioButton rbPAdES;
        private System.Windows.Forms.RadioButton rbCAdES;
        private Telerik.WinControls.UI.RadTextBox txtPinSmartCard;
        private Telerik.WinControls.UI.RadButton btnSelectFileToSign;
        private System.Windows.Forms.Label label9;
        private Telerik.WinControls.UI.RadButton btnSign;
        private Telerik.WinControls.UI.RadTextBox txtFileToSign;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TabPage FirmaDigitaleAspetto;
        private System.Windows.Forms.GroupBox gbSignFields;
        private System.Windows.Forms.CheckBox cbSignShowReport;
        private System.Windows.Forms.CheckBox cbSignShowRole;
        private System.Windows.Forms.CheckBox cbSignShowValid;
        private System.Windows.Forms.CheckBox cbSignShowIssuer;
        private System.Windows.Forms.CheckBox cbSignShowTime;
        private System.Windows.Forms.CheckBox cbSignShowCF;
        private System.Windows.Forms.CheckBox cbSignShowEMail;
        private System.Windows.Forms.CheckBox cbSignShowCN;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtSignReason;
        private System.Windows.Forms.GroupBox gbSignPos;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtSignPage;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtSignH;
        private System.Windows.Forms.TextBox txtSignW;
        private System.Windows.Forms.TextBox txtSignY;
        private System.Windows.Forms.TextBox txtSignX;
        private System.Windows.Forms.CheckBox cbFirmaVisibile;
        private System.Windows.Forms.TabPage GraphometricSign;
        private Telerik.WinControls.UI.RadDropDownList graphoDeviceTypeDropDown;
        private Telerik.WinControls.UI.RadDropDownList GraphoDeviceModelDropDown;
        private System.Windows.Forms.GroupBox gbGraphoTest;
        private Telerik.WinControls.UI.RadTextBox txtFileToSignGrapho;
        private Telerik.WinControls.UI.RadButton btnSelectFileToSignGrapho;
        private Telerik.WinControls.UI.RadButton btSignGrapho;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox gbGraphoSignPos;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox txtGraphoSignPag;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox txtGraphoSignH;
        private System.Windows.Forms.TextBox txtGraphoSignW;
        private System.Windows.Forms.TextBox txtGraphoSignY;
        private System.Windows.Forms.TextBox txtGraphoSignX;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox txtGraphoSignGapY;
        private System.Windows.Forms.TextBox txtGraphoSignGapX;
        private System.Windows.Forms.CheckBox cbGraphoSignFixed;
        private Telerik.WinControls.UI.RadSpinEditor radSpinEditor1;
        private Telerik.WinControls.UI.RadDropDownList graphoSignReaderDropDown;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TabPage AdvancedSettings;
        private System.Windows.Forms.Label lblTlsType;
        private Telerik.WinControls.UI.RadDropDownList dropDownTlsType;
        private System.Windows.Forms.Label label5;
    }
}
