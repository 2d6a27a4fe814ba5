/*
 * Exposes the workstation's devices and local features as web service operations: ping and machine
 * name, scanning, camera capture, printer listing and printing, saving text files to a configured
 * folder, fingerprint checks, smart card queries and several digital signature paths. Each
 * operation first adds the private-network CORS header to the response, then checks the matching
 * feature flag in MainForm.SettingsManager.appSettings; when the flag is off it shows a warning
 * box and returns null or nothing. Enabled operations hand off to a modal form or a helper and
 * return what it leaves behind, so a call blocks until the user closes its dialog. Sign and
 * PAdESSign share the same preview, PIN prompt and CheckPin loop before opening SignForm.
 */
using LocalServiceManager.Models;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Printing;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Windows.Forms;

namespace LocalServiceManager
{
    /// <summary>
    /// Instances hold no state of their own: everything the operations read comes from the static
    /// MainForm managers, the static logger and the request arguments.
    /// </summary>
    [CORSSupportBehavior]
    public class LocalServiceApi : ILocalServiceApi
    {

        /// <summary>
        /// One logger named "LSM" shared by every instance; Print, SaveFile and SISS_Sign write to
        /// it.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger("LSM");
        public bool Ping()
        {
            // This header tells a browser that a page from a public origin may call this service
            // on the local machine; every operation adds it as its first step, and a new operation
            // needs the same line or browsers may refuse the call.
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            return true;
        }

        public string GetWorkStationId()
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            // The machine's NetBIOS name serves as the workstation id.
            return Environment.MachineName;
        }

        #region Scan
        public string ScanPicture()
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            // Stays null when the dialog closes without an image, so the caller gets null rather
            // than an empty string.
            string retValue = null;

