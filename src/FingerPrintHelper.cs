/*
 * Captures fingerprints from a biometric device and checks fingerprint templates against a remote
 * matcher service. AcquireFingerprint creates a BiometricClient, starts a capture and pumps the
 * message loop until the completion handler sets acquired or FingerPrintForm.exiting turns true.
 * MergeFingerPrints reuses whichever client the last AcquireFingerprint or
 * IdentifyMergedFingerprints call left in the static field, so it must follow one of them.
 * IdentifyMergedFingerprints wraps a merged template in a registration response and fills in owner
 * data from Identify, while Verify checks a template against one given owner. All state is static,
 * and each call replaces it.
 */
using System;
using ArkoBiometric;
using System.Windows.Forms;
using log4net;
using LocalServiceManager.Models;
using System.Diagnostics.Tracing;
using LocalServiceManager.BiometricService;

namespace LocalServiceManager
{
    public class FingerprintHelper
    {
        private static readonly ILog log = LogManager.GetLogger("FingerprintHelper");

        //Biometric Client
        private static BiometricClient client;
        /// <summary>
        /// Set by the completion handler; it stays null when the client reports an error.
        /// AcquireFingerprint returns client.CapturedSubject rather than this field.
        /// </summary>
        private static CapturedSubject capturedSubject;
        /// <summary>
        /// Ends the wait loop in AcquireFingerprint; the completion handler sets it to true.
        /// </summary>
        private static bool acquired;

        
        //Registration fingers response
        private static RegisterFingersResponse registerResponse;

        //Finger match response
        private static FingerMatchResponse matchResponse;

        /// <summary>
        /// This method will start capturing the fingerprint in any biometric camera available in client
        /// pc.
        /// </summary>
        public static CapturedSubject AcquireFingerprint()
        {
            try
            {
                // Reset before each capture so that the completion of an earlier capture does not
                // end this wait at once.
                acquired = false;
                client = new BiometricClient();
                // The handler is attached before StartCapture, so a completion raised once the
                // capture begins always reaches it.
                client.CapturedCompleted += new EventHandler(client_CapturedCompleted);
                client.StartCapture();
                // Waits on the calling thread; DoEvents pumps pending window messages so the UI
                // stays responsive until the handler sets acquired or the form signals it is
                // exiting.
                while (!acquired && !FingerPrintForm.exiting)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // After a failure, a new client replaces the failed one, so the return below reads
                // the subject of this fresh client and later MergeFingerPrints calls use it too.
                client = new BiometricClient();
            }

            return client.CapturedSubject;
        }

        static void client_CapturedCompleted(object sender, EventArgs e)
        {
            // Cleared first so that a failed capture never leaves the subject of an earlier
            // capture in place.
            capturedSubject = null;
            if (!client.HasError)
            {
                capturedSubject = client.CapturedSubject;
            }
            // The capture is over even on an error, when no subject was captured.
            acquired = true;
            
        }
        /// <summary>
        /// Passes the three captured templates by ref to Generalize on the current static client.
        /// Calling this before any acquisition or identification leaves client null, and the call
        /// throws.
        /// </summary>
        public static byte[] MergeFingerPrints(byte[] cs1, byte[] cs2, byte[] cs3)
        {
            return client.Generalize(ref cs1, ref cs2, ref cs3);
        }

        public static RegisterFingersResponse IdentifyMergedFingerprints(byte[] mergedFingerprints, string serviceUrl)
        {
            // Replaces the shared client, so a following MergeFingerPrints uses this instance and
            // not the capture client.
            client = new BiometricClient();
            registerResponse = new RegisterFingersResponse();
            matchResponse = new FingerMatchResponse();

            // cs is a separate variable, so if GetG reassigns it through ref, the array passed to
            // Identify below stays the same.
            byte[] cs = mergedFingerprints;
            RegisterFingersResponse.FingerTemplate sample = new RegisterFingersResponse.FingerTemplate();
            // The Base64 template is taken before GetG runs, so it encodes the bytes exactly as
            // they were passed in.
            sample.Template = Convert.ToBase64String(cs);
            sample.G = client.GetG(ref cs);

            // Identify replaces the static matchResponse created above. On a service error it
            // returns a score of 0 and leaves the owner fields at their defaults, and those values
            // are copied into the registration response.
            matchResponse = Identify(mergedFingerprints, serviceUrl);

            registerResponse.Templates.Add(sample);
            registerResponse.FingerId = matchResponse.FingerId;
            registerResponse.OwnerId = matchResponse.OwnerId;
            registerResponse.Owner = matchResponse.Owner;
            registerResponse.Score = matchResponse.Score;
            return registerResponse;
        }

        /// <summary>
        /// Verify if the finger template provided belongs to a previously registered owner.
        /// </summary>
        /// <param name="finger">
        /// Finger template to verify.
        /// </param>
        /// <param name="serviceUrl">
        /// Address of the finger matcher service.
        /// </param>
        /// <returns>
        /// The match response; on error it holds a zero score.
        /// </returns>
        public static FingerMatchResponse Identify(byte[] finger, string serviceUrl)
        {
            // The score starts at 0, so a caller reads 0 whenever the service call fails.
            MatchingResult matchingResult = null;
            matchResponse = new FingerMatchResponse();
            matchResponse.Score = 0;
            try
            {

                FingerMatcherSoapClient ws = Helpers.CreateFingerMatcherServices(serviceUrl);

                // The wait cursor goes back to Default only after the result has been copied on
                // the success path.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                matchingResult = ws.Identify(finger);

                matchResponse.OwnerId = matchingResult.OwnerId;
                matchResponse.Owner = matchingResult.Owner;
                matchResponse.Score = matchingResult.Score;
                matchResponse.FingerId = matchingResult.Id;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                // Errors are logged and traced, not shown to the user; the caller sees the
                // zero-score response.
                log.Error(ex);
                TraceManager.Current.TraceError(ex, 0);
            }


            return matchResponse;
        }

        /// <summary>
        /// Verify if the specified owner id matches the provided finger template.
        /// </summary>
        /// <param name="finger">
        /// Finger template to verify.
        /// </param>
        /// <param name="ownerId">
        /// The owner id to check.
        /// </param>
        /// <param name="serviceUrl">
        /// Address of the finger matcher service.
        /// </param>
        /// <returns>
        /// The match response.
        /// </returns>
        public static FingerMatchResponse Verify(byte[] finger, String ownerId, string serviceUrl)
        {
            // Unlike Identify, this method checks for a null result: a null leaves the zero-score
            // response unchanged.
            MatchingResult matchingResult = null;
            matchResponse = new FingerMatchResponse();
            matchResponse.Score = 0;

            try
            {
                FingerMatcherSoapClient ws = Helpers.CreateFingerMatcherServices(serviceUrl);
                matchingResult = ws.VerifyOwner(finger, ownerId);
                if (matchingResult != null)
                {
                    matchResponse.OwnerId = matchingResult.OwnerId;
                    matchResponse.Owner = matchingResult.Owner;
                    matchResponse.Score = matchingResult.Score;
                    matchResponse.FingerId = matchingResult.Id;
                }


            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Unlike Identify, this method shows a service failure to the user in a message
                // box and still returns the zero-score response.
                MessageBox.Show("Error: " + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return matchResponse;
        }
    }
}
