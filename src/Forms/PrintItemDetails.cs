/*
 * Shows one GeneratedReport in a fixed-size window, with a button that copies the same fields to
 * the clipboard as text. The constructor builds the controls and keeps the report. The Load
 * handler then fills the labels and builds the clipboard text, so the copy button has data only
 * after the form has loaded.
 */
namespace LocalServiceManager.Forms
{
    using LocalServiceManager.Models;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class PrintItemDetails : Form
    {
        /// <summary>
        /// The report passed to the constructor. It is read only in the Load handler.
        /// </summary>
        private GeneratedReport item;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("LSM");
        /// <summary>
        /// Built in the Load handler, with one "Name: value" line for each report field.
        /// </summary>
        private string clipBoardData;
        private IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label lblData;
        private Label lblDescription;
        private Label lblUrl;
        private Label lblErrorMessage;
        private Label lblErrorDeteils;
        private Label lblType;
        private Telerik.WinControls.UI.RadButton btnCopyToClipboard;

        public PrintItemDetails(GeneratedReport item)
        {
            this.InitializeComponent();
            this.item = item;
            // The handler is attached after the item is stored, so the labels are filled from the
            // report when the form loads.
            base.Load += new EventHandler(this.PrintItemDetails_Load);
        }

        private void btnCopyToClipboard_Click(object sender, EventArgs e)
        {
            try
            {
                // Clipboard.SetText throws on null or empty text and when the clipboard is busy.
                // These failures are logged, and the user sees nothing.
                Clipboard.SetText(this.clipBoardData);
            }
            catch (Exception exception)
            {
                log.Error(exception);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Frees only the components container. The controls themselves are disposed by the
            // base class.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup. Text, size and position of each control come from the form's
        /// resource file, except the button's fixed bounds and colors.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(PrintItemDetails));
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.lblData = new Label();
            this.lblDescription = new Label();
            this.lblUrl = new Label();
            this.lblErrorMessage = new Label();
            this.lblErrorDeteils = new Label();
            this.lblType = new Label();
            this.btnCopyToClipboard = new Telerik.WinControls.UI.RadButton();
            ((ISupportInitialize)this.btnCopyToClipboard).BeginInit();
            base.SuspendLayout();
            manager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            manager.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            manager.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            manager.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            manager.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            manager.ApplyResources(this.lblData, "lblData");
            this.lblData.Name = "lblData";
            manager.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            manager.ApplyResources(this.lblUrl, "lblUrl");
            this.lblUrl.Name = "lblUrl";
            manager.ApplyResources(this.lblErrorMessage, "lblErrorMessage");
            this.lblErrorMessage.Name = "lblErrorMessage";
            manager.ApplyResources(this.lblErrorDeteils, "lblErrorDeteils");
            this.lblErrorDeteils.Name = "lblErrorDeteils";
            manager.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            manager.ApplyResources(this.btnCopyToClipboard, "btnCopyToClipboard");
            this.btnCopyToClipboard.BackColor = SystemColors.ControlLightLight;
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.btnCopyToClipboard.RootElement.AccessibleDescription = manager.GetString("btnCopyToClipboard.RootElement.AccessibleDescription");
            this.btnCopyToClipboard.RootElement.AccessibleName = manager.GetString("btnCopyToClipboard.RootElement.AccessibleName");
            this.btnCopyToClipboard.RootElement.Alignment = (ContentAlignment) manager.GetObject("btnCopyToClipboard.RootElement.Alignment");
            this.btnCopyToClipboard.RootElement.AngleTransform = (float) manager.GetObject("btnCopyToClipboard.RootElement.AngleTransform");
            this.btnCopyToClipboard.RootElement.ControlBounds = new Rectangle(480, 3, 137, 30);
            this.btnCopyToClipboard.RootElement.FlipText = (bool) manager.GetObject("btnCopyToClipboard.RootElement.FlipText");
            this.btnCopyToClipboard.RootElement.Margin = (Padding) manager.GetObject("btnCopyToClipboard.RootElement.Margin");
            this.btnCopyToClipboard.RootElement.Text = manager.GetString("btnCopyToClipboard.RootElement.Text");
            this.btnCopyToClipboard.RootElement.TextOrientation = (Orientation) manager.GetObject("btnCopyToClipboard.RootElement.TextOrientation");
            this.btnCopyToClipboard.Click += new EventHandler(this.btnCopyToClipboard_Click);
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.Controls.Add(this.btnCopyToClipboard);
            base.Controls.Add(this.lblType);
            base.Controls.Add(this.lblErrorDeteils);
            base.Controls.Add(this.lblErrorMessage);
            base.Controls.Add(this.lblUrl);
            base.Controls.Add(this.lblDescription);
            base.Controls.Add(this.lblData);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "PrintItemDetails";
            ((ISupportInitialize)this.btnCopyToClipboard).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void PrintItemDetails_Load(object sender, EventArgs e)
        {
            // The date is formatted with the current culture, so its text depends on the machine's
            // regional settings.
            this.lblData.Text = this.item.Date.ToString();
            this.lblType.Text = string.Format("{0} - {1}", this.item.ReportName, this.item.Type);
            this.lblDescription.Text = this.item.Description;
            this.lblUrl.Text = this.item.ReportUri;
            this.lblErrorMessage.Text = this.item.ErrorMessage;
            this.lblErrorDeteils.Text = this.item.ErrorDetails;
            // The clipboard text uses \n line breaks and lists the same fields as the labels. The
            // report name and type are separate lines here, but share one label on screen.
            this.clipBoardData = string.Format("Data: {0}\nReportName: {1}\nType: {2}\nDescription: {3}\nUrl: {4}\nError message: {5}\nError deteils: {6}", new object[] { this.item.Date, this.item.ReportName, this.item.Type, this.item.Description, this.item.ReportUri, this.item.ErrorMessage, this.item.ErrorDetails });
        }
    }
}
