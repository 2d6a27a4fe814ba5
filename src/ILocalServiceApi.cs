/*
 * Declares the WCF contract that exposes each operation as an HTTP call with a JSON request and a
 * JSON reply, routed by a fixed path from its UriTemplate. Every operation carries the same
 * WebInvoke settings. Only the path and the parameter and return types differ between them. The
 * contract has no state and sets no required order of calls. What each operation does is up to the
 * class that implements it. The SISS/ and SISSWAY/ prefixes group some operations under their own
 * sub-paths.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Windows.Forms;
using ArkoBiometric.TouchlessAC;
using LocalServiceManager.Models;
using LocalServiceManager.Models.Twain;
using LocalServiceManager.Service.Eid;
using Microsoft.Win32;
using Saraff.Twain;

namespace LocalServiceManager
{
    /// <summary>
    /// WCF exposes only the members marked OperationContract. The web programming model routes a
    /// request by matching the verb and path against each UriTemplate. Two operations with the same
    /// template and verb make the host fail when it opens, so every path here must stay unique.
    /// </summary>
    [ServiceContract]
    public interface ILocalServiceApi
    {
        /// <summary>
        /// WebInvoke sets no Method here, so each operation answers POST. WrappedRequest means a
        /// request body is a JSON object keyed by parameter name. Only the request is wrapped, so a
        /// response is the bare serialized return value.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "Ping")]
        Boolean Ping();

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "GetWorkStationId")]
        String GetWorkStationId();

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "TakePicture")]
        String TakePicture();

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "ScanPicture")]
        String ScanPicture();

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "GetWorkStationPrinters")]
        IEnumerable<Printer> GetWorkStationPrinters();

        /// <summary>
        /// With a wrapped request the body looks like {"printerName": "..."}. The JSON key must
        /// match the C# parameter name, so renaming the parameter changes what callers must send.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "GetWorkStationPrinterTrays")]
        IEnumerable<PrinterTray> GetWorkStationPrinterTrays(String printerName);

        /// <summary>
        /// A void operation sends back a success reply with no JSON payload. The array parameter
        /// arrives as a JSON array under its name, as in {"commands": [ ... ]}.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "Print")]
        void Print(ReportCommand[] commands);

        /// <summary>
        /// Takes the same wrapped array shape as Print, with FileCommand items in place of
        /// ReportCommand.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "SaveFile")]
        void SaveFile(FileCommand[] commands);

        /// <summary>
        /// The parameter is capitalized, so the request key must be exactly "OwnerId". Unlike the
        /// other parameters it does not start in lowercase.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "VerifyFinger")]
        FingerMatchResponse VerifyFinger(String OwnerId);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "IdentifyFinger")]
        FingerMatchResponse IdentifyFinger();

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "RegisterFinger")]
        RegisterFingersResponse RegisterFinger();

        /// <summary>
        /// None of the templates hold variables, so the pin travels in the JSON body under the key
        /// "pin" and not in the URL.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "CheckPin")]
        SignResponse CheckPin(String pin);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "GetSmartCardInfo")]
        SmartCardInfo GetSmartCardInfo();

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "GetCertificateInfo")]
        CertificateInfo GetCertificateInfo(String pin);

        /// <summary>
        /// Sign and PAdESSign take the same SignRequest and return the same SignInfo. Callers
        /// choose between them only by path.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "Sign")]
        SignInfo Sign(SignRequest request);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "PAdESSign")]
        SignInfo PAdESSign(SignRequest request);

        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "GraphometricSign")]
        GraphometricSignResponse GraphometricSign(GraphometricSignRequest request);

        /// <summary>
        /// This route differs from the top-level GetSmartCardInfo path. Clients pick the variant by
        /// path, while the C# method name must differ only because both members live in one
        /// interface.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "SISS/GetSmartCardInfo")]
        SmartCardInfo SISS_GetSmartCardInfo();
        
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "SISS/Sign")]
        SignInfo SISS_Sign(SignRequest request);

        /// <summary>
        /// Routing depends on the UriTemplate, not the method name, so clients call "SISS/Validate"
        /// even though the method is named SISSValidate.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "SISS/Validate")]
        ValidateResponse SISSValidate(ValidateRequest request);

        /// <summary>
        /// Uses the same request and response types as the SISS/ group under the SISSWAY/ prefix,
        /// so the two groups can be called side by side.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "SISSWAY/GetSmartCardInfo")]
        SmartCardInfo SISSWAY_GetSmartCardInfo();
        
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "SISSWAY/Sign")]
        SignInfo SISSWAY_Sign(SignRequest request);
        /// <summary>
        /// The blank line between the attributes does not detach them. OperationContract and
        /// WebInvoke both still apply to SISSWAY_SignGen, which answers on "SISSWAY/SignGen".
        /// </summary>
        [OperationContract]

        [WebInvoke(BodyStyle = WebMessageBodyStyle.WrappedRequest,
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "SISSWAY/SignGen")]
        SignInfo SISSWAY_SignGen(SignRequest request);
    }
}
