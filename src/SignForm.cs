/*
 * Dialog that signs a batch of files with a smart card through SignCompEd, and static helpers that
 * check a PIN or read card and certificate data. On Load, SignByMode checks the PIN, downloads or
 * reuses each file, builds one sign item per file with an output name and an optional visible
 * appearance, and hands the list to SignCompEd. The per-item events upload each signed file and
 * update the success and error counters and the progress bar. ProcessCompleted then resolves
 * completionSource, and a continuation on it closes the form. A user cancel in FormClosing can
 * resolve completionSource first. Callers read the outcome from Response after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LocalServiceManager.Models;
using System.Threading.Tasks;
using System.IO;
using System.Resources;
using System.Threading;
using log4net;
using SignHelper.Common;
using SignHelper.CompEd;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;

namespace LocalServiceManager
{
    public class SignForm : Form
    {
        static readonly ILog log = LogManager.GetLogger("LSM");

        /// <summary>
        /// Header name that carries the file ID on uploads of signed files; downloads use "FileID"
        /// instead.
        /// </summary>
        const string FileSignedID = "FileSignedID";
        const string PuntoP7M = ".p7m";
        const string PuntoPDF = ".pdf";

        /// <summary>
        /// Source of the files, PIN, headers and upload targets; it is read on Load and in every
        /// SignCompEd event handler.
        /// </summary>
        SignRequest request;
        /// <summary>
        /// Filled in step by step by the event handlers; Response exposes this object to the
        /// caller.
        /// </summary>
        SignInfo response;

        Task signTask;
        CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Resolved once per signing run by whichever comes first: a PIN failure, an exception,
        /// ProcessCompleted or a confirmed user cancel. The other paths use TrySetResult, so later
        /// attempts are ignored.
        /// </summary>
        TaskCompletionSource<bool> completionSource;

        /// <summary>
        /// Looks up the localized texts for the progress label and the exit prompt.
        /// </summary>
        ResourceManager LocalResourceManager;

        /// <summary>
        /// When true, the files are signed as PADES into a ".signed.pdf" file; otherwise they are
        /// signed as P7M into a ".pdf.p7m" file.
        /// </summary>
        public bool UsePAdES { get; private set; }

        /// <summary>
        /// Optional local file; when it exists, it is signed in place of a download for every entry
        /// in the request.
        /// </summary>
        string tmpFileName;

        SignCompEd _signComped;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar prgBarSign;
        private System.Windows.Forms.Label lblProgressAction;
        private Telerik.WinControls.UI.RadButton annullabtn;

        public SignInfo Response
        {
            get
            {
                return response;
            }
        }

        /// <summary>
        /// A null request or a null FilesToSign list is only logged here. SignForm_Load reads
        /// request.FilesToSign.Length, so a usable request is needed before the form is shown.
        /// </summary>
        public SignForm(SignRequest request, string localFile = "", bool usePAdES = false)
        {
            InitializeComponent();
            this.tmpFileName = localFile;
            this.request = request;
            response = new SignInfo();
            LocalResourceManager = new ResourceManager("LocalServiceManager.SignForm", typeof(SignForm).Assembly);
            log.DebugFormat("Versione LSM: {0}", Application.ProductVersion);

            if (request == null)
            {
                log.Error("Request = null");
            }
            else if (request.FilesToSign == null)
            {
                log.Error("Request.FilesToSign  = null");
            }
            else
            {
                log.DebugFormat("request.FilesToSign.Length: {0}", request.FilesToSign.Length);
                foreach (FileToSign file in request.FilesToSign)
                {
                    log.DebugFormat("REQ.ID: {0}, FILENAME: {1}", file.ID, file.FileName);
                }
            }

            FormClosing += SignForm_FormClosing;

            this.UsePAdES = usePAdES;

            _signComped = null;
            _signComped = new SignCompEd();

            // The handlers are attached once per form, and SignCompEd raises them during signing.
            // The item handlers update Response and the progress bar; ProcessCompleted decides the
            // final result.
            _signComped.ProcessCompleted += _signComped_ProcessCompleted;
            _signComped.ItemSigned += _signComped_ItemSigned;
            _signComped.ItemSignFaulted += _signComped_ItemSignFaulted;
        }

        #region Firma / Lettura info firma

        #region Firma
        void SignForm_Load(object sender, EventArgs e)
        {
            prgBarSign.Minimum = 0;
            // One step per requested file. Each signed, faulted or failed upload adds a step; a
            // file whose download fails adds none.
            prgBarSign.Maximum = request.FilesToSign.Length;
            prgBarSign.Step = 1;

            cancellationTokenSource = new CancellationTokenSource();
            completionSource = new TaskCompletionSource<bool>();

            // Runs on the UI thread inside Load; the actual signing goes on in SignCompEd, which
            // reports back through the attached events.
            this.SignByMode();

            /// Attendi il risultato della firma: Close() quando è finita
            completionSource.Task.ContinueWith((st) =>
            {
                // The continuation waits half a second after the result is set, then closes the
                // form through UpdateUI because it may run off the UI thread. By then
                // completionSource is complete, so FormClosing closes without asking.
                System.Threading.Thread.Sleep(500);

                UpdateUI(() => this.Close());
            });
        }

        void SignForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (signTask != null && !signTask.IsCompleted)
            {
                if (MessageBox.Show(LocalResourceManager.GetString("Operationinprogressexit"), LocalResourceManager.GetString("Exit"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (cancellationTokenSource != null)
                    {
                        cancellationTokenSource.Cancel();
                    }
                    signTask.Wait();
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else if (completionSource != null && !completionSource.Task.IsCompleted)
            {
                // Signing may complete while the question is open: then its result stands.
                if (MessageBox.Show(LocalResourceManager.GetString("Operationinprogressexit"), LocalResourceManager.GetString("Exit"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
                    && completionSource.TrySetResult(false))
                {
                    this.response.Result = false;
                    this.response.ErrorCode = SignResponse.ErrorsCode.GENERIC_ERROR;
                    this.UpdateProgressAction("Operationcancelledbyuser");
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Goes through FormClosing, so a pending run first asks the user to confirm.
        /// </summary>
        void btnAnnulla_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Creates its own SignCompEd, independent of any form, and always releases it in finally.
        /// An empty PIN is only logged and is still passed to the card.
        /// </summary>
        public static SignResponse CheckPin(string pin)
        {
            log.Debug("CheckPin.START");
            SignResponse response = new SignResponse();
            SignCompEd signCompEd = null;

            try
            {
                signCompEd = new SignCompEd();

                if (string.IsNullOrEmpty(pin))
                {
                    log.Warn("PIN null o vuoto");
                }

                SignError error = signCompEd.CheckPin(pin);
                if (error == SignError.Success)
                {
                    log.Debug("CheckPin OK");
                    response.Result = true;
                    response.ErrorCode = null;
                }
                else
                {
                    response.Result = false;
                    // Converts the SignError to an ErrorsCode by its integer value, so the two
                    // enums must share numbering. A value with no match gives an unnamed enum
                    // value.
                    response.ErrorCode = (SignResponse.ErrorsCode)Enum.ToObject(typeof(SignResponse.ErrorsCode), (int)error);
                    log.ErrorFormat("CheckPin.ErrorCode:{0}", response.ErrorCode);
                }
            }
            catch (Exception exc)
            {
                response.Result = false;
                response.ErrorCode = SignResponse.ErrorsCode.GENERIC_ERROR;
                response.ErrorMessage = exc.Message;
                log.ErrorFormat("CheckPin.ErrorCode:{0}", response.ErrorCode);
                log.Error(exc);
                if (exc.InnerException != null)
                {
                    log.Error(exc.InnerException);
                }
                if (exc.GetBaseException() != null)
                {
                    log.Error(exc.GetBaseException());
                }
            }
            finally
            {
                Helpers.ReleaseCOMObject(signCompEd);
                signCompEd = null;
            }

            log.Debug("CheckPin.END");
            return response;
        }

        /// <summary>
        /// Reads the card holder's data with a temporary SignCompEd. Owner is built as surname,
        /// then a space, then first name. A null read and an exception both give GENERIC_ERROR.
        /// </summary>
        public static SmartCardInfo GetSmartCardInfo()
        {
            log.Debug("GetSmartCardInfo.START");
            SmartCardData info;
            SignCompEd signCompEd = null;
            SmartCardInfo response = new SmartCardInfo();

            try
            {
                signCompEd = new SignCompEd();

                info = signCompEd.ReadData();
                if (info != null)
                {
                    log.Debug("GetSmartCardInfo OK");
                    response.Result = true;
                    response.ErrorCode = null;
                    response.OwnerSurname = info.UserLastName;
                    response.OwnerName = info.UserFirstName;
                    response.Owner = info.UserLastName + " " + info.UserFirstName;
                    response.OwnerFiscalCode = info.UserFiscalCode;
                }
                else
                {
                    response.Result = false;
                    response.ErrorCode = SignResponse.ErrorsCode.GENERIC_ERROR;
                    log.ErrorFormat("CheckPin.ErrorCode:{0}", response.ErrorCode);
                }
            }
            catch (Exception exc)
            {
                response.Result = false;
                response.ErrorCode = SignResponse.ErrorsCode.GENERIC_ERROR;
                response.ErrorMessage = exc.Message;
                log.ErrorFormat("CheckPin.ErrorCode:{0}", response.ErrorCode);
                log.Error(exc);
                if (exc.InnerException != null)
                {
                    log.Error(exc.InnerException);
                }
                if (exc.GetBaseException() != null)
                {
                    log.Error(exc.GetBaseException());
                }
            }
            finally
            {
                Helpers.ReleaseCOMObject(signCompEd);
                signCompEd = null;
            }

            log.Debug("GetSmartCardInfo.END");
            return response;
        }

        /// <summary>
        /// A blank or whitespace PIN returns NO_PIN without touching the card. Otherwise the
        /// certificate's validity window, issuer and subject names are copied, and Qualifier holds
        /// the subject name.
        /// </summary>
        public static CertificateInfo GetCertificateInfo(string pin)
        {
            CertificateInfo response = new CertificateInfo();
            if (!string.IsNullOrWhiteSpace(pin))
            {
                SignCompEd signCompEd = null;
                try
                {
                    signCompEd = new SignCompEd();

                    SignCertificate clientCert = signCompEd.ReadCertificate(pin);
                    if (clientCert != null)
                    {
                        response.Result = true;
                        response.ErrorCode = null;
                        response.ValidFrom = clientCert.ValidFrom;
                        response.ValidTo = clientCert.ValidTo;
                        response.Issuer = clientCert.IssuerCompleteName;
                        response.Qualifier = clientCert.SubjectCompleteName;
                    }
                    else
                    {
                        response.Result = false;
                        response.ErrorCode = SignResponse.ErrorsCode.GENERIC_ERROR;
                        log.ErrorFormat("GetCertificateInfo.ErrorCode:{0}", response.ErrorCode);
                    }
                }
                catch (Exception exc)
                {
                    response.Result = false;
                    response.ErrorCode = SignResponse.ErrorsCode.GENERIC_ERROR;
                    response.ErrorMessage = exc.Message;
                    log.Error(exc);
                    if (exc.InnerException != null)
                    {
                        log.Error(exc.InnerException);
                    }
                    if (exc.GetBaseException() != null)
                    {
                        log.Error(exc.GetBaseException());
                    }
                }
                finally
                {
                    Helpers.ReleaseCOMObject(signCompEd);
                }
            }
            else
            {
                response.Result = false;
                response.ErrorCode = SignResponse.ErrorsCode.NO_PIN;
                log.ErrorFormat("GetCertificateInfo.ErrorCode:{0}", response.ErrorCode);
            }

            return response;
        }

        /// <summary>
        /// Takes a resource key, not display text; the localized string is set on the UI thread.
        /// </summary>
        private void UpdateProgressAction(string key)
        {
            UpdateUI(() =>
            {
                lblProgressAction.Text = LocalResourceManager.GetString(key);
            });
        }

        /// <summary>
        /// Advances the bar by one and shows the count from the "Processing...{0}/{1}" resource
        /// format; for example, the second of five files shows 2 and 5.
        /// </summary>
        private void PerformStep()
        {
            UpdateUI(() =>
            {
                this.prgBarSign.PerformStep();
                this.lblProgressAction.Text = String.Format(LocalResourceManager.GetString("Processing...{0}/{1}"), this.prgBarSign.Value, this.prgBarSign.Maximum);
            });
        }

        /// <summary>
        /// Off the UI thread, the action is queued with BeginInvoke and runs later without blocking
        /// the caller. On the UI thread, it runs at once.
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

        private void SignByMode()
        {
            log.Debug("Sign.START");
            SignMode mode = this.UsePAdES ? SignMode.PADES : SignMode.P7M;

            List<SignObjectCompEd> signItems = new List<SignObjectCompEd>();

            /// Valuta se fare la firma per Batch o singolarmente
            if (!string.IsNullOrWhiteSpace(request.Pin) || request.UseLocalPinDialog)
            {
                bool isValidPin = true;

                try
                {
                    if (!string.IsNullOrWhiteSpace(request.Pin))
                    {
                        try
                        {
                            // The PIN is checked before any download. A wrong PIN or an exception
                            // during the check leads to PIN_ERRATO. With only the local dialog,
                            // isValidPin stays true.
                            isValidPin = _signComped.CheckPin(request.Pin) == SignHelper.Common.SignError.Success;
                        }
                        catch (Exception Exc)
                        {
                            log.Error(Exc);
                            log.Error("Error while checking pin", Exc);
                            isValidPin = false;
                        }
                    }

                    if (isValidPin)
                    {
                        foreach (FileToSign file in request.FilesToSign)
                        {
                                try
                                {
                                    /// Aggiungi gli headers all'elenco di quelli da inviare per il get
                                    Dictionary<string, string> headers = Helpers.ToDictionary(request.Headers);
                                    // ToDictionary is called for each file, and FileID is added or
                                    // replaced, so the download header always carries this file's
                                    // own ID.
                                    if (request.FileIDHeader && !string.IsNullOrWhiteSpace(file.ID))
                                    {
                                        if (headers.ContainsKey("FileID"))
                                        {
                                            headers["FileID"] = file.ID;
                                        }
                                        else
                                        {
                                            headers.Add("FileID", file.ID);
                                        }
                                    }

                                    log.DebugFormat("Downloading file to sign: {0}", file.FileName);
                                    /// Scarica il file da firmare se non è già fornito un file locale
                                    string tmpFile = this.tmpFileName;
                                    // A local file given to the constructor is used when it
                                    // exists; otherwise the file is downloaded to a temporary
                                    // path.
                                    if(!File.Exists(tmpFile))
                                    {
                                        tmpFile = Helpers.DownloadFile(file.FileName, null, headers);
                                     }

                                    log.DebugFormat("Downloaded file to sign: {0} tmpFile: {1}", file.FileName, tmpFile);

                                    /// Aggiungi il file all'elenco da firmare
                                    SignAppareance appareance = null;
                                    // The visible signature box is built from the local settings
                                    // only when SignVisible is on; otherwise Appareance stays
                                    // null.
                                    if (MainForm.SettingsManager.localSettings.signSettings.SignVisible)
                                    {
                                        appareance = new SignAppareance()
                                        {
                                            FlagCF = MainForm.SettingsManager.localSettings.signSettings.FlagCF,
                                            FlagCN = MainForm.SettingsManager.localSettings.signSettings.FlagCN,
                                            FlagEMail = MainForm.SettingsManager.localSettings.signSettings.FlagEMail,
                                            FlagIssue = MainForm.SettingsManager.localSettings.signSettings.FlagIssue,
                                            FlagRole = MainForm.SettingsManager.localSettings.signSettings.FlagRole,
                                            FlagTime = MainForm.SettingsManager.localSettings.signSettings.FlagTime,
                                            FlagValid = MainForm.SettingsManager.localSettings.signSettings.FlagValid,
                                            Height = MainForm.SettingsManager.localSettings.signSettings.Height,
                                            Left = MainForm.SettingsManager.localSettings.signSettings.Left,
                                            Page = MainForm.SettingsManager.localSettings.signSettings.Page,
                                            Reason = MainForm.SettingsManager.localSettings.signSettings.Reason,
                                            Top = MainForm.SettingsManager.localSettings.signSettings.Top,
                                            Width = MainForm.SettingsManager.localSettings.signSettings.Width,
                                        };

                                        // Prefixes the reason with the file ID, so an ID "42" with
                                        // reason "R" gives "Id Referto: 42. R".
                                        if(MainForm.SettingsManager.localSettings.signSettings.FlagReportId)
                                        {
                                            appareance.Reason = string.Format("Id Referto: {0}. {1}", file.ID, appareance.Reason);
                                        }
                                    }
                                    
                                    string fileName = tmpFile;
                                    if (!string.IsNullOrEmpty(file.FileName))
                                    {
                                        // A relative path in FileName makes the Uri constructor
                                        // throw; the catch below then counts that file as an
                                        // error.
                                        if (new Uri(file.FileName).IsFile)
                                        {
                                            // if the file name is a local path, write the signed file next to it
                                            fileName = file.FileName;
                                        }
                                        else
                                        {
                                            // if the file name is a URL, take the output name from it
                                            string fileNameWithExt = Path.GetFileName(file.FileName);
                                            // For example, a URL ending in a query string can give
                                            // a last segment with invalid characters; then the
                                            // temp file's own name is used.
                                            if (fileNameWithExt.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                                            {
                                                // the URL does not contain a usable name: use the local temp file name
                                                fileNameWithExt = Path.GetFileName(tmpFile);
                                            }
                                            if (!string.IsNullOrEmpty(fileNameWithExt))
                                            {
                                                // Names taken from a URL always go into the temp
                                                // file's directory, never into the current folder.
                                                fileName = Path.Combine(Path.GetDirectoryName(tmpFile), fileNameWithExt);
                                            }
                                        }
                                    }

                                    // The original extension is always replaced. In PAdES mode
                                    // "report.pdf" becomes "report.signed.pdf", and in P7M mode
                                    // "report.pdf" becomes "report.pdf.p7m", as does "report.xml".
                                    fileName = Path.ChangeExtension(fileName, (UsePAdES ? "signed":"") + PuntoPDF + (UsePAdES ? "" : PuntoP7M));

                                    signItems.Add(new SignObjectCompEd
                                    {
                                        ID = file.ID,
                                        FilenameInput = tmpFile,
                                        FilenameOutput = fileName,
                                        Mode = mode,
                                        Appareance = appareance
                                    });
                                }
                                catch (Exception Exc)
                                {
                                    log.Error(Exc);
                                    log.ErrorFormat("Cannot download file to sign: {0}. {1}", file.FileName, Exc.Message);
                                    // A file that cannot be prepared counts as an error but adds
                                    // no progress step, and it is left out of signItems.
                                    response.NumError++;
                                }
                        }
                        log.DebugFormat("Download files completed. Sign: {0}", string.Join(", ", signItems.Select(x => x.FilenameInput).ToArray()));

                        
                        if (!string.IsNullOrWhiteSpace(request.Pin))
                        {
                            log.Debug("Chiama FirmaSenzaPin");
                            // Both calls hand over the whole batch. Per-item results arrive later
                            // through ItemSigned and ItemSignFaulted, and the end of the run
                            // through ProcessCompleted.
                            _signComped.Sign(signItems, request.Pin);
                        }
                        else
                        {
                            log.Debug("Chiama Firma");
                            /// Firma senza specificare il pin
                            _signComped.Sign(signItems);
                        }
                    }
                    else
                    {
                        response.Result = false;
                        response.ErrorCode = SignResponse.ErrorsCode.PIN_ERRATO;
                        response.ErrorMessage = "Pin non valido";
                        completionSource.SetResult(false);
                    }
                }
                catch (Exception Exc)
                {
                    // Any failure while preparing or starting the batch ends the run with
                    // GENERIC_ERROR, and the form then closes through the continuation.
                    log.Error(Exc);
                    log.Debug("Error in signing", Exc);
                    response.Result = false;
                    response.ErrorCode = SignResponse.ErrorsCode.GENERIC_ERROR;
                    response.ErrorMessage = Exc.Message;
                    this.UpdateProgressAction("Completedwitherror");
                    completionSource.TrySetResult(false);
                }
            }

            log.Debug("Sign.END");
        }

        private void _signComped_ProcessCompleted(object sender, EventArgs e)
        {
            // Success needs at least one file without an error and a run not already resolved.
            // With 3 files and 1 error, the result is true; with 3 errors, or after a user cancel,
            // the else branch runs and its TrySetResult has no effect.
            if (this.Response.NumError < request.FilesToSign.Length && !completionSource.Task.IsCompleted)
            {
                response.Result = true;
                response.ErrorCode = null;

                this.UpdateProgressAction("Completed");
                completionSource.TrySetResult(true);
            }
            else
            {
                response.Result = false;
                response.ErrorCode = SignResponse.ErrorsCode.GENERIC_ERROR;
                this.UpdateProgressAction("Completedwitherror");
                completionSource.TrySetResult(false);
            }

            log.Debug("Sign.END");
        }

        /// <summary>
        /// Runs once per signed item. It uploads the output file and counts the item as a success
        /// only if the upload works.
        /// </summary>
        private void _signComped_ItemSigned(object sender, SignResultEventArgs e)
        {
            log.DebugFormat("Signed temp file :{0}, file: {1}", e.SignObject.FilenameInput, e.SignObject.FilenameOutput);

            /// Aggiungi gli headers all'elenco di quelli da inviare per l'upload
            Dictionary<string, string> headers = Helpers.ToDictionary(request.Headers);
            if (request.FileIDHeader && !string.IsNullOrWhiteSpace(e.SignObject.ID))
            {
                if (headers.ContainsKey(FileSignedID))
                {
                    headers[FileSignedID] = e.SignObject.ID;
                }
                else
                {
                    headers.Add(FileSignedID, e.SignObject.ID);
                }
            }

            /// mantieni compatibilità con le versioni precedenti 
            string destinationFile = request.UploadUri;
            if (string.IsNullOrEmpty(destinationFile))
            {
                destinationFile = request.FilesToSign.Where(f => f.ID == e.SignObject.ID).Select(f => f.SignedFileName).FirstOrDefault();
            }
            
            /// Carica il file firmato
            log.DebugFormat("Uploading signed file: {0}, Signed: {1}, UploadUri: {2}, DestinationPath: {3}, DestinationFileName: {4}",
                e.SignObject.FilenameInput, e.SignObject.FilenameOutput, destinationFile, request.DestinationPath, Path.GetFileName(e.SignObject.FilenameOutput));
            try
            {
                Helpers.UploadFile(destinationFile, e.SignObject.FilenameOutput, Path.GetFileName(e.SignObject.FilenameOutput), false, headers);
            }
            catch (Exception ex)
            {
                // A signed file that did not reach its destination counts as an error.
                log.Error(ex);
                // A failed upload counts as an error and still advances the bar, so the file is
                // not counted as a success.
                this.Response.NumError++;
                this.PerformStep();
                return;
            }
            log.DebugFormat("Uploaded signed file: {0}, Signed: {1}, UploadUri: {2}, DestinationFileName: {3}",
                e.SignObject.FilenameInput, e.SignObject.FilenameOutput, destinationFile, Path.GetFileName(e.SignObject.FilenameOutput));

            /// Aggiorna risposta
            this.Response.NumSuccess++;
            if (!string.IsNullOrWhiteSpace(e.SignObject.ID))
            {
                // Items without an ID are counted in NumSuccess but not listed in SuccessIDs.
                this.Response.SuccessIDs.Add(e.SignObject.ID);
            }
            this.PerformStep();
        }

        /// <summary>
        /// Each faulted item counts one error and one progress step; ProcessCompleted uses NumError
        /// to decide the final result.
        /// </summary>
        private void _signComped_ItemSignFaulted(object sender, SignResultEventArgs e)
        {
            log.ErrorFormat("Errore firma Filename: {0} Esito: {1}. {2}", e.SignObject.FilenameInput, e.Error.ToString(), e.ErrorMessage);

            this.Response.NumError++;
            this.PerformStep();
        }
        #endregion
        #endregion

        /// <summary>
        /// Disposes the designer components; the SignCompEd instance is not released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the progress bar, status label and cancel button from the form's resources. The
        /// button closes the form through FormClosing, and Load starts signing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignForm));
            this.prgBarSign = new System.Windows.Forms.ProgressBar();
            this.lblProgressAction = new System.Windows.Forms.Label();
            this.annullabtn = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.annullabtn)).BeginInit();
            this.SuspendLayout();
            // 
            // prgBarSign
            // 
            resources.ApplyResources(this.prgBarSign, "prgBarSign");
            this.prgBarSign.Name = "prgBarSign";
            // 
            // lblProgressAction
            // 
            resources.ApplyResources(this.lblProgressAction, "lblProgressAction");
            this.lblProgressAction.Name = "lblProgressAction";
            // 
            // annullabtn
            // 
            resources.ApplyResources(this.annullabtn, "annullabtn");
            this.annullabtn.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.annullabtn.Name = "annullabtn";
            this.annullabtn.RootElement.AccessibleDescription = resources.GetString("annullabtn.RootElement.AccessibleDescription");
            this.annullabtn.RootElement.AccessibleName = resources.GetString("annullabtn.RootElement.AccessibleName");
            this.annullabtn.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("annullabtn.RootElement.Alignment")));
            this.annullabtn.RootElement.AngleTransform = ((float)(resources.GetObject("annullabtn.RootElement.AngleTransform")));
            this.annullabtn.RootElement.ControlBounds = new System.Drawing.Rectangle(217, 96, 137, 30);
            this.annullabtn.RootElement.FlipText = ((bool)(resources.GetObject("annullabtn.RootElement.FlipText")));
            this.annullabtn.RootElement.KeyTip = resources.GetString("annullabtn.RootElement.KeyTip");
            this.annullabtn.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("annullabtn.RootElement.Margin")));
            this.annullabtn.RootElement.Text = resources.GetString("annullabtn.RootElement.Text");
            this.annullabtn.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("annullabtn.RootElement.TextOrientation")));
            this.annullabtn.RootElement.ToolTipText = resources.GetString("annullabtn.RootElement.ToolTipText");
            this.annullabtn.Click += new System.EventHandler(this.btnAnnulla_Click);
            // 
            // SignForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.annullabtn);
            this.Controls.Add(this.lblProgressAction);
            this.Controls.Add(this.prgBarSign);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignForm";
            this.Load += new System.EventHandler(this.SignForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.annullabtn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
