/*
 * A tray application that runs as a hidden form, hosts a local Web API server and offers its
 * features through the notify icon menu. The constructor loads settings, builds the server
 * configuration, adds menu items according to feature flags in the settings, may launch an
 * external update process, and finally opens the server. Menu handlers open the static manager
 * forms through Helpers.ShowSecureDialog, and printer events that can arrive on other threads are
 * routed through UpdateUI to show balloon tips. Closing the form closes the server.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Web.Http.SelfHost;
using System.ServiceModel;
using System.Resources;
using LocalServiceManager.DelegatingHandlers;
using LocalServiceManager.Attributes;
using System.Drawing.Imaging;
using System.Deployment.Application;
using Camera_NET;
using System.Web.Http;
using System.Net.Http;
using LocalServiceManager.Models;

namespace LocalServiceManager
{
    public partial class MainForm : Form
    {
        #region Public Properties
        /// <summary>
        /// Static, so the menu and the manager forms below are shared by every MainForm; each
        /// constructor run replaces them.
        /// </summary>
        public static ContextMenu m_menu;
        /// <summary>
        /// Stays null when printing is disabled in the settings, because the constructor only
        /// creates it under IsPrintEnabled.
        /// </summary>
        public static PrinterForm PrinterManager { get; set; }
        /// <summary>
        /// Other classes read settings through this static property, so it must be set before any
        /// of them run; the constructor assigns it first.
        /// </summary>
        public static SettingsForm SettingsManager { get; set; }
        public static FingerPrintForm FingerManager { get; set; }
        /// <summary>
        /// A new ScanForm replaces this on every click of the Scanner menu item.
        /// </summary>
        public static ScanForm ScanManager { get; set; }
        #endregion

        #region Private members
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("MainForm");
        private System.Resources.ResourceManager LocalResourceManager;
        HttpSelfHostServer httpSelfHost;
        #endregion

        #region Constructors
        /// <summary>
        /// The order matters: SettingsManager must exist before the feature flags are read, and
        /// Start runs last because its failure path hides MyNotifyIcon and closes the form.
        /// </summary>
        public MainForm()
       {
            InitializeComponent();
            FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
            Shown += MainForm_Shown;

            SettingsManager = new SettingsForm();
            LocalResourceManager = new System.Resources.ResourceManager(typeof(MainForm));

            InitializeWebApiSelfHost();
            m_menu = new ContextMenu();

            // The fingerprint item needs both the station-level flag and the application-level
            // flag; either one false leaves FingerManager unset.
            if (SettingsManager.localSettings.fingerprintSettings.enabledOnStation
                && SettingsManager.appSettings.IsFingerprintEnabled)
            {
                FingerManager = new FingerPrintForm(null);
                MenuItem fm = new MenuItem();
                fm.Text = LocalResourceManager.GetString("Fingerprint");
                fm.Click += new System.EventHandler(mnuFinger_Click);
                fm.Name = "Fingerprint";
                m_menu.MenuItems.Add(fm);
            }
            
            if (SettingsManager.appSettings.IsPrintEnabled)
            {
                // The error and notification events are hooked here so printer messages reach the
                // tray as balloon tips.
                PrinterManager = new PrinterForm();

                PrinterManager.OnError += PrinterManager_Error;
                PrinterManager.Notification += PrinterManager_Notification;

                m_menu.MenuItems.Add(new MenuItem(LocalResourceManager.GetString("PrinterQueue"), new EventHandler(mnuPrint_Click)));
            }

            if (SettingsManager.appSettings.IsScanEnabled)
            {
                m_menu.MenuItems.Add(
                    new MenuItem(LocalResourceManager.GetString("Scanner"), new System.EventHandler(this.mnuScanner_Click)));
            }

            if (SettingsManager.appSettings.IsPhotoEnabled)
            {
                m_menu.MenuItems.Add(
                    new MenuItem(LocalResourceManager.GetString("Photo"), new System.EventHandler(this.mnuPhoto_Click)));
            }

            // Settings and Close are always added, and they always come after the optional feature
            // items.
            m_menu.MenuItems.Add(
                new MenuItem(LocalResourceManager.GetString("Settings"), new System.EventHandler(this.mnuSettings_Click)));
            
            m_menu.MenuItems.Add(
                new MenuItem(LocalResourceManager.GetString("Close"), new System.EventHandler(this.mnuClose_Click)));

            // Shows a balloon tip telling the user how to reach the menu; NotifyIconData skips it
            // if the resource string is blank.
            NotifyIconData(LocalResourceManager.GetString("RightClick"), ToolTipIcon.Info);

            MyNotifyIcon.ContextMenu = m_menu;

            FormClosed += MainForm_FormClosed;

            if (SettingsManager.commonSettings.EnableUpdateManager)
            {
                // The external updater is only launched when enabled in the common settings; it
                // runs on its own and is not awaited.
                LaunchUpdateManager();
            }

            // Opens the listener synchronously, so the constructor does not return until the
            // server is listening or has failed.
            Start();

            log.Debug("MainForm: End MainForm()");
        }

              /// <summary>
              /// Only builds the server object; it starts listening when Start calls OpenAsync.
              /// </summary>
              private void InitializeWebApiSelfHost()
        {
            string localEndPoint = Helpers.GetLocalServiceManagerEndPoint();
            log.Debug("InitializeWebApiSelfHost: Avvio inizializzazione Endpoint: " + localEndPoint);
            #region manager API
            //oggetto di configurazione serve per la configurazione e istanziazione il service
            var config = new System.Web.Http.SelfHost.HttpSelfHostConfiguration(localEndPoint);
            // Under Mono every waiting receive holds a thread-pool thread: the default (100 per processor)
            // fills the pool and starves the downloads, uploads and tasks the jobs run.
            config.MaxConcurrentRequests = 16;


            // Routes are tried in order. A path such as "Foo/Bar/5" matches here with controller
            // Foo, action Bar and id 5. A single segment such as "Ping" fails this route because
            // it has no action, and falls through to the next one.
            config.Routes.MapHttpRoute(
                name: "Controllers Actions",
                routeTemplate: "{controller}/{action}/{id}",                   // Parameter location
                defaults: new { id = RouteParameter.Optional });               // Parameter defaults

            // Catches one-segment paths and sends them to the LSM controller, so "Ping" becomes
            // action Ping on LSM with no id.
            config.Routes.MapHttpRoute(
                name: "Default Controller Actions",
                routeTemplate: "{action}/{id}",                              // No parameter
                defaults: new { controller = "LSM", id = RouteParameter.Optional });   // Default controller



            //IncludeErrorDetailPolicy indica al proprietario della risorsa di indicare almeno dal lato client ciò che è accaduto con il metodo GET 
            //nell'ambito del debug e si può definire un endopoint per far ciò.
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;

            //the decorating CorsHeaderHandler will add the required cross domain headers to the incoming request:
            //é una semplice dlla classe esistente ("MessageHandlers" property of the HttpConfiguration instance)
            config.MessageHandlers.Add(new CorsHeaderHandler());

            // Add error logging filter (a diposizione)
            config.Filters.Add(new ExceptionLoggingFilterAttribute());

            // The configuration must be complete before this call, since the server is built from
            // it.
            httpSelfHost = new HttpSelfHostServer(config);

            log.Debug("InitializeWebApiSelfHost: Creato oggetto httpSelfHostServer per Endpoint: " + localEndPoint);

            #endregion
        }

        #endregion

        #region Events

                /// <summary>
                /// Printer events may come from a worker thread, so the balloon is shown through
                /// UpdateUI on the UI thread; 1000 is the timeout in milliseconds.
                /// </summary>
                private void PrinterManager_Notification(object sender, string title, string message, ToolTipIcon icon)
        {
            UpdateUI(() =>
            {
                this.MyNotifyIcon.ShowBalloonTip(1000, title, message, icon);
            });
        }

        /// <summary>
        /// The designer starts the form minimized and out of the taskbar; hiding it here leaves the
        /// tray icon as the only visible part.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void mnuSettings_Click(object sender, System.EventArgs e)
        {
            Helpers.ShowSecureDialog(MainForm.SettingsManager);
        }

        public static void mnuFinger_Click(object sender, EventArgs e)
        {
            Helpers.ShowSecureDialog(MainForm.FingerManager);
        }

        /// <summary>
        /// The icon is hidden before Exit so it does not stay in the tray after the process ends.
        /// </summary>
        protected void mnuClose_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(this.LocalResourceManager.GetString("ExitApplication"), this.LocalResourceManager.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                MyNotifyIcon.Visible = false;
                System.Windows.Forms.Application.Exit();
            }
        }

        private void mnuScanner_Click(object sender, System.EventArgs e)
        {
            // A fresh form on each click, so a scan dialog never keeps state from the previous
            // one.
            ScanManager = new ScanForm();
            Helpers.ShowSecureDialog(ScanManager);
            return;
        }

        private void mnuPrint_Click(object sender, System.EventArgs e)
        {
            Helpers.ShowSecureDialog(PrinterManager);
            return;
        }

        protected void mnuUpdate_Click(object sender, EventArgs e)
        {
            CheckForUpdate();
        }

        /// <summary>
        /// Blocks on OpenAsync; on any failure the error is logged and shown, the icon is hidden,
        /// and the form closes, which also triggers Stop through FormClosed.
        /// </summary>
        private void Start()
        {
            try
            {
                log.Debug("MainForm.Start - Avvio HttpSelfHostServer...");

                this.httpSelfHost.OpenAsync().Wait();

                log.Debug("MainForm.Start - Avviato HttpSelfHostServer");

            }
            catch (Exception ex)
            {
                log.Error(ex);
                MessageBox.Show(ex.Message);
                MyNotifyIcon.Visible = false;
                this.Close();
            }
        }

        /// <summary>
        /// Blocks until the listener has closed; it is reached from FormClosed.
        /// </summary>
        private void Stop()
        {
            this.httpSelfHost.CloseAsync().Wait();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Blank text is skipped, since NotifyIcon.ShowBalloonTip rejects empty tip text; the
        /// timeout of 1 is passed as given.
        /// </summary>
        private void NotifyIconData(string testo, System.Windows.Forms.ToolTipIcon icon = ToolTipIcon.Info)
        {
            if (!String.IsNullOrWhiteSpace(testo))
            {
                this.MyNotifyIcon.ShowBalloonTip(1, "Local Service Manager", testo, icon);
            }
        }
        #endregion

        #region Private Methods

        private void mnuPhoto_Click(object sender, EventArgs e)
        {
                using (var f = new CameraForm())
                {
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        var r = Convert.ToBase64String(f.CurrentPicture);

                    }
                }
        }
        /// <summary>
        /// When the event carries no message text, the exception message is used instead, and the
        /// warning balloon is shown on the UI thread.
        /// </summary>
        private void PrinterManager_Error(object sender, ErrorEventArgs e)
        {
            String message = e.Message;
            if (String.IsNullOrWhiteSpace(message) && e.Exception != null)
            {
                message = e.Exception.Message;
            }
            UpdateUI(() =>
            {
                this.NotifyIconData(message, ToolTipIcon.Warning);
            });
        }

        /// <summary>
        /// When called off the UI thread, BeginInvoke queues the action and returns at once; on the
        /// UI thread the action runs inline before this method returns.
        /// </summary>
        private void UpdateUI(Action Act)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(Act);
            }
            else
            {
                Act.DynamicInvoke();
            }
        }

        /// <summary>
        /// Only acts for network-deployed applications. Each of the three check failures is logged,
        /// shown with its own localized message, and ends the method. An optional update asks for
        /// OK or Cancel, while a required update only informs the user and proceeds. After a
        /// successful update the application restarts.
        /// </summary>
        private void CheckForUpdate()
        {
            UpdateCheckInfo info = null;
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                ApplicationDeployment ad = ApplicationDeployment.CurrentDeployment;

                try
                {
                    info = ad.CheckForDetailedUpdate();
                }
                catch (DeploymentDownloadException dde)
                {
                    log.Error(dde);
                    MessageBox.Show(string.Format(this.LocalResourceManager.GetString("CannotBeDownloadUpdate"),dde.Message));
                    return;
                }
                catch (InvalidDeploymentException ide)
                {
                    log.Error(ide);
                    MessageBox.Show(string.Format(this.LocalResourceManager.GetString("CannotCheckUpdate"), ide.Message));
                    return;
                }
                catch (InvalidOperationException ioe)
                {
                    log.Error(ioe);
                    MessageBox.Show(string.Format(this.LocalResourceManager.GetString("CannotBeUpdate"), ioe.Message));
                    return;
                }

                if (info.UpdateAvailable)
                {
                    Boolean doUpdate = true;

                    if (!info.IsUpdateRequired)
                    {
                        DialogResult dr = MessageBox.Show(this.LocalResourceManager.GetString("AnUpdateAvailable"),
                            "Update Available", MessageBoxButtons.OKCancel);
                        if (!(DialogResult.OK == dr))
                        {
                            doUpdate = false;
                        }
                    }
                    else
                    {
                        // Display a message that the app MUST reboot. Display the minimum required version.
                        MessageBox.Show(string.Format(this.LocalResourceManager.GetString("ConfirmUpdateVersion"), info.MinimumRequiredVersion.ToString()),
                            "Update Available", MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }

                    if (doUpdate)
                    {
                        try
                        {
                            ad.Update();
                            MessageBox.Show(this.LocalResourceManager.GetString("UpdateSucceful"));
                            Application.Restart();
                        }
                        catch (DeploymentDownloadException dde)
                        {
                            log.Error(dde);
                            MessageBox.Show(string.Format(this.LocalResourceManager.GetString("UpdateError"), dde));
                            return;
                        }
                    }
                }
            }
        }

        private void MyNotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {}

        #endregion

        #region Static Methods
        /// <summary>
        /// Starts the updater executable only when no process named UpdateManager is already
        /// running and the file exists; every failure is logged and never shown to the user.
        /// </summary>
        private static void LaunchUpdateManager()
        {
            try
            {
                //recupero il processo dall'update manager
                Process[] pl = Process.GetProcessesByName("UpdateManager");

                //se l'update manager non e in esecuzione allora lo avvio
                if (pl == null || pl.Length == 0)
                {
                    var ums = SettingsForm.GetUpdateManagerExeFile();

                    if (File.Exists(ums))
                    {
                        new Process { StartInfo = { FileName = ums } }.Start();
                    }
                    else
                    {
                        log.Warn("UpdateManager not found");
                    }
                }

            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        #endregion
    }
}
