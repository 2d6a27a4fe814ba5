/*
 * Dialog that acquires one image from the TWAIN scanner named in local settings and exposes it as
 * GIF bytes. Showing the form or pressing scan again runs Init. Init replaces the TWAIN session,
 * picks the matching source and starts acquisition with the source's own UI. AcquireCompleted
 * stores and displays the first image. The check picture keeps that image on close, and the cross
 * picture replaces it with an empty array.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using log4net;
using LocalServiceManager.Properties;
using Saraff.Twain;

namespace LocalServiceManager
{
    public partial class ScanForm : Form
    {
        private static readonly ILog log = LogManager.GetLogger("ScanForm");
        /// <summary>
        /// One session per Init. It is disposed when the source leaves the enabled state after
        /// having been enabled, or when the form closes.
        /// </summary>
        private Twain32 _twain;
        /// <summary>
        /// Set once a state change reports DSEnabled; later state changes without that flag then
        /// dispose the session.
        /// </summary>
        private bool LaunchedOneTime = false;
        private bool ScannerFound = false;
        private ResourceManager LocalResourceManager;
        /// <summary>
        /// Null until an image arrives, GIF bytes after AcquireCompleted, and an empty array after
        /// cancel, so callers can tell these cases apart.
        /// </summary>
        public byte[] ScannedImage { get; set; }

        public ScanForm()
        {
            InitializeComponent();
            Shown += ScanForm_Shown;
        }

        void ScanForm_Shown(object sender, EventArgs e)
        {
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Any Init failure shows the not-found message and closes the dialog. This
                // includes a null DefaultScanner, which makes Equals throw.
                MessageBox.Show(LocalResourceManager.GetString("NotFound"), LocalResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }
        private void returnPictBox_MouseEnter(object sender, EventArgs e)
        {
            returnPictBox.BackgroundImage = Resources.Delete_hover1;
        }

        private void returnPictBox_MouseLeave(object sender, EventArgs e)
        {
            returnPictBox.BackgroundImage = Resources.Delete1;
        }
        private void checkPictBox_MouseEnter(object sender, EventArgs e)
        {
            checkPictBox.BackgroundImage = Resources.Check_hover1;
        }

        private void checkPictBox_MouseLeave(object sender, EventArgs e)
        {
            checkPictBox.BackgroundImage = Resources.Check1;
        }
        private void Init()
        {
            FormClosing += ScanForm_FormClosing;
            
            LocalResourceManager = new ResourceManager("LocalServiceManager.ScanForm", typeof(ScanForm).Assembly);

            // A session left open by an earlier try (scanner not found, Acquire failed) is released.
            _twain?.Dispose();
            _twain = new Twain32();
            LaunchedOneTime = false;
            ScannerFound = false;
            _twain.TwainStateChanged += new EventHandler<Twain32.TwainStateEventArgs>(_twain_TwainStateChanged);
            _twain.AcquireCompleted += new EventHandler(_twain_AcquireCompleted);
            _twain.ShowUI = true;
            _twain.Language = TwLanguage.ENGLISH;
            _twain.Country = TwCountry.ITALY;
            _twain.OpenDSM();

            if (_twain != null && _twain.SourcesCount > 0)
            {
                for (int i = 0; i < _twain.SourcesCount; i++)
                {
                    // The product name must equal the configured name exactly (ordinal,
                    // case-sensitive); the first match is selected.
                    if (MainForm.SettingsManager.localSettings.scannerSettings.DefaultScanner.Equals(_twain.GetSourceProductName(i)))
                    {
                        _twain.SourceIndex = i;
                        ScannerFound = true;
                        break;
                    }
                }

            }
            if (ScannerFound)
                StartAcquiring();
            else
            {
                // With no matching source, the session stays open without acquiring; the next Init
                // disposes it.
                MessageBox.Show(LocalResourceManager.GetString("NotFound"), LocalResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void _twain_TwainStateChanged(object sender, Twain32.TwainStateEventArgs e)
        {
            // The dispose check runs before the flag is set, so the event that first reports
            // DSEnabled never disposes. Example: an enabled state sets LaunchedOneTime, and a
            // following state without DSEnabled disposes the session.
            if (LaunchedOneTime && (e.TwainState & Twain32.TwainStateFlag.DSEnabled) != Twain32.TwainStateFlag.DSEnabled)
            {
                _twain.Dispose();
            }
            if ((e.TwainState & Twain32.TwainStateFlag.DSEnabled) == Twain32.TwainStateFlag.DSEnabled)
                LaunchedOneTime = true;
        }

        void ScanForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _twain.Dispose();
        }


        private void StartAcquiring()
        {
            try
            {
                // Acquire errors are shown as a warning, and the form stays open so the user can
                // scan again.
                _twain.Acquire();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                MessageBox.Show(ex.Message, "LocalServiceManager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void _twain_AcquireCompleted(object sender, EventArgs e)
        {
            if (_twain.ImageCount > 0)
            {
                MemoryStream ms = new MemoryStream();
                // Only the first image is used: it is saved as GIF and also shown in the picture
                // box.
                _twain.GetImage(0).Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                this.ScannedImage = ms.ToArray();
                pctBox.Image = _twain.GetImage(0);
            }
        }

        private void btnScanAgain_Click(object sender, EventArgs e)
        {
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                Close();
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Closes keeping whatever ScannedImage holds, which is null if nothing was acquired.
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.ScannedImage = new byte[0];
            Close();
        }
    }
}
