/*
 * Exposes POST actions that a local web client calls to sign documents, read a smart card, notify
 * prescriptions and open a patient dossier, each handing the work to SisswayHelpers or
 * PrescriptionHelperSissWay. Every action first reads the IsSISSWAYEnabled flag from the shared
 * MainForm.SettingsManager. When the flag is off, the action shows a modal warning box on the
 * desktop and returns null, except OpenPatientDossier, which returns a failed response. The
 * application id comes from the request body when it is non-blank; otherwise
 * Helpers.GetAppIdFromHeaders resolves it from the request headers, with "GESTAOWEB" passed in.
 */
#region

using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Filters;
using System.Windows.Forms;
using log4net;
using LocalServiceManager.Attributes;
using LocalServiceManager.DelegatingHandlers;
using LocalServiceManager.Models;
using LocalServiceManager.Models.SISS;
using PrescriptionHelper;
using PrescriptionHelper.Models;
using PrescriptionHelper.Models.Extensions;

#endregion

namespace LocalServiceManager.Controllers
{
    public class SISSWAYController : ApiController
    {
        private static readonly ILog log = LogManager.GetLogger("SISSWAYController");

        [HttpPost]
        [ActionName(nameof(SignGen))]
        public SignInfo SignGen(SignRequestContainer requestContainer)
        {
            SignInfo response = null;
            // The container itself must be non-null because it is read before the flag check, and
            // its Request must be non-null when the flag is on, since ApplicationId is then read
            // from it.
            var request = requestContainer.Request;

            if (MainForm.SettingsManager.appSettings.IsSISSWAYEnabled)
            {
                var applicationId = !string.IsNullOrWhiteSpace(request.ApplicationId)
                    ? request.ApplicationId
                    : Helpers.GetAppIdFromHeaders(Request.Headers, "GESTAOWEB");
                response = new SisswayHelpers().SisswayGenDigitalSignatureViaSignHelper(request, applicationId);
            }
            else
            {
                // MessageBox.Show blocks this request until someone dismisses the box, so the
                // caller gets its null result only after that.
                MessageBox.Show("SignGen function is not enabled.", "Warning", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }

            return response;
        }

        [HttpPost]
        [ActionName(nameof(Sign))]
        public SignInfo Sign(SignRequestContainer requestContainer)
        {
            SignInfo response = null;
            var request = requestContainer.Request;

            if (MainForm.SettingsManager.appSettings.IsSISSWAYEnabled)
            {
                var applicationId = !string.IsNullOrWhiteSpace(request.ApplicationId)
                    ? request.ApplicationId
                    : Helpers.GetAppIdFromHeaders(Request.Headers, "GESTAOWEB");

                // Differs from SignGen only in the helper method it calls; both pass the same
                // request and resolved id.
                response = new SisswayHelpers().SisswayDigitalSignature(request, applicationId);
            }
            else
            {
                MessageBox.Show("Sign function is not enabled.", "Warning", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }

            return response;
        }

        [HttpPost]
        [ActionName(nameof(GetSmartCardInfo))]
        public SmartCardInfo GetSmartCardInfo(ApplicationIdRequestContainer requestContainer)
        {
            SmartCardInfo response = null;

            if (MainForm.SettingsManager.appSettings.IsSISSWAYEnabled)
            {
                // Unlike the signing actions, the container may be null here; the null-conditional
                // then sends the id lookup to the headers.
                var applicationId = !string.IsNullOrWhiteSpace(requestContainer?.ApplicationId)
                    ? requestContainer.ApplicationId
                    : Helpers.GetAppIdFromHeaders(Request.Headers, "GESTAOWEB");
                response = new SisswayHelpers().GetSmartCardInfo(applicationId);
            }
            else
            {
                MessageBox.Show("Sign function is not enabled.", "Warning", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }

            return response;
        }

        [HttpPost]
        [ActionName(nameof(NotifyPrescriptions))]
        public PrescriptionModuleResponse NotifyPrescriptions(PrescriptionRequestContainer requestContainer)
        {
            PrescriptionModuleResponse response = null;

            if (MainForm.SettingsManager.appSettings.IsSISSWAYEnabled)
            {
                // Missing settings are filled from the local sissSettings: an empty endpoint takes
                // SisswayUrl, and a timeout of zero or less, such as -1, takes the configured
                // TimeoutInSeconds. A null Setting is left as is.
                if (requestContainer?.Request?.Setting != null)
                {
                    if (string.IsNullOrEmpty(requestContainer.Request.Setting.EndpointAddress))
                    {
                        requestContainer.Request.Setting.EndpointAddress =
                            MainForm.SettingsManager.localSettings.sissSettings.SisswayUrl;
                    }

                    if (requestContainer.Request.Setting.TimeoutInSeconds <= 0)
                    {
                        requestContainer.Request.Setting.TimeoutInSeconds =
                            MainForm.SettingsManager.localSettings.sissSettings.TimeoutInSeconds;
                    }
                }

                response = new PrescriptionHelperSissWay().NotifyPrescription(requestContainer?.Request);

                // When the caller names a ReturnEndpoint, the same response is also posted there
                // as JSON with the container's Headers. A failed upload is only logged, so the
                // HTTP caller still receives the response.
                if (response != null && !string.IsNullOrWhiteSpace(requestContainer?.ReturnEndpoint))
                {
                    try
                    {
                        var responseJson = response.SerializeJson();
                        var headers = Helpers.ToDictionary(requestContainer.Headers);
                        Helpers.UploadString(requestContainer.ReturnEndpoint, responseJson, headers);
                    }
                    catch (Exception e)
                    {
                        log.Error(e);
                    }
                }
            }
            else
            {
                MessageBox.Show("NotifyPrescriptions function is not enabled.", "Warning", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }

            return response;
        }

        [HttpPost]
        [ActionName(nameof(OpenPatientDossier))]
        public PatientDossierResponse OpenPatientDossier(PatientDossierRequestContainer requestContainer)
        {
            PatientDossierResponse response;

            if (MainForm.SettingsManager.appSettings.IsSISSWAYEnabled)
            {
                response = new SisswayHelpers().OpenPatientDossier(requestContainer.Request);
            }
            else
            {
                // The failed response is built before the warning box, so the caller gets Result
                // false and a message rather than null.
                response = new PatientDossierResponse
                {
                    Result = false,
                    ErrorMessage = "SISSWay  is not enabled"
                };
                MessageBox.Show("SISSWay  is not enabled.", "Warning", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }

            return response;
        }
    }
}
