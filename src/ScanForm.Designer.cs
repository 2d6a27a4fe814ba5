namespace LocalServiceManager
{
    partial class ScanForm
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanForm));
            this.pctBox = new System.Windows.Forms.PictureBox();
            this.btnScanAgain = new Telerik.WinControls.UI.RadButton();
            this.returnPictBox = new System.Windows.Forms.PictureBox();
            this.checkPictBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pctBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnScanAgain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.returnPictBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkPictBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pctBox
            // 
            resources.ApplyResources(this.pctBox, "pctBox");
            this.pctBox.BackColor = System.Drawing.SystemColors.Window;
            this.pctBox.Name = "pctBox";
            this.pctBox.TabStop = false;
            // 
            // btnScanAgain
            // 
            resources.ApplyResources(this.btnScanAgain, "btnScanAgain");
            this.btnScanAgain.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnScanAgain.Name = "btnScanAgain";
            // 
            // 
            // 
            this.btnScanAgain.RootElement.AccessibleDescription = resources.GetString("btnScanAgain.RootElement.AccessibleDescription");
            this.btnScanAgain.RootElement.AccessibleName = resources.GetString("btnScanAgain.RootElement.AccessibleName");
            this.btnScanAgain.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("btnScanAgain.RootElement.Alignment")));
            this.btnScanAgain.RootElement.AngleTransform = ((float)(resources.GetObject("btnScanAgain.RootElement.AngleTransform")));
            this.btnScanAgain.RootElement.ControlBounds = new System.Drawing.Rectangle(125, 421, 84, 30);
            this.btnScanAgain.RootElement.FlipText = ((bool)(resources.GetObject("btnScanAgain.RootElement.FlipText")));
            this.btnScanAgain.RootElement.KeyTip = resources.GetString("btnScanAgain.RootElement.KeyTip");
            this.btnScanAgain.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("btnScanAgain.RootElement.Margin")));
            this.btnScanAgain.RootElement.Text = resources.GetString("btnScanAgain.RootElement.Text");
            this.btnScanAgain.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("btnScanAgain.RootElement.TextOrientation")));
            this.btnScanAgain.RootElement.ToolTipText = resources.GetString("btnScanAgain.RootElement.ToolTipText");
            this.btnScanAgain.Click += new System.EventHandler(this.btnScanAgain_Click);
            // 
            // returnPictBox
            // 
            resources.ApplyResources(this.returnPictBox, "returnPictBox");
            this.returnPictBox.BackgroundImage = global::LocalServiceManager.Properties.Resources.Delete1;
            this.returnPictBox.Name = "returnPictBox";
            this.returnPictBox.TabStop = false;
            this.returnPictBox.Click += new System.EventHandler(this.btnCancel_Click);
            this.returnPictBox.MouseEnter += new System.EventHandler(this.returnPictBox_MouseEnter);
            this.returnPictBox.MouseLeave += new System.EventHandler(this.returnPictBox_MouseLeave);
            // 
            // checkPictBox
            // 
            resources.ApplyResources(this.checkPictBox, "checkPictBox");
            this.checkPictBox.BackgroundImage = global::LocalServiceManager.Properties.Resources.Check1;
            this.checkPictBox.Name = "checkPictBox";
            this.checkPictBox.TabStop = false;
            this.checkPictBox.Click += new System.EventHandler(this.btnOk_Click);
            this.checkPictBox.MouseEnter += new System.EventHandler(this.checkPictBox_MouseEnter);
            this.checkPictBox.MouseLeave += new System.EventHandler(this.checkPictBox_MouseLeave);
            // 
            // ScanForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkPictBox);
            this.Controls.Add(this.returnPictBox);
            this.Controls.Add(this.btnScanAgain);
            this.Controls.Add(this.pctBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScanForm";
            ((System.ComponentModel.ISupportInitialize)(this.pctBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnScanAgain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.returnPictBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkPictBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pctBox;
        private Telerik.WinControls.UI.RadButton btnScanAgain;
        private System.Windows.Forms.PictureBox returnPictBox;
        private System.Windows.Forms.PictureBox checkPictBox;
    }
}
