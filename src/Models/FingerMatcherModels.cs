using System.Collections.Generic;

namespace LocalServiceManager.Models
{
    /// <summary>
    /// Wraps a single owner id sent as the request body.
    /// </summary>
    public class FingerMatchOwnerIdRequestContainer
    {
        public string OwnerId { get; set; }
    }

    // Graphometric Sign
    public class GraphometricSignRequestContainer
    {
        /// <summary>
        /// One entry for each file, each carrying its own upload target and headers.
        /// </summary>
        public List<GraphometricSign> Request { get; set; }
    }

    public class GraphometricSign
    {
        /// <summary>
        /// Il percorso del file da firmare.
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// L'URi dove scrivere il file firmato
        /// </summary>
        public string UploadUri { get; set; }
        /// <summary>
        /// Numero di firme da acquisire
        /// </summary>
        public int SignToAcquireCount { get; set; }
        /// <summary>
        /// Headers to send by upload uri
        /// </summary>
        public Header[] Headers { get; set; }
    }

    /// <summary>
    /// Echoes the original request so the caller can tell which file the result belongs to.
    /// </summary>
    public class GraphometricSignResponse
    {
        public bool Result { get; set; }

        public string ErrorMessage { get; set; }

        public GraphometricSign Request { get; set; }
    }
}
