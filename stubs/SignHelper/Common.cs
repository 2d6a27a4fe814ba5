// Stand-in for the shared types of the SignHelper signing library (SignHelper.Common).
using System;
using System.IO;

namespace SignHelper.Common
{
    /// <summary>Failures are numbered like the program's SignResponse.ErrorsCode, which casts one to the other.</summary>
    public enum SignError
    {
        GENERIC_ERROR = 0,
        NO_DATABASE = 1,
        NO_PIN = 2,
        NO_FIRMA = 3,
        FIRMA_NON_VALIDA = 4,
        PIN_ERRATO = 5,
        SIGN_ERROR = 6,
        Success = 100,
    }

    public enum SignMode { P7M, PADES }

    public class SignObject
    {
        public string ID { get; set; }
        public string FilenameInput { get; set; }
        public string FilenameOutput { get; set; }
        /// <summary>The signed content, when the library returns it rather than writing FilenameOutput.</summary>
        public Stream Data { get; set; }
    }

    public class SignResultEventArgs : EventArgs
    {
        public SignResultEventArgs(SignObject signObject, SignError error = SignError.Success, string errorMessage = null)
        {
            SignObject = signObject;
            Error = error;
            ErrorMessage = errorMessage;
        }

        public SignObject SignObject { get; }
        public SignError Error { get; }
        public string ErrorMessage { get; }
    }

    public class SignAppareance
    {
        public bool FlagCF { get; set; }
        public bool FlagCN { get; set; }
        public bool FlagEMail { get; set; }
        public bool FlagIssue { get; set; }
        public bool FlagRole { get; set; }
        public bool FlagTime { get; set; }
        public bool FlagValid { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int Page { get; set; }
        public string Reason { get; set; }
    }

    public class SignCertificate
    {
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public string IssuerCompleteName { get; set; }
        public string SubjectCompleteName { get; set; }
    }

    public class SmartCardData
    {
        public string UserFirstName { get; set; }
        public string UserLastName { get; set; }
        public string UserFiscalCode { get; set; }
    }
}
