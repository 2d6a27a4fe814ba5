/*
 * Modal PIN prompt. The text box masks what is typed. OK or Enter copies the text into Pin and
 * ends the dialog with OK. Cancel or Escape ends it with Cancel and leaves Pin empty.
 */
using System;
using System.Windows.Forms;

namespace LocalServiceManager.Forms
{
    /// <summary>
    /// Asks the smart card PIN on the workstation. Pin stays empty unless the user confirms.
    /// </summary>
    public class PinForm : Form
    {
        private Label lblPin;
        private TextBox txtPin;
        private Button btnOk;
        private Button btnCancel;

        public string Pin { get; private set; } = string.Empty;

        public PinForm()
        {
            InitializeComponent();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Mono's ShowDialog disables the form it takes for the active one: after the Show and
            // Hide that SignController does first, that is this dialog itself.
            if (Visible && Modal)
            {
                Enabled = true;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Pin = txtPin.Text;
            // btnOk has no DialogResult of its own, so ShowDialog returns OK only because this
            // line sets it.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblPin = new Label();
            this.txtPin = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblPin
            // 
            this.lblPin.AutoSize = true;
            this.lblPin.Location = new System.Drawing.Point(12, 15);
            this.lblPin.Name = "lblPin";
            this.lblPin.Text = "PIN";
            // 
            // txtPin
            // 
            this.txtPin.Location = new System.Drawing.Point(60, 12);
            this.txtPin.Name = "txtPin";
            this.txtPin.PasswordChar = '*';
            this.txtPin.Size = new System.Drawing.Size(180, 20);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(84, 45);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(165, 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            // 
            // PinForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(254, 82);
            this.Controls.Add(this.lblPin);
            this.Controls.Add(this.txtPin);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PinForm";
            this.Text = "Smart card PIN";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
