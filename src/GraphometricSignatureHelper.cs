/*
 * Captures graphometric signatures on downloaded documents and uploads the signed results. Sign
 * works through each request: it downloads the file, turns an .rgf file into a PDF when needed,
 * and calls SignLocal to sign that PDF in place. On success it uploads the file, and it always
 * deletes the temporary files. SignLocal turns the device's event-based signing into blocking
 * calls. Before each Sign call it installs a new completionSource, which the ItemSigned or
 * ItemSignFaulted handler then completes. Because completionSource and lastError are instance
 * fields, one call on an instance must finish before another starts.
 */
using log4net;
using SignHelper.Common;
using SignHelper.Graphometric;
using SignHelper.NET4;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.IO;
using System.Threading.Tasks;

namespace LocalServiceManager
{
    public class GraphometricSignatureHelper
    {
        private static readonly ILog log = LogManager.GetLogger("GraphometricSignatureHelper");
        /// <summary>
        /// Replaced before every capture in SignLocal and completed by the item handlers;
        /// TrySetResult means any further event for the same capture is ignored.
        /// </summary>
        TaskCompletionSource<bool> completionSource;
        /// <summary>
        /// Holds the message of the most recent faulted capture; SignLocal reads it only after a
        /// wait returned false.
        /// </summary>
        string lastError;

        /// <summary>
        /// Requests signToAcquireCount signatures on one PDF in sequence; zero or a negative count
        /// returns Result true without touching the file.
        /// </summary>
        public Models.GraphometricSignResponse SignLocal(string pdfFileNameIn, string pdfFileNameOut, int signToAcquireCount)
        {
            // Device choice, reader and the first signature box all come from the local
            // graphometric settings; the box is moved after each capture below.
            SignGraphometric _signGraphometric = new SignGraphometric(MainForm.SettingsManager.localSettings.graphometricSettings.IsTabletPC,
                                                                              MainForm.SettingsManager.localSettings.graphometricSettings.Model);
            _signGraphometric.SignLayout.Left = MainForm.SettingsManager.localSettings.graphometricSettings.PosX;
            _signGraphometric.SignLayout.Top = MainForm.SettingsManager.localSettings.graphometricSettings.PosY;
            _signGraphometric.SignLayout.Width = MainForm.SettingsManager.localSettings.graphometricSettings.Width;
            _signGraphometric.SignLayout.Height = MainForm.SettingsManager.localSettings.graphometricSettings.Height;
            _signGraphometric.SignLayout.Page = MainForm.SettingsManager.localSettings.graphometricSettings.Page;
            _signGraphometric.SelectedReader = MainForm.SettingsManager.localSettings.graphometricSettings.Reader;

            // Handlers are attached to a fresh SignGraphometric on every call, so events from one
            // SignLocal call reach only this instance's shared fields.
            _signGraphometric.ProcessCompleted += _signGraphometric_ProcessCompleted;
            _signGraphometric.ItemSigned += _signGraphometric_ItemSigned;
            _signGraphometric.ItemSignFaulted += _signGraphometric_ItemSignFaulted;

            LocalServiceManager.Models.GraphometricSignResponse response = new LocalServiceManager.Models.GraphometricSignResponse();
            response.Result = true;
            // Input and output start as given, and after the first pass the loop feeds the output
            // back in, so each signature is added on top of the previous one.
            SignObjectGraphometric signObject = new SignObjectGraphometric() { ID = "", FilenameInput = pdfFileNameIn, FilenameOutput = pdfFileNameOut };

            for (int i = 0; i < signToAcquireCount; i++)
            {
                completionSource = new TaskCompletionSource<bool>();
                _signGraphometric.Sign(signObject);
                // Task.Result blocks this thread until a handler sets the result; with &=, Result
                // stays false once any capture fails, while the remaining captures still run.
                response.Result &= completionSource.Task.Result; // lock for completion

                if (!response.Result)
                {
                    // Once Result is false this runs on every later pass too, copying whatever
                    // lastError holds at that moment.
                    response.ErrorMessage = lastError;
                }

                // Example: with PosX 100 and GapX 50, three captures are placed at Left 100, 150
                // and 200.
                _signGraphometric.SignLayout.Left += MainForm.SettingsManager.localSettings.graphometricSettings.GapX;
                _signGraphometric.SignLayout.Top += MainForm.SettingsManager.localSettings.graphometricSettings.GapY;

                signObject.FilenameInput = signObject.FilenameOutput;
            }

            return response;
        }

