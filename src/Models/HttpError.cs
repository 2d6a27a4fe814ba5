using log4net;
using Newtonsoft.Json;
using System;

namespace LocalServiceManager.Models {
    /// <summary>
    /// Semplice rappresentazione della classe HttpError permettendo di ottenere un rappresentazione serializzabile
    /// e de-serializzabile in formato JSON.
    /// </summary>
    [Serializable()]
    public class HttpError {
        private static readonly ILog log = LogManager.GetLogger("LSM");

        public string Message { get; set; }
        public string ExceptionMessage { get; set; }
        public string ExceptionType { get; set; }
        public string StackTrace { get; set; }
        public HttpError InnerException { get; set; }

        /// <summary>
        /// Returns null instead of throwing when the text is not valid JSON or deserialization
        /// fails for any other reason. The error is only logged.
        /// </summary>
        public static HttpError FromJson(string value) {
            HttpError result = null;
            try {
                result = JsonConvert.DeserializeObject<HttpError>(value);
            } catch (Exception e) {
                // La conversione dalla risposta del webserver non è andata a buon fine, probabilmente il formato JSON non è valido
                log.Error(e);
            }
            return result;
        }

        /// <summary>
        /// In caso di conversioni fallite viene restituito null.
        /// </summary>
        public static Exception ToException(string value) {
            // Null when the text cannot be parsed, so callers must check before throwing the
            // result.
            Exception result = null;
            HttpError httpError = FromJson(value);
            if (httpError != null) {
                result = httpError.ToException();
            }
            return result;
        }

        public Exception ToException() {
            // The message comes from ExceptionMessage, not Message. The source HttpError is kept
            // in Data under "HttpError". On .NET Framework, values stored in Exception.Data must
            // be serializable, which is why this class is marked Serializable.
            return new Exception(this.ExceptionMessage) { Data = { { "HttpError", this } } };
        }
    }
}
