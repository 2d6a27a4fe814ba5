/*
 * Pairs a requested file with its signed bytes, plus slots for either signing service's response.
 */
using LocalServiceManager.Models;
using LocalServiceManager.Models.SISS.Response;
using LocalServiceManager.Models.SISSWAY.Response;

namespace LocalServiceManager
{
    public class SignedFile
    {
        /// <summary>
        /// Its ID and ParentID decide which signing group this result counts toward.
        /// </summary>
        public FileToSign OriginalFile { get; set; }

        public byte[] SignedFileData { get; set; }

        public OttieniDocumentoFirmatoResponseParam SissResponse { get; set; }

        public DocumentoResponse SisswayResponse { get; set; }

    }
}