        public List<Models.GraphometricSignResponse> Sign(List<Models.GraphometricSign> requests)
        {
            List<Models.GraphometricSignResponse> responses = new List<Models.GraphometricSignResponse>();
            string tmpFile = null;
            string pdfFilePhysical = null;

            foreach (Models.GraphometricSign request in requests)
            {
                LocalServiceManager.Models.GraphometricSignResponse response = new LocalServiceManager.Models.GraphometricSignResponse();
                try
                {
                    // A count of zero or less becomes 1, so every request asks for at least one
                    // signature.
                    int signToAcquireCount = request.SignToAcquireCount > 0 ? request.SignToAcquireCount : 1;
                    tmpFile = Helpers.DownloadFile(request.FileName, null, null);
                    string ext = Path.GetExtension(tmpFile);

                    if (string.Equals(ext, ".pdf", StringComparison.CurrentCultureIgnoreCase))
                    {
                        pdfFilePhysical = tmpFile;
                    }
                    else if (string.Equals(ext, ".rgf", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Conversion yields a separate PDF path, which then serves as both the
                        // input and the output for signing.
                        pdfFilePhysical = Helpers.ConvertRgfToPDF(tmpFile);
                    }
                    else
                    {
                        throw new Exception("Not supported file");
                    }

                    // The same path is passed for input and output, so the file is signed in
                    // place, and that signed file is what gets uploaded.
                    response = SignLocal(pdfFilePhysical, pdfFilePhysical, signToAcquireCount);
                    response.Request = request;

                    // A failed capture produces a response with Result false and skips the upload
                    // without throwing.
                    if (response.Result)
                    {
                        Helpers.UploadFile(request.UploadUri, pdfFilePhysical, null, false, Helpers.ToDictionary(request.Headers));
                    }
                }
                catch (Exception ex)
                {
                    // A failure at any step (download, unsupported extension, conversion, signing
                    // or upload) becomes a false response carrying the exception message, and
                    // processing moves on to the next request.
                    log.Error(ex);

                    response.Result = false;
                    response.ErrorMessage = ex.Message;
                    response.Request = request;
                    TraceManager.Current.TraceError(ex);
                }
                finally
                {
                    // Because this runs in finally, the returned list has one response per
                    // request, in request order.
                    responses.Add(response);
                    if (!string.IsNullOrWhiteSpace(tmpFile))
                    {
                        Helpers.DeleteFile(tmpFile);
                    }

                    if (!string.IsNullOrWhiteSpace(pdfFilePhysical))
                    {
                        Helpers.DeleteFile(pdfFilePhysical);
                    }
                }
            }

            return responses;
        }

        private void _signGraphometric_ItemSignFaulted(object sender, SignResultEventArgs e)
        {
            lastError = e.ErrorMessage;
            // Completing with false releases the blocked wait in SignLocal, which then copies
            // lastError into the response.
            completionSource.TrySetResult(false);
        }

        private void _signGraphometric_ItemSigned(object sender, SignResultEventArgs e)
        {
            completionSource.TrySetResult(true);
        }

        /// <summary>
        /// Nothing is done here; completion is tracked per signed item through the other two
        /// handlers.
        /// </summary>
        private void _signGraphometric_ProcessCompleted(object sender, EventArgs e)
        {
        }
    }
}
