using LocalServiceManager.Forms;
using LocalServiceManager.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Net;
using System.Printing;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace LocalServiceManager
{
    public partial class PrinterForm : Form
    {
        #region Fields
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("LSM");

        private CancellationTokenSource cancellationTokenSource;

        private Thread ManageTaskUrlQueueToInvoke;
        private ConcurrentQueue<Tuple<string, GeneratedReport>> urlsToInvokeQueue;

        private Thread ManageTaskReportQueueToDownload;
        private ConcurrentQueue<GeneratedReport> reportsToDownloadQueue;

        private BindingList<GeneratedReport> generatedReports;
        private BindingSource bindingSourceReports;
        private object syncLockGeneratedReports = new object();

        // where to error
        public EventHandler<ErrorEventArgs> OnError;

        public delegate void NotificationHandler(object sender, string title, string message, ToolTipIcon icon);
        public event NotificationHandler Notification;

        private int withErrors;

        // The ResourceManager to retrieve resources
        private readonly ResourceManager LocalResourceManager = new ResourceManager("LocalServiceManager.PrinterForm", typeof(PrinterForm).Assembly);

        #endregion

        #region Public Methods

        /// <summary>
        /// Costruttore del Form Principale
        /// Inizializzazione Threads delle code applicative
        /// </summary>
        public PrinterForm()
        {
            this.InitializeComponent();

            // Turns off cross-thread checks for every control in the process, not just this form;
            // the worker threads still route grid changes through UpdateUI.
            Control.CheckForIllegalCrossThreadCalls = false;

            generatedReports = new BindingList<GeneratedReport>();
            bindingSourceReports = new BindingSource();
            bindingSourceReports.DataSource = generatedReports;
            reportsGridView.AutoGenerateColumns = false;
            reportsGridView.DataSource = bindingSourceReports;

            cancellationTokenSource = new CancellationTokenSource();

            urlsToInvokeQueue = new ConcurrentQueue<Tuple<string, GeneratedReport>>();
            reportsToDownloadQueue = new ConcurrentQueue<GeneratedReport>();

            // Two worker threads drain the queues independently: one calls the service URLs and
            // fills the download queue, the other downloads and prints. Being background threads
            // they do not keep the process alive on exit.
            ManageTaskUrlQueueToInvoke = new Thread(ManageUrlsQueueToPrint);
            ManageTaskUrlQueueToInvoke.IsBackground = true;
            ManageTaskUrlQueueToInvoke.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            ManageTaskUrlQueueToInvoke.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            // Both workers run as STA, and they copy the UI thread's culture so resource strings
            // and formatting on those threads match the form.
            ManageTaskUrlQueueToInvoke.SetApartmentState(ApartmentState.STA);

            ManageTaskReportQueueToDownload = new Thread(ManageReportQueueToDownload);
            ManageTaskReportQueueToDownload.IsBackground = true;
            ManageTaskReportQueueToDownload.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            ManageTaskReportQueueToDownload.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            ManageTaskReportQueueToDownload.SetApartmentState(ApartmentState.STA);

            // The threads start before the Disposed handler is attached; the handler cancels and
            // joins them, so it must stay attached for shutdown to wait for them.
            ManageTaskUrlQueueToInvoke.Start();
            ManageTaskReportQueueToDownload.Start();

            this.pulisciToolStripMenuItem.Click += this.pulisciToolStripMenuItem_Click;

            this.Disposed += PrinterForm_Disposed;

            withErrors = 0;

            this.reportsGridView.CellClick += this.reportsGridView_CellClick;
            this.reportsGridView.CellDoubleClick += this.reportsGridView_CellDoubleClick;
        }

        /// <summary>
        /// Evento di Double click su cella della griglia dei report.
        /// Visualizza la finestra di dettaglio del report
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GridViewCellEventArgs"/> instance containing the event data.</param>
        private void reportsGridView_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            GeneratedReport item = e.Row.DataBoundItem as GeneratedReport;

            if (item != null && item.State == GeneratedReport.stateEnum.error)
            {
                this.showItemDetails(item);
            }
        }

        /// <summary>
        /// Evento di Click su cella della griglia dei report.
        /// Visualizza la finestra di dettaglio del report se colonna cliccata è quella di stato dell errore
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GridViewCellEventArgs"/> instance containing the event data.</param>
        private void reportsGridView_CellClick(object sender, GridViewCellEventArgs e)
        {
            // Only a click on the State hyperlink column opens details, and only for rows in
            // error; a double-click opens them from any column.
            if (string.Equals(e.Column.Name, "State"))
            {
                GeneratedReport item = e.Row.DataBoundItem as GeneratedReport;

                if (item != null && item.State == GeneratedReport.stateEnum.error)
                {
                    this.showItemDetails(item);
                }
            }
        }

        /// <summary>
        /// Visualizza i dettagli del report. Usata quando il report risulta essere in errore
        /// </summary>
        /// <param name="item">The item.</param>
        private void showItemDetails(GeneratedReport item)
        {
            using (PrintItemDetails dlg = new PrintItemDetails(item))
            {
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Evento click sul pulsate di pulizia delle stampe in errore
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void pulisciToolStripMenuItem_Click(object sender, EventArgs e)
        {
            lock (this.syncLockGeneratedReports)
            {
                // Rows are copied to an array first because removing rows while enumerating the
                // BindingList would invalidate the enumeration.
                GeneratedReport[] itemsInerror = generatedReports.Where(item => item.State == GeneratedReport.stateEnum.error).ToArray();

                if (itemsInerror.Length > 0)
                {
                    foreach (GeneratedReport elem in itemsInerror)
                    {
                        generatedReports.Remove(elem);
                    }
                }

                withErrors = 0;
            }
        }

        /// <summary>
        /// Recupera la lista delle stampanti fisicamente installate nel sistema
        /// </summary>
        /// <returns></returns>
        internal IEnumerable<Printer> GetAllPrinters()
        {
            return PrintersHelper.GetPrintersQueue().Select(p => new Printer()
            {
                Name = p.FullName,
                Description = !string.IsNullOrWhiteSpace(p.Description) ? p.Description : p.Name
            });
        }

        /// <summary>
        /// Aggiunge le stampe della lista alla coda di stampa.
        /// Distingue le stampe che richiedono una normale stampa dell'url, e quelle che devono invocare un webService e poi stampare
        /// </summary>
        /// <param name="commands">The commands.</param>
        /// <exception cref="System.Exception">No print to run</exception>
        internal void AddToPrinter(ReportCommand[] commands)
        {
            PrintQueue printerQueue = null;
            bool noAddReports = false;
            string errorMessage = null;
            string printerFullName;

            if (commands.Length > 0)
            {
                // Starts true and is cleared by the first command that resolves a printer; an
                // empty array leaves it false, so no exception is thrown for zero commands.
                noAddReports = true;

                foreach (ReportCommand item in commands)
                {
                    printerQueue = null;

                    GeneratedReport newReport = new GeneratedReport();
                    newReport.ReportUri = item.CommandUrl;
                    newReport.Description = item.CommandDescription;
                    newReport.Type = item.DocumentType;
                    newReport.ReportName = item.ReportName;
                    newReport.Headers = item.Headers;

                    string printerName = GetPrinterNameByRole(item.PrinterName, item.ReportName, item.DocumentType );

                    log.DebugFormat("Nome stampante ricavata: {0}", printerName);

                    if (!string.IsNullOrWhiteSpace(printerName))
                    {
                        printerQueue = PrintersHelper.GetPrinterQueueByName(printerName);
                    }

                    if (printerQueue != null)
                    {
                        // se trovo una stampante per il tipo di documento considero l'item da scaricare e stampare
                        printerFullName = printerQueue.Name;

                        // Once any command resolves a printer this flag stays false, so the "No
                        // print to run" exception below is thrown only when every command in the
                        // batch lacked a usable print queue.
                        noAddReports = noAddReports && false;

                        newReport.PrinterName = printerName;

                        // Commands of any other type resolve a printer and clear the no-reports
                        // flag but are neither queued nor shown in the grid.
                        switch (item.Type)
                        {
                            case ReportCommand.CommandType.InvokeUrlAndPrint:
                                //Aggiungo alla coda degli url da invocare
                                newReport.State = GeneratedReport.stateEnum.processing;
                                AddReportToUI(newReport);
                                // The placeholder row stays in the grid while the service is
                                // called; InvokeUrl removes it and adds one row per report
                                // returned, or marks it in error.
                                urlsToInvokeQueue.Enqueue(Tuple.Create(item.CommandUrl, newReport));
                                break;
                            case ReportCommand.CommandType.PrintUrl:
                                //Stampa l' Url
                                newReport.State = GeneratedReport.stateEnum.downloading;
                                AddReportToUI(newReport);
                                reportsToDownloadQueue.Enqueue(newReport);
                                break;
                        }
                    }
                    else
                    {
                        log.WarnFormat("Coda di stampa non caricata per Stampante: {0}", printerName );

                        printerFullName = string.Empty;

                        // Only the first failing command's message is kept; later failures in the
                        // same batch are logged as warnings but do not replace it, so the user
                        // sees one error per call.
                        if (string.IsNullOrWhiteSpace(errorMessage))
                        {
                            // An empty resolved name means no explicit name, report-name rule,
                            // type rule or default printer matched, so the message names whichever
                            // key the command carried; a non-empty name means the name was found
                            // but the queue could not be opened.
                            if (string.IsNullOrWhiteSpace(printerName))
                            {
                                if (!string.IsNullOrWhiteSpace(newReport.ReportName))
                                {
                                    errorMessage = string.Format(LocalResourceManager.GetString("NoPrinterReportName"), newReport.ReportName);
                                }
                                else if (!string.IsNullOrWhiteSpace(newReport.Type))
                                {
                                    errorMessage = string.Format(LocalResourceManager.GetString("NoPrinterDocumentType"), newReport.Type);
                                }
                                else
                                {
                                    errorMessage = LocalResourceManager.GetString("NoPrinter");
                                }
                            }
                            else
                            {
                                errorMessage = string.Format(LocalResourceManager.GetString("InvalidPrinter"), printerName);
                            }
                        }
                    }

                    log.DebugFormat("Nuovo report Uri: \"{0}\" ReportName: \"{1}\" Type: \"{2}\" Printer: \"{3}\"",
                                        newReport.ReportUri,
                                        newReport.ReportName,
                                        newReport.Type,
                                        printerFullName);
                }
            }

            // The error event is raised before the exception below, so a batch where every command
            // failed both reports the first reason and throws.
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                log.Error(errorMessage);

                RaiseEventException(null, errorMessage);
            }

            if (noAddReports)
            {
                throw new System.Exception("No print to run");
            }
        }

        /// <summary>
        /// Mostra la notifica di sistema all'utente
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="message">The message.</param>
        /// <param name="icon">The icon.</param>
        private void showNotification(string title, string message, ToolTipIcon icon)
        {
            if (this.Notification != null)
            {
                try
                {
                    // A subscriber exception is logged and not passed on, so a failing
                    // notification handler cannot stop the worker thread.
                    Notification(this, title, message, icon);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Main Method del thread di gestione della coda degli url da invocare e stampare
        /// </summary>
        private void ManageUrlsQueueToPrint()
        {
            Tuple<string, GeneratedReport> item = null;

            try
            {
                while (!cancellationTokenSource.Token.IsCancellationRequested)
                {
                    try
                    {
                        item = null;

                        bool isSuccess = urlsToInvokeQueue.TryDequeue(out item);

                        if (isSuccess)
                        {
                            InvokeUrl(item.Item1, item.Item2);
                        }
                        else if (!cancellationTokenSource.Token.IsCancellationRequested)
                        {
                            // Polls the queue once a second when it is empty; a new command can
                            // wait up to that long before it is picked up.
                            Thread.Sleep(TimeSpan.FromSeconds(1));
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Invocazione dell'url del webService di recupero degli report da stampare.
        /// Gestisce il caso in cui più report possono essere generati per un url richiesto.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="uielement">The uielement.</param>
        private void InvokeUrl(string url, GeneratedReport uielement)
        {
            string hResponse = null;
            HttpWebRequest hRequest = null;
            // The scope is disposed in finally, so the logical operation ends on every path,
            // including when cancellation skips the request.
            LogicalOperationScope scope = new LogicalOperationScope(url);

            try
            {
                if (!cancellationTokenSource.Token.IsCancellationRequested)
                {
                    //Apro la connessione con l'url del report
                    hRequest = (HttpWebRequest)WebRequest.Create(url);
                    hRequest.Method = "GET";
                    hRequest.ContentLength = 0;

                    Dictionary<string, string> HeadersDictionary = Helpers.ToDictionary(uielement.Headers);
                    if (HeadersDictionary != null && HeadersDictionary.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> kv in HeadersDictionary)
                        {
                            hRequest.Headers.Add(kv.Key, kv.Value);
                        }
                    }

                    //eseguo la chiamata ricavando l'elenco dei reportuid
                    hResponse = Helpers.GetContentStringResponse((HttpWebResponse)hRequest.GetResponse());

                    //Se ho deserializzato l'elenco dei reportuid
                    if (!string.IsNullOrWhiteSpace(hResponse))
                    {
                        // A response of JSON null deserializes to null, and the loop below would
                        // then throw; that is caught and the placeholder row is marked in error.
                        List<GeneratedReport> listaReport = JsonConvert.DeserializeObject<List<GeneratedReport>>(hResponse);

                        // The removal is posted before the returned reports are added, so the
                        // placeholder and its replacements never show together when marshalled in
                        // order.
                        this.RemoveReportFromUI(uielement);

                        //Distinguendo lo state dei report già generate : downloading, generating, e dove necessario il printer
                        //Aggiungo i report alla coda di download , generandoli per la grilla
                        foreach (GeneratedReport item in listaReport)
                        {
                            item.State = GeneratedReport.stateEnum.downloading;
                            // Each returned report inherits description, type, report name and
                            // headers from the command when it leaves them blank, then its printer
                            // is resolved again with those inherited values.
                            item.Description = !string.IsNullOrWhiteSpace(item.Description) ? item.Description : uielement.Description;
                            item.Type = !string.IsNullOrWhiteSpace(item.Type) ? item.Type : uielement.Type;
                            item.ReportName = !string.IsNullOrWhiteSpace(item.ReportName) ? item.ReportName : uielement.ReportName;
                            item.PrinterName = GetPrinterNameByRole(item.PrinterName, item.ReportName, item.Type);
                            item.Headers = uielement.Headers;

                            reportsToDownloadQueue.Enqueue(item);

                            this.AddReportToUI(item);
                        }
                    }
                    else
                    {
                        // An empty answer holds no reports, like an empty list.
                        this.RemoveReportFromUI(uielement);
                    }
                }
                return;
            }
            catch (WebException ex)
            {
                log.Error(ex);

                // The error body of the HTTP response is parsed separately and logged as its own
                // exception; the row still shows the WebException message.
                Exception httpEx = HttpError.ToException(Helpers.GetContentStringResponse(ex.Response));
                if (httpEx != null)
                {
                    log.Error(httpEx);
                }

                this.setItemInError(uielement, ex);
            }
            catch (Exception ex)
            {
                log.Error(ex);

                //in caso di errore ,nell'interfaccia campo errore con messaggio.
                this.setItemInError(uielement, ex);
            }
            finally
            {
                // Runs on success and on failure so the user is notified once both queues have
                // drained.
                showPrintResult();


                if (scope != null)
                {
                    scope.Dispose();
                }
            }
        }

        /// <summary>
        /// gestione dell'item in uiElement errore in InvokeUrl
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="ex">The ex.</param>
        private void setItemInError(GeneratedReport item, Exception ex)
        {
            item.State = GeneratedReport.stateEnum.error;
            item.Date = DateTime.Now;
            item.ErrorMessage = ex.Message;
            item.ErrorDetails = ex.ToString();
        }

        /// <summary>
        /// Main del thread di gestione della coda dei reports da scaricare e stampare
        /// </summary>
        private void ManageReportQueueToDownload()
        {
            GeneratedReport item;

            while (!cancellationTokenSource.Token.IsCancellationRequested)
            {
                try
                {
                    bool isSuccess = this.reportsToDownloadQueue.TryDequeue(out item);

                    if (isSuccess)
                    {
                        DownloadReportAndPrint(item);
                    }
                    else if (!cancellationTokenSource.Token.IsCancellationRequested)
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(1));
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }
        }

        /// <summary>
        /// Scarica il report e poi invia la stampa alla coda corrispondente
        /// </summary>
        /// <param name="item">The item.</param>
        private void DownloadReportAndPrint(GeneratedReport item)
        {
            string tempFile = null;

            using (var scope = new LogicalOperationScope(item.ReportUri))
            {
                try
                {
                    // When cancellation is requested the item is not downloaded but is still
                    // removed from the grid.
                    if (!cancellationTokenSource.Token.IsCancellationRequested)
                    {
                        Dictionary<string, string> HeadersDictionary = Helpers.ToDictionary(item.Headers);

                        tempFile = Helpers.DownloadFile(item.ReportUri, null, HeadersDictionary);

                        log.DebugFormat("File Scaricato Da Uri-> \"{0}\" IN-> TempFile: \"{1}\"", item.ReportUri, tempFile);

                        item.State = GeneratedReport.stateEnum.printing;

                        PrintReport(tempFile, item);

                        // PrintReport throws for extensions other than .rgf and .pdf.
                        item.State = GeneratedReport.stateEnum.printed;

                        log.Debug("Stampa eseguita");
                    }

                    this.RemoveReportFromUI(item);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    log.ErrorFormat("DownloadReportAndPrint failed report Uri: \"{0}\" Error: \"{1}\"", item.ReportUri, ex.Message);

                    // in caso di errore ,nell'interfaccia campo errore con messaggio.
                    this.setItemInError(item, ex);
                }
                finally
                {
                    // dopo la stampa elimno il file scaricato.
                    Helpers.DeleteFile(tempFile);

                    log.DebugFormat("Eliminato il file scaricato in {0}", tempFile);

                    showPrintResult();
                }
            }
        }

        /// <summary>
        /// Invio il file fisico alla stampante.
        /// Distingue Stampa PDF da stampa RGF (WinRG)
        /// </summary>
        /// <param name="physicalFile">The physical file.</param>
        /// <param name="item">The item.</param>
        /// <exception cref="System.Exception"></exception>
        private void PrintReport(string physicalFile, GeneratedReport item)
        {
            string printerName;
            PrintQueue printerQueue = null;

            log.DebugFormat("Inizio routine di Stampa per il file scaricato in {0}", physicalFile);

            using (var scope = new LogicalOperationScope(item.ReportUri))
            {
                if (!cancellationTokenSource.Token.IsCancellationRequested)
                {
                    printerName = item.PrinterName;
                    // The printer is looked up again at print time, because a queue that was valid
                    // when the command arrived may have been removed since.
                    printerQueue = PrintersHelper.GetPrinterQueueByName(printerName);

                    if (printerQueue != null)
                    {
                        string ext = System.IO.Path.GetExtension(physicalFile).ToLower();

                        switch (ext)
                        {
                            case ".rgf":
                                {
                                    log.DebugFormat("Stampo File RGF-> {0}", physicalFile);
                                    PrintWinRgReport(physicalFile, item, printerQueue);
                                }
                                break;

                            case ".pdf":
                                {
                                    log.DebugFormat("Stampo File PDF-> {0}", physicalFile);
                                    PrintPdfReport(physicalFile, item, printerQueue);
                                }
                                break;

                            default:
                                throw new Exception("Not supported file");
                        }
                    }
                    else
                    {
                        log.WarnFormat("Impossibile accedere alla coda di stampa per : {0}", printerName);

                        throw new Exception(string.Format(LocalResourceManager.GetString("InvalidPrinter"), printerName));
                    }
                }
            }
        }

        /// <summary>
        /// Stampa file RGF utilizzando WinRG.
        /// Attende la terminazione del processo
        /// </summary>
        /// <param name="physicalFile">The physical file.</param>
        /// <param name="item">The item.</param>
        /// <param name="printerQueue">The printer queue.</param>
        private void PrintWinRgReport(string physicalFile, GeneratedReport item, PrintQueue printerQueue)
        {
            Process processHandler = null;
            string winrgFileFullPath, arguments;

            int processWaitMs = MainForm.SettingsManager.localSettings.printSettings.WinrgTimeOut;
            // The setting is in seconds; zero or a negative value falls back to 3, so 3 becomes
            // 3000 ms for WaitForExit.
            if (processWaitMs <= 0) processWaitMs = 3;
            processWaitMs *= 1000;

            string basePath = Helpers.GetBasePath();

            try
            {
                // If no base path is found, nothing is printed and no error is raised.
                if (!string.IsNullOrWhiteSpace(basePath))
                {
                    winrgFileFullPath = System.IO.Path.Combine(basePath, "WinRg.exe");
                    arguments = string.Format("/silent /pt \"{0}\" \"{1}\"", physicalFile, printerQueue.FullName);

                    log.DebugFormat("Eseguo WINRG con comando-> {0} {1}", winrgFileFullPath, arguments);

                    processHandler = Process.Start(new ProcessStartInfo(winrgFileFullPath, arguments)
                    {
                        UseShellExecute = false
                    });

                    // Waits at most the timeout; a process still running afterwards is killed in
                    // the finally block.
                    processHandler.WaitForExit(processWaitMs);
                }
            }
            catch (Exception ex)
            {
                // Failures starting or waiting for WinRg are logged and rethrown, so the caller
                // marks the report in error.
                log.Error(ex);
                throw;
            }
            finally
            {
                if (processHandler != null)
                {
                    if (!processHandler.HasExited)
                    {
                        processHandler.Kill();
                    }

                    processHandler.Close();
                    processHandler.Dispose();
                    processHandler = null;
                }
            }
        }

        /// <summary>
        /// Stampa il PDF.
        /// Utilizza PDFRenderer
        /// </summary>
        /// <param name="physicalFile">The physical file.</param>
        /// <param name="item">The item.</param>
        /// <param name="printerQueue">The printer queue.</param>
        /// <exception cref="System.Exception"></exception>
        private void PrintPdfReport(string physicalFile, GeneratedReport item, PrintQueue printerQueue)
        {
            try
            {
                PDFPrinter.Print(physicalFile, item.Description, printerQueue.FullName, MainForm.SettingsManager.localSettings.printSettings.PdfPageScaling);
            }
            catch (Exception ex)
            {
                log.Error(ex);

                // Rethrows so DownloadReportAndPrint marks the row in error; "throw ex" resets the
                // stack trace, but the original was already logged above.
                throw ex;
            }
        }

        /// <summary>
        /// Verifica se ci sono stampe in errore
        /// </summary>
        private void showPrintResult()
        {
            // Error notifications are raised only once both queues are empty, so a batch produces
            // one notification rather than one per failed item.
            if (urlsToInvokeQueue.Count == 0 && reportsToDownloadQueue.Count == 0)
            {
                lock (syncLockGeneratedReports)
                {
                    int numErrors = generatedReports.Count(item => item.State == GeneratedReport.stateEnum.error);

                    // Notifies only when the error count has grown since the last check; for
                    // example going from 2 to 3 errors notifies, but staying at 3 does not. The
                    // menu clear resets the baseline to zero.
                    if (numErrors > 0 && withErrors < numErrors)
                    {
                        this.showNotification("Printing", LocalResourceManager.GetString("PrintingErrors"), ToolTipIcon.Warning);
                    }

                    withErrors = numErrors;
                }
            }
        }

        /// <summary>
        /// Gets the name of the printer by role.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        private string GetPrinterNameByRole(string printerName, string reportName, string type)
        {
            // Resolution order: explicit printer name, then report-name rule, then document-type
            // rule, then the configured default. The first non-blank result wins, and the result
            // can still be blank.
            string printerToUse = printerName;

            if (string.IsNullOrWhiteSpace(printerToUse))
            {
                printerToUse = GetPrinterNameByReportName(reportName);
            }

            if (string.IsNullOrWhiteSpace(printerToUse))
            {
                printerToUse = GetPrinterNameByType(type);
            }

            if (string.IsNullOrWhiteSpace(printerToUse))
            {
                printerToUse = MainForm.SettingsManager.localSettings.printSettings.DefaultPrinter;
            }

            return printerToUse;
        }

        /// <summary>
        /// Gets the name of the printer by document type.
        /// </summary>
        /// <param name="type">The document type.</param>
        /// <returns></returns>
        private string GetPrinterNameByType(string type)
        {
            string printerName = null;

            if (!string.IsNullOrWhiteSpace(type))
            {
                // The first matching rule wins, compared case-insensitively with the current
                // culture; later duplicates for the same type are ignored.
                printerName = MainForm.SettingsManager.localSettings.printSettings.ReportPrinters
                 .Where(rt => string.Equals(rt.ReportType, type, StringComparison.CurrentCultureIgnoreCase))
                 .Select(rt => rt.PrinterName)
                 .FirstOrDefault();
            }

            return printerName;
        }

        /// <summary>
        /// Gets the name of the printer by report name.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        /// <returns></returns>
        private string GetPrinterNameByReportName(string reportName)
        {
            string printerName = null;

            if (!string.IsNullOrWhiteSpace(reportName))
            {
                printerName = MainForm.SettingsManager.localSettings.printSettings.ReportPrintersByName
                 .Where(rt => string.Equals(rt.ReportName, reportName, StringComparison.CurrentCultureIgnoreCase))
                 .Select(rt => rt.PrinterName)
                 .FirstOrDefault();
            }

            return printerName;
        }

        /// <summary>
        /// Prima di chiudere il FORM stampante faccio terminare i thread di gestione delle code applicative
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PrinterForm_Disposed(object sender, EventArgs e)
        {
            // The workers check the token between items and sleep at most one second, so Join
            // waits for the item currently in progress, including a WinRg run up to its timeout.
            this.cancellationTokenSource.Cancel();

            this.ManageTaskUrlQueueToInvoke.Join();
            this.ManageTaskReportQueueToDownload.Join();
        }

        /// <summary>
        /// Aggiunge al uiElement di grilla report (thread safe)
        /// </summary>
        /// <param name="item">The item.</param>
        private void AddReportToUI(GeneratedReport item)
        {
            UpdateUI(() =>
            {
                // The lock also covers showPrintResult and the clear command, which read the list
                // from other threads.
                lock (this.syncLockGeneratedReports)
                {
                    this.generatedReports.Add(item);
                }
            });
        }

        /// <summary>
        /// Cacella il uiElement dalla grilla report (thread safe)
        /// </summary>
        /// <param name="item">The item.</param>
        private void RemoveReportFromUI(GeneratedReport item)
        {
            UpdateUI(() =>
            {
                lock (this.syncLockGeneratedReports)
                {
                    this.generatedReports.Remove(item);
                }
            });
        }

        private void UpdateUI(Action Act)
        {
            // Without a window handle (queue window never shown, or closed) there is nothing to invoke
            // on; Mono still answers InvokeRequired from the thread that once created it.
            if (this.InvokeRequired && this.IsHandleCreated)
            {
                // BeginInvoke does not wait, so grid changes from worker threads are applied later
                // on the UI thread, in the order they were posted.
                this.BeginInvoke(Act);
            }
            else
            {
                Act.DynamicInvoke();
            }
        }

        private void RaiseEventException(Exception ex, string message = "")
        {
            try
            {
                if (OnError != null)
                {
                    OnError(this, new ErrorEventArgs(ex, message));
                }
            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }

        #endregion
    }
}
