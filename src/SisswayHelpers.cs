/*
 * Builds SOAP requests from model objects, sends them with the inherited CallWebService helpers,
 * and turns the responses into result objects for smart card owner lookup, batch document signing
 * and opening a patient dossier. Every request passes through SerializeRequest and then
 * EnvelopeXML. Signing downloads each file, sends the whole batch in one request, and then uploads
 * the signed contents group by group. Along the way it counts successes and errors, and the final
 * result is derived from those counts.
 */
using LocalServiceManager.Models;
using LocalServiceManager.Models.SISS;
using LocalServiceManager.Models.SISS.Request;
using LocalServiceManager.Models.SISS.Response;
using LocalServiceManager.Models.SISSWAY.Request;
using LocalServiceManager.Models.SISSWAY.Response;
using System;
using System.Collections.Generic;
using System.Deployment.Application;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace LocalServiceManager
{
    /// <summary>
    /// Uses log, CallWebService, PDF_EXT, FileSignedID and the group lookup helpers without
    /// defining them here, so they come from SissBaseHelper.
    /// </summary>
    public class SisswayHelpers : SissBaseHelper
    {
        /// <summary>
        /// The XML declaration is written by hand because SerializeRequest omits it; the serialized
        /// request becomes the only child of SOAP-ENV:Body.
        /// </summary>
        private string EnvelopeXML<T>(T xmlData) where T : SoapRequestData
        {
            var soapRequest = SerializeRequest<T>(xmlData);

            return "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>" +
            "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:SOAP-ENC=\"http://schemas.xmlsoap.org/soap/encoding/\" xmlns:xsd=\"http://www.w3.org/1999/XMLSchema\" xmlns:xsi=\"http://www.w3.org/1999/XMLSchema-instance\" SOAP-ENV:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">" +
            "<SOAP-ENV:Body>" +
            soapRequest +
            "</SOAP-ENV:Body>" +
            "</SOAP-ENV:Envelope>";
        }
        /// <summary>
        /// The empty qualified name stops XmlSerializer from emitting its default xsi and xsd
        /// declarations, and the "m" prefix is bound to the request's own namespace. The runtime
        /// type is serialized, so subclass fields are included. Indentation and newlines are turned
        /// off so the fragment embeds on one line.
        /// </summary>
        private string SerializeRequest<T>(T xmlData) where T : SoapRequestData
        {
            var settings = new XmlWriterSettings
            {
                Indent = false,
                NewLineHandling = NewLineHandling.None,
                OmitXmlDeclaration = true,
            };

            var namespaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });

            namespaces.Add("m", xmlData.Namespace());

            var serializer = new XmlSerializer(xmlData.GetType());
            using (StringWriter textWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                {
                    serializer.Serialize(xmlWriter, xmlData, namespaces);
                    return textWriter.ToString();
                }
            }
        }
        /// <summary>
        /// Wraps the application id in an Operatore request, the only data the owner lookup sends.
        /// </summary>
        private string GenerateXmlOperatore(string appid)
        {
            Operatore operatore = new Operatore()
            {
                Appl = appid,
            };
            return EnvelopeXML<Operatore>(operatore);
        }
        /// <summary>
        /// Never throws: a missing response, a SOAP fault, an unexpected body or an exception each
        /// return Result false with a message. Only an OperatoreResponse fills the owner fields,
        /// with Owner made from the surname, a space and then the name.
        /// </summary>
        public SmartCardInfo GetSmartCardInfo(string appid)
        {
            SmartCardInfo tmpInfo = new SmartCardInfo();
            OperatoreResponse opResponseData = null;
            var requestOperator = GenerateXmlOperatore(appid);
            try
            {
                var sissWayApiResponse = CallWebService<ResponseBodyOperatore>(requestOperator, Models.SISS.Provider.SISSWAY);

                if (sissWayApiResponse == null)
                {
                    tmpInfo.Result = false;
                    tmpInfo.ErrorMessage = "Nessuna risposta ricevuta";
                    return tmpInfo;
                }

                // A fault takes precedence even if an OperatoreResponse is also present.
                if (sissWayApiResponse.Body?.Fault != null)
                {
                    tmpInfo.Result = false;
                    tmpInfo.ErrorMessage = string.Format("{0} - {1}", sissWayApiResponse.Body.Fault.FaultCode, sissWayApiResponse.Body.Fault.FaultString);
                }
                else if (sissWayApiResponse.Body?.OperatoreResponse != null)
                {
                    opResponseData = sissWayApiResponse?.Body?.OperatoreResponse;
                    tmpInfo = new SmartCardInfo()
                    {
                        Result = true,
                        OwnerSurname = opResponseData.DettagliCommonName.Cognome,
                        OwnerName = opResponseData.DettagliCommonName.Nome,
                        Owner = opResponseData.DettagliCommonName.Cognome + " " + opResponseData.DettagliCommonName.Nome,
                        OwnerFiscalCode = opResponseData.DettagliCommonName.CodiceFiscale
                    };
                }
                else
                {
                    tmpInfo = new SmartCardInfo()
                    {
                        Result = false,
                        ErrorMessage = "Ricevuta risposta imprevista"
                    };

                }
            }
            catch (Exception exception)
            {
                log.Error(exception);
                log.ErrorFormat("GetSmartCardInfo Error: {0}\n\nStack trace: {1}", exception.Message, exception.StackTrace);
                tmpInfo = new SmartCardInfo()
                {
                    Result = false,
                    ErrorMessage = exception.Message
                };
            }

            return tmpInfo;
        }
        /// <summary>
        /// Signs every requested file in a single request and uploads the signed results. NumError
        /// counts files that were not uploaded, and Result is true when at least one file was not
        /// counted as an error.
        /// </summary>
        public SignInfo SisswayDigitalSignature(SignRequest signRequest, string appid)
        {
            SignInfo tmpInfo = new SignInfo();


            FirmaMarcaDocumenti firmaMarcaDocumenti = new FirmaMarcaDocumenti();
            firmaMarcaDocumenti.Appl = appid;
            for (int i = 0; i < signRequest.FilesToSign.Length; i++)
            {
                FileToSign fileToSignCurrent = signRequest.FilesToSign[i];

                Documento documento = new Documento();
                documento.IdentificativoDocumento = fileToSignCurrent.ID;
                documento.TipoFirma = TipoFirma.LEGALE_OPERATORE;
                documento.FirmaMarca = FirmaMarca.FIRMA;
                documento.FlagFirmato = "FALSE";

                // The header set is rebuilt for each file. When FileIDHeader is on and the file
                // has an ID, FileID is set or overwritten with that file's ID.
                var headers = Helpers.ToDictionary(signRequest.Headers);
                if (signRequest.FileIDHeader && !string.IsNullOrWhiteSpace(signRequest.FilesToSign[i].ID))
                {
                    if (headers.ContainsKey("FileID"))
                    {
                        headers["FileID"] = signRequest.FilesToSign[i].ID;
                    }
                    else
                    {
                        headers.Add("FileID", signRequest.FilesToSign[i].ID);
                    }
                }

                try
                {
                    string mediaType;

                    // A download failure skips this file: it is counted as an error and never
                    // added to the request.
                    var fileBytes = Helpers.DownloadFileToMemory(signRequest.FilesToSign[i].FileName, out mediaType, headers);

                    // A file that exists locally is typed by its extension, compared
                    // case-sensitively with PDF_EXT. Otherwise the returned media type decides. A
                    // media type outside these branches leaves TipoDocumento unset.
                    if (File.Exists(fileToSignCurrent.FileName))
                    {
                        string ext = Path.GetExtension(fileToSignCurrent.FileName);
                        if (ext == null || ext.Equals(PDF_EXT))
                        {
                            documento.TipoDocumento = "PDF";
                        }
                        else
                        {
                            documento.TipoDocumento = "TESTO";
                        }
                    }
                    else if (mediaType.Equals("application/pdf") || mediaType.Equals("application/octet-stream")) //ATTENZIONE SE PDF/A, MEDIA TYPE RESTITUISCE "application/octet-stream"
                    {
                        documento.TipoDocumento = "PDF";
                    }
                    else if (mediaType.Equals("text/plain"))
                    {
                        documento.TipoDocumento = "TESTO";
                    }
                    else if (mediaType.Equals("text/xml"))
                    {
                        documento.TipoDocumento = "TESTO";
                    }

                    documento.Contenuto = Convert.ToBase64String(fileBytes);

                    firmaMarcaDocumenti.documenti.Documento.Add(documento);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    log.ErrorFormat("Document {0} won't be signed", fileToSignCurrent.ID);
                    tmpInfo.NumError++;
                }
            }

            // The request is sent even when every download failed and the document list is empty.
            var requestDoc = EnvelopeXML<FirmaMarcaDocumenti>(firmaMarcaDocumenti);
            var sissWayResponse = CallWebService<ResponseBodyFirmaMarcaDocumenti>(requestDoc, Models.SISS.Provider.SISSWAY);


            // A missing response, a SOAP fault or a business error sets NumError to the full file
            // count, replacing any download errors counted above.
            if (sissWayResponse == null)
            {
                log.ErrorFormat("Nessuna risposta ricevuta");
                tmpInfo.NumError = signRequest.FilesToSign.Length;
            }
            else
            {
                if (sissWayResponse.Body?.Fault != null)
                {
                    log.ErrorFormat("Fault ricevuto {0} - {1}", sissWayResponse.Body.Fault.FaultCode, sissWayResponse.Body.Fault.FaultString);
                    tmpInfo.NumError = signRequest.FilesToSign.Length;
                }
                else if (sissWayResponse.Body?.FirmaMarcaDocumentiResponse?.CodiceErrore != null)
                {
                    // A business error comes beside esito, with no documents.
                    log.ErrorFormat("Errore ricevuto {0} - {1}", sissWayResponse.Body.FirmaMarcaDocumentiResponse.CodiceErrore, sissWayResponse.Body.FirmaMarcaDocumentiResponse.DescErrore);
                    tmpInfo.ErrorMessage = sissWayResponse.Body.FirmaMarcaDocumentiResponse.DescErrore;
                    tmpInfo.NumError = signRequest.FilesToSign.Length;
                }
                else if (sissWayResponse.Body?.FirmaMarcaDocumentiResponse != null)
                {
                    FirmaMarcaDocumentiResponse fmdResponse = sissWayResponse.Body.FirmaMarcaDocumentiResponse;
                    var signedFilesList = new List<SignedFile>();
                    // Each document result is handled on its own; only OK results can lead to an
                    // upload.
                    foreach (DocumentoResponse dr in fmdResponse.Documenti.Documento)
                    {
                        if (dr.EsitoOperazione == OperationResult.OK)
                        {
                            // An OK file is held in signedFilesList until its whole group has been
                            // signed. Take a group holding A and B. When A arrives, the group is
                            // incomplete, so NumError becomes 1. When B arrives, the group is
                            // complete and both are uploaded. The decrement for A brings NumError
                            // back to 0, and NumSuccess ends at 2.
                            FileToSign originalFile = GetFileToSignById(signRequest, dr.IdentificativoDocumento);
                            signedFilesList.Add(new SignedFile() { OriginalFile = originalFile, SisswayResponse = dr });
                            if (AllFilesSigned(signRequest, signedFilesList, originalFile))
                            {
                                var filesNeedToBeUploaded = GetFilesByGroup(originalFile, signedFilesList);
                                foreach (var file in filesNeedToBeUploaded)
                                {
                                    // The files signed before the last of their group were counted as errors while they waited.
                                    if (file.OriginalFile != originalFile) tmpInfo.NumError--;
                                    var b64ContenutoFirmato = file.SisswayResponse.ContenutoFirmato;

                                    var bytesContenutoFirmato = Convert.FromBase64String(b64ContenutoFirmato);

                                    log.DebugFormat("Base64 Contenuto firmato\n{0}", b64ContenutoFirmato);

                                    // The uploaded name comes from GetSignedFileName. A non-blank
                                    // DestinationPath is prefixed with a forward slash between.
                                    var fileName = GetSignedFileName(file.OriginalFile.FileName);

                                    if (!string.IsNullOrWhiteSpace(signRequest.DestinationPath))
                                    {
                                        fileName = signRequest.DestinationPath + "/" + fileName;
                                    }

                                    var headers = Helpers.ToDictionary(signRequest.Headers);
                                    if (signRequest.FileIDHeader && !string.IsNullOrWhiteSpace(file.OriginalFile.ID))
                                    {
                                        if (headers.ContainsKey(FileSignedID))
                                        {
                                            headers[FileSignedID] = file.OriginalFile.ID;
                                        }
                                        else
                                        {
                                            headers.Add(FileSignedID, file.OriginalFile.ID);
                                        }
                                    }

                                    // A per-file SignedFileName overrides the request's UploadUri
                                    // as the upload target.
                                    var uploadUri = file.OriginalFile.SignedFileName;
                                    if (string.IsNullOrWhiteSpace(uploadUri))
                                    {
                                        uploadUri = signRequest.UploadUri;
                                    }
                                    try
                                    {
                                        log.DebugFormat("Base64 bytes prima di upload\n{0}", Convert.ToBase64String(bytesContenutoFirmato));

                                        Helpers.UploadData(uploadUri, bytesContenutoFirmato, fileName, headers);
                                        tmpInfo.NumSuccess++;
                                        tmpInfo.SuccessIDs.Add(file.SisswayResponse.IdentificativoDocumento);
                                    }
                                    catch (Exception ex)
                                    {
                                        log.Error(ex);
                                        // The file was signed but counts as an error when its
                                        // upload fails; the remaining files in the group are still
                                        // attempted.
                                        tmpInfo.NumError++;
                                        log.ErrorFormat("File {0} signed but upload failed", file.OriginalFile.ID);
                                    }
                                }
                            }
                            else
                            {
                                tmpInfo.NumError++;
                            }
                        }
                        else if (dr.EsitoOperazione == OperationResult.FIRMA_LEGALE_RIFIUTATA)
                        {

                            // A refused file counts as grouped when it has a ParentID or when
                            // another file names it as its parent. In that case the message
                            // explains that grouped documents cannot be signed separately.
                            FileToSign fileResponse = GetFileToSignById(signRequest, dr.IdentificativoDocumento);
                            bool isInGroup = false;
                            if (string.IsNullOrEmpty(fileResponse.ParentID))
                            {
                                isInGroup = signRequest.FilesToSign.Any(f => f.ParentID == fileResponse.ID);
                            }
                            else
                            {
                                isInGroup = true;
                            }
                            if (isInGroup)
                            {
                                tmpInfo.ErrorMessage = "Non è possibile firmare separatamente documenti afferenti allo stesso prelievo";
                            }



                            tmpInfo.NumError++;
                        }
                        else
                        {
                            tmpInfo.NumError++;
                        }
                    }
                }
            }

            // With 3 files, NumError 2 gives Result true and 3 gives false. A successful result
            // clears ErrorCode.
            if (tmpInfo.NumError < signRequest.FilesToSign.Length)
            {
                tmpInfo.Result = true;
                tmpInfo.ErrorCode = null;

            }
            else
            {
                tmpInfo.Result = false;
                tmpInfo.ErrorCode = SignResponse.ErrorsCode.GENERIC_ERROR;
            }

            // Waits up to 3000 ms for buffered log appenders to flush before returning.
            log4net.LogManager.Flush(3000);

            return tmpInfo;
        }

        /// <summary>
        /// Posts the request without waiting for a reply, so Result true only means that
        /// CallWebServiceAsync did not throw.
        /// </summary>
        public PatientDossierResponse OpenPatientDossier(PatientDossierRequest request)
        {
            var response = new PatientDossierResponse();

            var requestDoc = new ConsultaStorico()
            {
                Appl = request.ApplicationId,
                cfOperatore = request.OperatorTaxcode,
                codiceFiscaleAssistito = request.PatientTaxcode,
                cognomeAssistito = request.PatientSurname,
                nomeAssistito = request.PatientName
            };

            // The birth date is optional and is formatted with SissConstants.BirthDateFormat only
            // when present.
            if (request.PatientBirthDate.HasValue)
            {
                requestDoc.dataNascitaAssistito = request.PatientBirthDate.Value.ToString(SissConstants.BirthDateFormat);
            }

            requestDoc.externalId = request.PatientExternalId;
            requestDoc.sessoAssistito = request.PatientGender;
            requestDoc.codiceFiscaleAssistito = request.PatientTaxcode;
            requestDoc.numeroNosologico = request.MedicalRecordId;

            // Two fixed parameters are added to every dossier request, whatever the patient data.
            requestDoc.parametri.Parametro.Add(new Parametro() { Nome = "AZIONE", Valore = "SELMOD" });
            requestDoc.parametri.Parametro.Add(new Parametro() { Nome = "MODALITA", Valore = "ELENCODOC" });

            var soapEnvelope = EnvelopeXML<ConsultaStorico>(requestDoc);
            try
            {
                CallWebServiceAsync(soapEnvelope, Models.SISS.Provider.SISSWAY);
                response.Result = true;
            }
            catch (Exception ex)
            {
                log.Error("Exception while posting async request", ex);
                response.Result = false;
                response.ErrorMessage = ex.Message;
            }

            return response;
        }

        /// <summary>
        /// Hands the signing to SissDigitalSignatureViaSignHelper with a SignGenSiss signer, whose
        /// URL is taken from the local settings through MainForm.SettingsManager, and logs the
        /// result before returning it.
        /// </summary>
        public SignInfo SisswayGenDigitalSignatureViaSignHelper(SignRequest signRequest, string appid)
        {
            SissBaseHelper.log.Info("SisswayHelpers.SisswayGenDigitalSignatureViaSignHelper.START");

            SignHelper.Siss.SignSissCommonBase sissSign = new SignHelper.NET4.SignGenSiss();

            sissSign.URL = MainForm.SettingsManager.localSettings.sissSettings.SisswayUrl;

            SignInfo tmpInfo = SissDigitalSignatureViaSignHelper(signRequest, sissSign, appid);

            SissBaseHelper.log.InfoFormat("SisswayHelpers.SisswayGenDigitalSignatureViaSignHelper.END\n{0}", tmpInfo.ToDebugString());

            return tmpInfo;
        }
    }
}
