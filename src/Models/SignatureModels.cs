using System;
using System.Collections.Generic;

namespace LocalServiceManager.Models {
    public class Header {
        public string Name { get; set; }
        public string Value { get; set; }
    }
    public class ApplicationIdRequestContainer {
        public string ApplicationId { get; set; }
    }        
    public class PinRequestContainer {
        public string Pin { get; set; }
    }

    /// <summary>
    /// Headers are sent with the request. ReturnEndpoint is where the result is delivered.
    /// </summary>
    public class PrescriptionRequestContainer {
        public Header[] Headers { get; set; }
        public PrescriptionHelper.Models.PrescriptionModuleRequest Request { get; set; }
        public string ReturnEndpoint { get; set; }
    }

    public class PatientDossierRequestContainer {
        public PatientDossierRequest Request { get; set; }
    }

    public class PatientDossierRequest {
        public string ApplicationId { get; set; }
        public string OperatorTaxcode { get; set; }
        public string PatientExternalId { get; set; }
        public string PatientId { get; set; }
        public string PatientTaxcode { get; set; }
        public string PatientSurname { get; set; }
        public string PatientName { get; set; }
        public string PatientGender { get; set; }
        /// <summary>
        /// Nullable because the birth date may be absent from the request.
        /// </summary>
        public DateTime? PatientBirthDate { get; set; }
        public string MedicalRecordId { get; set; }
    }

    public class PatientDossierResponse {
        public bool Result { get; set; }

        public string ErrorMessage { get; set; }
    }

    public class SignRequestContainer {
        public SignRequest Request { get; set; }
    }

    public class SignRequest {
        public string ApplicationId { get; set; }
        public string Pin { get; set; }
        public FileToSign[] FilesToSign { get; set; }
        public string UploadUri { get; set; }
        public string DestinationPath { get; set; }
        public bool FileIDHeader { get; set; }
        public bool UseLocalPinDialog { get; set; }
        public Header[] Headers { get; set; }
        public bool ShowPreview { get; set; }
    }

    public class FileToSign {
        /// <summary>
        /// ID identifies the file in SignInfo.SuccessIDs. ParentID links it to another file of the
        /// same request.
        /// </summary>
        public string ID { get; set; }
        public string FileName { get; set; }
        public string SignedFileName { get; set; }
        public string ParentID { get; set; }
    }

    public class SignResponse {
        public bool Result { get; set; }

        /// <summary>
        /// If these codes travel as numbers, inserting or reordering members changes their meaning
        /// for clients.
        /// </summary>
        public enum ErrorsCode {
            GENERIC_ERROR = 0,
            NO_DATABASE,
            NO_PIN,
            NO_FIRMA,
            FIRMA_NON_VALIDA,
            PIN_ERRATO
        }
        /// <summary>
        /// Null means no error code was set. GENERIC_ERROR is explicitly 0 and the others follow as
        /// 1 to 5, so reordering the members changes their numeric values.
        /// </summary>
        public ErrorsCode? ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Reuses Result, ErrorCode and ErrorMessage from SignResponse to report failures while reading
    /// the card owner.
    /// </summary>
    public class SmartCardInfo : SignResponse {
        public string OwnerSurname { get; set; }
        public string OwnerName { get; set; }
        public string Owner { get; set; }        
        public string OwnerFiscalCode { get; set; }        
    }

    /// <summary>
    /// NumSuccess and NumError are separate counters and are not derived from SuccessIDs.
    /// </summary>
    public class SignInfo : SignResponse {
        public int NumSuccess { get; set; }
        public int NumError { get; set; }
        public List<string> SuccessIDs { get; set; }
        /// <summary>
        /// The list starts empty so ToDebugString and callers can add IDs without a null check.
        /// Assigning null afterwards makes String.Join throw.
        /// </summary>
        public SignInfo() {
            this.SuccessIDs = new List<string>();
        }
        public string ToDebugString() {
            return String.Format("Result: {0}\nNumSuccess: {1}\nNumError: {2}\nErrorCode:{3}\nErrorMessage:{4}\nSuccessIDs: {5}"
                , this.Result, this.NumSuccess, this.NumError, this.ErrorCode, this.ErrorMessage, String.Join(",", this.SuccessIDs));
        }
    }
    public class ValidateRequest {
        /// <summary>
        /// The lowercase property name is part of the JSON contract, so renaming it changes which
        /// field is bound.
        /// </summary>
        public ValidateCommand request { get; set; }
    }
    public class ValidateCommand {
        public List<FileToValidate> FilesToValidate { get; set; }
        public bool Async { get; set; }

        /// <summary>
        /// Starts with an empty list, so a request without files deserializes to an empty list
        /// rather than null, unless the JSON sets it to null explicitly.
        /// </summary>
        public ValidateCommand() {
            FilesToValidate = new List<FileToValidate>();
        }
    }

    public class FileToValidate {
        public string Type { get; set; }
        public string Version { get; set; }
        public string File { get; set; }
        public string UploadResultUri { get; set; }
    }

    /// <summary>
    /// The meaning of Result depends on AsyncResponse and on whether the upload result is present,
    /// as described below.
    /// </summary>
    public class ValidateResponse {
        /// <summary>
        /// Il webservice di firma fornisce delle risposte differenti tra il caso di validazione sincrona e quella asincrona.
        /// 
        /// Cotanto quando la comunicazione è sncorona il flag Result assume sempre true, quando invece la comunicazione
        /// è asincrona può assumere anche false, è più opportuno controllare AsyncResponse, quando questa proprietà è false
        /// la comunicazione è sincrona è quidi è affidabile il flag Result.
        /// 
        /// PROBLEMA NOTO: Ci sono dei casi in cui il webservice risponde sincronamente ma imposta AsyncResponse = true,
        /// la comunicazione è stata effettivamente sincrona ma in una forma non predetta dallo sviluppo.
        /// Nel caso in cui AsyncResponse sia true e il webservice non ha ancora terminato la validazione il file UploadUri
        /// è assente.
        /// </summary>
        public bool AsyncResponse { get; set; }
        /// <summary>
        /// Risultato della validazione, controllare sempre AsyncResponse.
        /// </summary>
        public bool Result { get; set; }
        public string ErrorMessage { get; set; }
        public List<ValidationException> Exceptions { get; set; }
        /// <summary>
        /// Il webservice di validazione risponde anomalmente, infatti ritorna true sia quando la validazione
        /// è andata a buon fine sia quanto risulta un errore, però c'è la presenza o meno dell'UploadUri
        /// il quale determina se la validazione è in corso o è terminata.
        /// </summary>
        public ValidateResponse() {
            // Starts empty so callers can enumerate Exceptions without a null check.
            Exceptions = new List<ValidationException>();
        }
    }

    public class ValidationException {
        public string ExceptionCode { get; set; }
        public string ExceptionDescription { get; set; }
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
    }
}