            ScanForm form = new ScanForm();
            // ShowDialog blocks this request until the user closes the scan window; the bytes are
            // read from the form afterwards and returned as base64 text.
            form.ShowDialog();
            if (form.ScannedImage != null && form.ScannedImage.Length > 0)
            {
                retValue = Convert.ToBase64String(form.ScannedImage);
            }
            // The form is disposed only after ScannedImage has been copied into retValue.
            form.Dispose();
            return retValue;
        }
        #endregion Scan

        #region Camera
        public string TakePicture()
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            // Results: an empty string when photo is disabled, null when no camera is found or the
            // dialog is not confirmed, base64 image text otherwise.
            if (MainForm.SettingsManager.appSettings.IsPhotoEnabled == true)
            {
                string retValue = null;
                using (CameraForm form = new CameraForm())
                {
                    // HasDevices is checked before showing the dialog, so a machine without
                    // cameras gets a message box instead of an empty capture window.
                    if (form.HasDevices == true)
                    {
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            // Only an OK result reads CurrentPicture; a cancel leaves retValue
                            // null.
                            retValue = Convert.ToBase64String(form.CurrentPicture);
                        }
                    }
                    else
                    {
                        MessageBox.Show("No camera detected", "LocalServiceManager", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }

                return retValue;
            }
            else
            {
                MessageBox.Show("Photo is not enabled. Please, check your settings.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Unlike the other disabled branches this returns an empty string, not null, which
                // lets a caller tell a disabled feature from a missing picture.
                return "";
            }
        }
        #endregion Camera

        #region Printer
        public IEnumerable<Printer> GetWorkStationPrinters()
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            IEnumerable<Printer> retValue = null;

            if (MainForm.SettingsManager.appSettings.IsPrintEnabled == true)
            {
                // When printing is disabled the caller receives null, not an empty list.
                retValue = MainForm.PrinterManager.GetAllPrinters();
            }
            else
            {
                MessageBox.Show("Printing is not enabled. Please, check your settings.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return retValue;
        }

        public IEnumerable<PrinterTray> GetWorkStationPrinterTrays(string printerName)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            IEnumerable<PrinterTray> retValue = null;

            if (MainForm.SettingsManager.appSettings.IsPrintEnabled == true)
            {
                // printerName goes to PrinterManager as received, without any check here.
                retValue = MainForm.PrinterManager.GetAllPrinterTrays(printerName);
            }
            else
            {
                MessageBox.Show("Printing is not enabled. Please, check your settings.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return retValue;
        }

        public void Print(ReportCommand[] commands)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");

            // The commands are logged as XML through ToolsSerialize before the feature check, so
            // requests are recorded even when printing is disabled.
            log.InfoFormat("Ricezione comando di stampa.{0}", ToolsSerialize.Serialize(commands));

            if (MainForm.SettingsManager.appSettings.IsPrintEnabled == true)
            {
                // The whole array is handed to PrinterManager; this method returns nothing to the
                // caller about the outcome.
                MainForm.PrinterManager.AddToPrinter(commands);
            }
            else
            {
                log.Warn("Stampa non abilitata");
                MessageBox.Show("Printing is not enabled. Please, check your settings.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion Printer

        #region saveFile
        public void SaveFile(FileCommand[] commands)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            log.InfoFormat("Ricezione comando di salvataggio file.{0}", ToolsSerialize.Serialize(commands));

            if (MainForm.SettingsManager.appSettings.IsSavingFileEnabled == true)
            {
                // The output folder comes from local settings, never from the request; when it is
                // empty or does not exist the loop is skipped and the call returns without
                // writing, logging or warning.
                String outPutFolder = MainForm.SettingsManager.localSettings.saveFileSettings.OutputFolder;
                if (!String.IsNullOrEmpty(outPutFolder) &&
                    Directory.Exists(outPutFolder))
                {
                    foreach (FileCommand item in commands)
                    {
                        // Each name is resolved against the folder; a name that would land outside
                        // is logged and skipped, while the remaining files are still written.
                        string targetPath = ResolveOutputPath(outPutFolder, item.FileName);
                        if (targetPath == null)
                        {
                            log.WarnFormat("Percorso file fuori dalla cartella di destinazione: {0}", item.FileName);
                            continue;
                        }
                        // WriteAllText creates the file or overwrites one of the same name,
                        // writing the content as UTF-8.
                        File.WriteAllText(targetPath, item.FileContent);
                    }
                }
            }
            else
            {
                log.Warn("Salvataggio file non abilitato");
                MessageBox.Show("Saving file is not enabled. Please, check your settings.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Returns the absolute path of fileName inside baseFolder, or null when it would fall
        /// outside. Both paths go through GetFullPath so ".." segments are collapsed before the
        /// prefix test.
        /// </summary>
        private static string ResolveOutputPath(string baseFolder, string fileName)
        {
            string basePath = Path.GetFullPath(baseFolder);
            // The trailing separator makes the prefix test match whole folder names: without it,
            // base "C:\out" would accept "C:\outside\a.txt".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            // Example: base "C:\out\" with name "..\x.txt" gives "C:\x.txt", which lacks the
            // prefix, so null; "sub\x.txt" gives "C:\out\sub\x.txt" and is returned. A rooted name
            // replaces the base in Path.Combine and passes only if it already lies inside the
            // folder.
            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            // Ignoring case means "c:\OUT\a.txt" still counts as inside "C:\out\".
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }
        #endregion saveFile

        #region FingerPrint
        public FingerMatchResponse VerifyFinger(String OwnerId)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            FingerMatchResponse response = null;
            if (MainForm.SettingsManager.appSettings.IsFingerprintEnabled == true)
            {
                // Only this call passes OwnerId to the form; IdentifyFinger and RegisterFinger
                // pass null. The form's matchResponse is returned as is, including a cancel by the
                // user.
                using (FingerPrintForm form = new FingerPrintForm(OwnerId))
                {
                    form.ShowDialog();
                    response = form.matchResponse;
                }
            }
            else
            {
                MessageBox.Show("Fingerprint function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return response;
        }

        public FingerMatchResponse IdentifyFinger()
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            FingerMatchResponse response = null;
            if (MainForm.SettingsManager.appSettings.IsFingerprintEnabled == true)
            {
                using (FingerPrintForm form = new FingerPrintForm(null))
                {
                    form.ShowDialog();
                    // A cancelled identification returns null, whereas VerifyFinger passes a
                    // cancelled response through to its caller.
                    if (form.matchResponse.CancelByUser == false)
                    {
                        response = form.matchResponse;
                    }
                }
            }
            else
            {
                MessageBox.Show("Fingerprint function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return response;
        }

        public RegisterFingersResponse RegisterFinger()
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            RegisterFingersResponse response = null;
            if (MainForm.SettingsManager.appSettings.IsFingerprintEnabled == true)
            {
                using (FingerPrintForm form = new FingerPrintForm(null))
                {
                    form.ShowDialog();
                    // Registration reads registerResponse from the same form type, not
                    // matchResponse.
                    response = form.registerResponse;
                }
            }
            else
            {
                MessageBox.Show("Fingerprint function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return response;
        }
        #endregion FingerPrint

        #region Sign
        #region SmartCard common API
        public SignResponse CheckPin(string pin)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            SignResponse response = null;
            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled == true)
            {
                // Sign and PAdESSign also call this to test a PIN typed in the local dialog; its
                // Result decides whether the prompt is shown again.
                response = SignForm.CheckPin(pin);
            }
            else
            {
                MessageBox.Show("Sign function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return response;
        }

        public SmartCardInfo GetSmartCardInfo()
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            SmartCardInfo result = null;

            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled == true)
            {
                // Called on the SignForm type itself; no window is created here.
                result = SignForm.GetSmartCardInfo();
            }
            else
            {
                MessageBox.Show("Sign function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return result;
        }
        #endregion SmartCard common API

        #region SmartCardSign
        public CertificateInfo GetCertificateInfo(string pin)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            CertificateInfo retValue = null;
            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled == true)
            {
                retValue = SignForm.GetCertificateInfo(pin);
            }
            else
            {
                MessageBox.Show("Sign function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return retValue;
        }
        public SignInfo Sign(SignRequest request)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            SignInfo retValue = null;

            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled == true)
            {
                // A preview is offered only for a single file whose extension is ".pdf", compared
                // without case; any other request goes straight to the PIN step.
                if (request.ShowPreview == true &&
                    request.FilesToSign.Length == 1
                    && Path.GetExtension(request.FilesToSign[0].FileName).Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
                {
                    using (Forms.PreviewForm formPreview = new Forms.PreviewForm(request, 0))
                    {
                        formPreview.WindowState = FormWindowState.Maximized;
                        Helpers.ShowSecureDialog(formPreview);
                        // Closing the preview with anything but OK aborts the whole request: every
                        // file counts as failed with NO_FIRMA and nothing is signed.
                        if (formPreview.DialogResult != DialogResult.OK)
                        {
                            return new SignInfo
                            {
                                NumError = request.FilesToSign.Length,
                                NumSuccess = 0,
                                ErrorCode = SignResponse.ErrorsCode.NO_FIRMA,
                                Result = false
                            };
                        }
                    }
                }
                // The local PIN prompt runs only when the request carries no PIN, asks for the
                // local dialog and holds at least one file.
                if (String.IsNullOrEmpty(request.Pin) == true
                    && request.UseLocalPinDialog == true
                    && request.FilesToSign.Length > 0)
                {
                    // The prompt repeats until CheckPin accepts the PIN or the user submits an
                    // empty one, which ends the call with NO_PIN and all files counted as errors.
                    do
                    {
                        using (Forms.PinForm pinForm = new Forms.PinForm())
                        {
                            pinForm.StartPosition = FormStartPosition.CenterScreen;
                            pinForm.WindowState = FormWindowState.Normal;
                            pinForm.TopMost = true;
                            Helpers.ShowSecureDialog(pinForm);
                            if (String.IsNullOrEmpty(pinForm.Pin) == true)
                            {
                                return new SignInfo
                                {
                                    NumError = request.FilesToSign.Length,
                                    NumSuccess = 0,
                                    ErrorCode = SignResponse.ErrorsCode.NO_PIN,
                                    Result = false
                                };
                            }
                            // The PIN is written back into request, which SignForm reads next and
                            // CheckPin tests in the loop condition.
                            request.Pin = pinForm.Pin;
                        }
                    }
                    while (this.CheckPin(request.Pin).Result == false);
                }
                // With no PIN at all, because the caller sent none and did not ask for the local
                // dialog, nothing is signed and null is returned.
                if (String.IsNullOrEmpty(request.Pin) == false)
                {
                    // The third argument is false here, while PAdESSign passes true.
                    using (SignForm form = new SignForm(request, "", false))
                    {
                        form.TopMost = true;
                        form.ShowDialog();
                        retValue = form.Response;
                    }
                }
            }
            else
            {
                MessageBox.Show("Sign function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return retValue;
        }

        public GraphometricSignResponse GraphometricSign(GraphometricSignRequest request)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            GraphometricSignResponse retValue = null;

            if (MainForm.SettingsManager.appSettings.IsGraphometricSignEnabled == true)
            {
                // A new helper is created per call and receives the whole request.
                GraphometricSignatureHelper helper = new GraphometricSignatureHelper();
                retValue = helper.Sign(request);
            }
            else
            {
                MessageBox.Show("Sign function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return retValue;
        }
        #endregion SmartCardSign

        #region SISS Method
        public SmartCardInfo SISS_GetSmartCardInfo()
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");

            SmartCardInfo retValue = null;

            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled == true)
            {
                SissHelpers helper = new SissHelpers();
                retValue = helper.GetSmartCardInfo();
                // Result is set to true and ErrorMessage cleared whatever the helper filled in.
                retValue.Result = true;
                retValue.ErrorMessage = null;
            }
            else
            {
                MessageBox.Show("Sign function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return retValue;
        }

        public SignInfo SISS_Sign(SignRequest request)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            SignInfo retValue = null;

            // The debug markers bracket the helper's work in the log.
            log.Debug("SISS_Sign.START");

            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled == true)
            {
                SissHelpers helper = new SissHelpers();
                retValue = helper.SissDigitalSignature(request);
            }
            else
            {
                MessageBox.Show("Sign function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            log.Debug("SISS_Sign.END");

            return retValue;
        }

        public ValidateResponse SISSValidate(ValidateRequest request)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            ValidateResponse response = null;
            // No feature flag is checked here, unlike the other signing calls; Async only chooses
            // between ValidateFile and ValidateFileAsync, and both return their response directly.
            if (request.Async == false)
            {
                response = new SissHelpers().ValidateFile(request);
            }
            else
            {
                response = new SissHelpers().ValidateFileAsync(request);
            }
            return response;
        }
        #endregion SISS Method

        #region SISSWAY Method
        public SmartCardInfo SISSWAY_GetSmartCardInfo()
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            SmartCardInfo retValue = null;

            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled == true)
            {
                retValue = new SisswayHelpers().GetSmartCardInfo();
            }
            else
            {
                MessageBox.Show("Sign function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return retValue;
        }

        public SignInfo SISSWAY_Sign(SignRequest request)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            SignInfo retValue = null;

            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled == true)
            {
                retValue = new SisswayHelpers().SisswayDigitalSignature(request);
            }
            else
            {
                MessageBox.Show("Sign function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return retValue;
        }

        public SignInfo SISSWAY_SignGen(SignRequest request)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            SignInfo retValue = null;

            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled == true)
            {
                // Same as SISSWAY_Sign except for the helper method: this one goes through
                // SisswayGenDigitalSignatureViaSignHelper.
                retValue = new SisswayHelpers().SisswayGenDigitalSignatureViaSignHelper(request);
            }
            else
            {
                MessageBox.Show("Sign function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return retValue;
        }
        #endregion SISSWAY Method

        #region PAdES Method
        public SignInfo PAdESSign(SignRequest request)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Private-Network", "true");
            SignInfo retValue = null;
            if (MainForm.SettingsManager.appSettings.IsDigitalSignEnabled == true)
            {
                // Unlike Sign, any single file gets the preview here, whatever its extension.
                if (request.ShowPreview == true &&
                    request.FilesToSign.Length == 1)
                {
                    using (Forms.PreviewForm formPreview = new Forms.PreviewForm(request, 0))
                    {
                        formPreview.WindowState = FormWindowState.Maximized;
                        Helpers.ShowSecureDialog(formPreview);
                        // The form is closed after the dialog returns; its DialogResult is still
                        // read afterwards to decide whether to abort.
                        formPreview.Close();
                        if (formPreview.DialogResult != DialogResult.OK)
                        {
                            return new SignInfo
                            {
                                NumError = request.FilesToSign.Length,
                                NumSuccess = 0,
                                ErrorCode = SignResponse.ErrorsCode.NO_FIRMA,
                                Result = false
                            };
                        }
                    }
                }
                if (String.IsNullOrEmpty(request.Pin) == true
                    && request.UseLocalPinDialog == true
                    && request.FilesToSign.Length > 0)
                {
                    do
                    {
                        using (Forms.PinForm pinForm = new Forms.PinForm())
                        {
                            pinForm.StartPosition = FormStartPosition.CenterScreen;
                            pinForm.WindowState = FormWindowState.Normal;
                            pinForm.TopMost = true;
                            Helpers.ShowSecureDialog(pinForm);
                            if (String.IsNullOrEmpty(pinForm.Pin) == true)
                            {
                                return new SignInfo
                                {
                                    NumError = request.FilesToSign.Length,
                                    NumSuccess = 0,
                                    ErrorCode = SignResponse.ErrorsCode.NO_PIN,
                                    Result = false
                                };
                            }
                            request.Pin = pinForm.Pin;
                        }
                    }
                    while (this.CheckPin(request.Pin).Result == false);
                }
                // Unlike Sign, SignForm opens even when the request still has no PIN, it is not
                // set TopMost, and the third argument is true.
                using (SignForm form = new SignForm(request, "", true))
                {
                    form.ShowDialog();
                    retValue = form.Response;
                }
            }
            else
            {
                MessageBox.Show("Sign function in disabled.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return retValue;
        }
        #endregion PAdES Method

        #endregion Sign
    }
}
