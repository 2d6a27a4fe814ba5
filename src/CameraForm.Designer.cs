namespace LocalServiceManager
{
  partial class CameraForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraForm));
      this.labelCameraTitle = new System.Windows.Forms.Label();
      this.comboBoxResolutionList = new System.Windows.Forms.ComboBox();
      this.cameraControl = new Camera_NET.CameraControl();
      this.comboBoxCameraList = new System.Windows.Forms.ComboBox();
      this.labelResolutionTitle = new System.Windows.Forms.Label();
      this.settingsBtn = new System.Windows.Forms.PictureBox();
      this.btnCancel = new System.Windows.Forms.PictureBox();
      this.btnOK = new System.Windows.Forms.PictureBox();
      this.buttonSnapshotNextSourceFrame = new System.Windows.Forms.PictureBox();
      this.pictureBoxScreenshot = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.settingsBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.btnOK)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.buttonSnapshotNextSourceFrame)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxScreenshot)).BeginInit();
      this.SuspendLayout();
      // 
      // labelCameraTitle
      // 
      resources.ApplyResources(this.labelCameraTitle, "labelCameraTitle");
      this.labelCameraTitle.ForeColor = System.Drawing.Color.Black;
      this.labelCameraTitle.Name = "labelCameraTitle";
      // 
      // comboBoxResolutionList
      // 
      resources.ApplyResources(this.comboBoxResolutionList, "comboBoxResolutionList");
      this.comboBoxResolutionList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.comboBoxResolutionList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxResolutionList.FormattingEnabled = true;
      this.comboBoxResolutionList.Name = "comboBoxResolutionList";
      this.comboBoxResolutionList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxResolutionList_DrawItem);
      this.comboBoxResolutionList.SelectedIndexChanged += new System.EventHandler(this.comboBoxResolutionList_SelectedIndexChanged);
      // 
      // cameraControl
      // 
      resources.ApplyResources(this.cameraControl, "cameraControl");
      this.cameraControl.DirectShowLogFilepath = "";
      this.cameraControl.Name = "cameraControl";
      this.cameraControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cameraControl_MouseDown);
      this.cameraControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.cameraControl_MouseMove);
      this.cameraControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cameraControl_MouseUp);
      // 
      // comboBoxCameraList
      // 
      resources.ApplyResources(this.comboBoxCameraList, "comboBoxCameraList");
      this.comboBoxCameraList.BackColor = System.Drawing.Color.White;
      this.comboBoxCameraList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.comboBoxCameraList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxCameraList.FormattingEnabled = true;
      this.comboBoxCameraList.Name = "comboBoxCameraList";
      this.comboBoxCameraList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxCameraList_DrawItem);
      this.comboBoxCameraList.SelectedIndexChanged += new System.EventHandler(this.comboBoxCameraList_SelectedIndexChanged);
      // 
      // labelResolutionTitle
      // 
      resources.ApplyResources(this.labelResolutionTitle, "labelResolutionTitle");
      this.labelResolutionTitle.Name = "labelResolutionTitle";
      // 
      // settingsBtn
      // 
      resources.ApplyResources(this.settingsBtn, "settingsBtn");
      this.settingsBtn.BackgroundImage = LocalServiceManager.Properties.Resources.Settings1;
      this.settingsBtn.Name = "settingsBtn";
      this.settingsBtn.TabStop = false;
      this.settingsBtn.Click += new System.EventHandler(this.buttonCameraSettings_Click);
      this.settingsBtn.MouseEnter += new System.EventHandler(this.settingsBtn_MouseEnter);
      this.settingsBtn.MouseLeave += new System.EventHandler(this.settingsBtn_MouseLeave);
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.BackgroundImage = LocalServiceManager.Properties.Resources.Delete1;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.TabStop = false;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      this.btnCancel.MouseEnter += new System.EventHandler(this.btnCancel_MouseEnter);
      this.btnCancel.MouseLeave += new System.EventHandler(this.btnCancel_MouseLeave);
      // 
      // btnOK
      // 
      resources.ApplyResources(this.btnOK, "btnOK");
      this.btnOK.BackgroundImage = LocalServiceManager.Properties.Resources.Check1;
      this.btnOK.Name = "btnOK";
      this.btnOK.TabStop = false;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      this.btnOK.MouseEnter += new System.EventHandler(this.btnOK_MouseEnter);
      this.btnOK.MouseLeave += new System.EventHandler(this.btnOK_MouseLeave);
      // 
      // buttonSnapshotNextSourceFrame
      // 
      resources.ApplyResources(this.buttonSnapshotNextSourceFrame, "buttonSnapshotNextSourceFrame");
      this.buttonSnapshotNextSourceFrame.BackgroundImage = LocalServiceManager.Properties.Resources.Camera1;
      this.buttonSnapshotNextSourceFrame.Name = "buttonSnapshotNextSourceFrame";
      this.buttonSnapshotNextSourceFrame.TabStop = false;
      this.buttonSnapshotNextSourceFrame.Click += new System.EventHandler(this.buttonSnapshotNextSourceFrame_Click);
      this.buttonSnapshotNextSourceFrame.MouseEnter += new System.EventHandler(this.buttonSnapshotNextSourceFrame_MouseEnter);
      this.buttonSnapshotNextSourceFrame.MouseLeave += new System.EventHandler(this.buttonSnapshotNextSourceFrame_MouseLeave);
      // 
      // pictureBoxScreenshot
      // 
      resources.ApplyResources(this.pictureBoxScreenshot, "pictureBoxScreenshot");
      this.pictureBoxScreenshot.BackColor = System.Drawing.Color.Black;
      this.pictureBoxScreenshot.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pictureBoxScreenshot.Name = "pictureBoxScreenshot";
      this.pictureBoxScreenshot.TabStop = false;
      // 
      // CameraForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.settingsBtn);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.buttonSnapshotNextSourceFrame);
      this.Controls.Add(this.comboBoxResolutionList);
      this.Controls.Add(this.comboBoxCameraList);
      this.Controls.Add(this.labelCameraTitle);
      this.Controls.Add(this.labelResolutionTitle);
      this.Controls.Add(this.pictureBoxScreenshot);
      this.Controls.Add(this.cameraControl);
      this.Name = "CameraForm";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CameraForm_FormClosed);
      this.Load += new System.EventHandler(this.CameraForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.settingsBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.btnOK)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.buttonSnapshotNextSourceFrame)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxScreenshot)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label labelCameraTitle;
    private System.Windows.Forms.ComboBox comboBoxCameraList;
    private System.Windows.Forms.ComboBox comboBoxResolutionList;
    private System.Windows.Forms.Label labelResolutionTitle;
    private Camera_NET.CameraControl cameraControl;
    private System.Windows.Forms.PictureBox buttonSnapshotNextSourceFrame;
    private System.Windows.Forms.PictureBox btnOK;
    private System.Windows.Forms.PictureBox btnCancel;
    private System.Windows.Forms.PictureBox settingsBtn;
    private System.Windows.Forms.PictureBox pictureBoxScreenshot;
  }
}
