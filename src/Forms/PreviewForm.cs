/*
 * On load, the chosen file is fetched and rendered into a fresh temporary folder, and its pages
 * are stacked top to bottom in a scrolling panel. Any failure is logged and its message is shown
 * in place of the pages. The download and the folder are deleted either way. index must be valid
 * for request.FilesToSign, because Load reads it without a check.
 */
using LocalServiceManager.Models;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LocalServiceManager.Forms
{
    /// <summary>
    /// Shows the pages of one file of a sign request before it is signed: OK confirms, Cancel or
    /// closing refuses. The file is downloaded with the request's headers and its pages are
    /// rendered to pictures by poppler's pdftoppm.
    /// </summary>
    public class PreviewForm : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("PreviewForm");

        private readonly SignRequest request;
        private readonly int index;
        private FlowLayoutPanel pagesPanel;
        private Label lblFile;
        private Button btnOk;
        private Button btnCancel;

        public PreviewForm(SignRequest request, int index)
        {
            this.request = request;
            this.index = index;
            InitializeComponent();
            Load += PreviewForm_Load;
        }

        private void PreviewForm_Load(object sender, EventArgs e)
        {
            FileToSign file = request.FilesToSign[index];
            lblFile.Text = file.FileName;
            string pdfFile = null;
            string pagesFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                var headers = Helpers.ToDictionary(request.Headers);
                // The file's ID is sent as a FileID header only when the request asks for it and
                // the ID is not blank. It then replaces any FileID already among the request
                // headers.
                if (request.FileIDHeader && !string.IsNullOrWhiteSpace(file.ID))
                {
                    headers["FileID"] = file.ID;
                }
                pdfFile = Helpers.DownloadFile(file.FileName, null, headers);
                Directory.CreateDirectory(pagesFolder);
                // pdftoppm writes one PNG per page at 80 dpi, named from the "page" prefix. Its
                // exit code is not checked, so a failed run just leaves the panel without pages.
                using (Process pdftoppm = Process.Start(new ProcessStartInfo("pdftoppm", string.Format("-png -r 80 \"{0}\" \"{1}\"", pdfFile, Path.Combine(pagesFolder, "page"))) { UseShellExecute = false }))
                {
                    pdftoppm.WaitForExit();
                }
                // Ordinal order keeps the pages in sequence because pdftoppm pads page numbers to
                // equal width, for example page-01 to page-12.
                foreach (string page in Directory.GetFiles(pagesFolder, "*.png").OrderBy(p => p, StringComparer.Ordinal))
                {
                    Image image;
                    using (var stream = new MemoryStream(File.ReadAllBytes(page)))
                    {
                        // The bytes are read into memory and the Bitmap is copied, so no handle on
                        // the PNG stays open and the finally block can delete the folder.
                        image = new Bitmap(Image.FromStream(stream));
                    }
                    pagesPanel.Controls.Add(new PictureBox { Image = image, Size = image.Size, BorderStyle = BorderStyle.FixedSingle });
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                pagesPanel.Controls.Add(new Label { Text = ex.Message, AutoSize = true });
            }
            finally
            {
                Helpers.DeleteFile(pdfFile);
                if (Directory.Exists(pagesFolder))
                {
                    Directory.Delete(pagesFolder, true);
                }
            }
        }

        private void InitializeComponent()
        {
            this.pagesPanel = new FlowLayoutPanel();
            this.lblFile = new Label();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            var buttonsPanel = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // pagesPanel
            // 
            this.pagesPanel.AutoScroll = true;
            this.pagesPanel.BackColor = SystemColors.ControlDark;
            this.pagesPanel.Dock = DockStyle.Fill;
            this.pagesPanel.FlowDirection = FlowDirection.TopDown;
            this.pagesPanel.WrapContents = false;
            this.pagesPanel.Name = "pagesPanel";
            // 
            // lblFile
            // 
            this.lblFile.Dock = DockStyle.Top;
            this.lblFile.Height = 24;
            this.lblFile.Name = "lblFile";
            this.lblFile.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(90, 28);
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 28);
            this.btnCancel.Text = "Cancel";
            // 
            // buttonsPanel
            // 
            buttonsPanel.Dock = DockStyle.Bottom;
            buttonsPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonsPanel.Height = 40;
            buttonsPanel.Controls.Add(this.btnCancel);
            buttonsPanel.Controls.Add(this.btnOk);
            // 
            // PreviewForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.pagesPanel);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(buttonsPanel);
            this.Name = "PreviewForm";
            this.Text = "Preview";
            this.ResumeLayout(false);
        }
    }
}
