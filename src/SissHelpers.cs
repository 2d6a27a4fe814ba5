/*
 * Builds SOAP envelopes for the SISS provider and runs three kinds of exchange through
 * CallWebService: reading the owner of the smart card in use, signing a batch of documents, and
 * validating data flows. Each public method turns its request model into a typed request object,
 * wraps it with EnvelopeXML and maps the typed response, or any fault, into a result object that
 * reports success flags and error counts instead of throwing. Signing works in a fixed order:
 * download every document, send all signature requests as one batch, then fetch each signed
 * document in the same order and upload each complete group. Validation runs inline for exactly
 * one file, or on a background task for many, with each result optionally posted as JSON.
 */
using ArkoBiometric;
using LocalServiceManager.Models;
using LocalServiceManager.Models.SISS;
using LocalServiceManager.Models.SISS.Request;
using LocalServiceManager.Models.SISS.Response;
using Newtonsoft.Json;
using SignHelper.NET4;
using SignHelper.Siss;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Web.Http;
using Ionic.Zip;
using System.Deployment.Application;
using Telerik.WinControls.UI;
using PrescriptionHelper;
using Camera_NET;

namespace LocalServiceManager
{
    /// <summary>
    /// Holds no fields of its own. Every method builds its request from its arguments and sends it
    /// with CallWebService, so separate calls share no per-request state.
    /// </summary>
    public class SissHelpers : SissBaseHelper
    {
        /// <summary>
        /// The prolog declares ISO-8859-1 and the SOAP 1.1 envelope and encoding namespaces. The
        /// header names the client and its short version from VersionShort(). The body is exactly
        /// what the request object's ToString() returns, so each SoapRequestData type must render
        /// its own element there.
        /// </summary>
        private string EnvelopeXML<T>(T xmlData) where T : SoapRequestData
        {

            return "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>" +
                "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:SOAP-ENC=\"http://schemas.xmlsoap.org/soap/encoding/\" xmlns:" +
                "xsd=\"http://www.w3.org/1999/XMLSchema\" xmlns:xsi=\"http://www.w3.org/1999/XMLSchema-instance\" SOAP-ENV:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">" +
                $"<SOAP-ENV:Header><AppContext><Request clientProd = \"Tallelin.LSM\" clientVer = \"{VersionShort()}\" /></AppContext></SOAP-ENV:Header>" +
                "<SOAP-ENV:Body>" +
                $"{xmlData.ToString()}" +
                "</SOAP-ENV:Body>" +
                "</SOAP-ENV:Envelope>";
        }

        /// <summary>
        /// The RichiediCommonName request takes no input, so its parameter is an EmptyParam and the
        /// envelope is the same on every call.
        /// </summary>
        private string GenerateXmlRichiediCommonName()
        {

            return EnvelopeXML<GetCommonName>(new GetCommonName()
            {
                param = new EmptyParam()
            });

        }





        /// <summary>
        /// Ritorna le informazioni relative alla TS/CNS in uso cono chamata al servizio RichiediCommonName.
        /// </summary>
        /// <returns></returns>
        public SmartCardInfo GetSmartCardInfo()

        {

            log.Debug($"SISS_GetSmartCardInfo.START");
            SmartCardInfo returnedValue = new SmartCardInfo();


            DatiCommonName datiCommonName = null;

            string xmlData = GenerateXmlRichiediCommonName();

            try
            {
                log.Debug($"SISS_GetSmartCardInfo.CallWebService SISS.RichiediCommonName.START");
                // The last argument, 5, is passed as the timeout for this call; the signing and
                // validation calls use DefaultTimeout or null instead.
                SoapResponse<ResponseBodyRichiediCommonName> soapResponse = CallWebService<ResponseBodyRichiediCommonName>(xmlData, Provider.SISS, 5);
                log.Debug($"SISS_GetSmartCardInfo.CallWebService SISS.RichiediCommonName.END");


                // The branches are checked in order: no response, then SOAP fault, then the
                // expected body, then anything else, so a body with both a fault and data is
                // reported as a fault.
                if (soapResponse == null)
                {
                    returnedValue = new SmartCardInfo()
                    {
                        Result = false,
                        ErrorMessage = "Nessuna risposta ricevuta"
                    };
                    log.Error(returnedValue.ErrorMessage);
                }
                else if (soapResponse.Body?.Fault != null)
                {

                    returnedValue = new SmartCardInfo()
                    {
                        Result = false,
                        ErrorMessage =
                            $"{soapResponse.Body.Fault.FaultCode} - {soapResponse.Body.Fault.FaultString}"
                    };
                    log.Error(returnedValue.ErrorMessage);

                }
                else if (soapResponse.Body?.RichiediCommonName != null)
                {

                    // Owner is built as surname, a space, then name. For example, Cognome "Rossi"
                    // and Nome "Anna" give "Rossi Anna".
                    datiCommonName = soapResponse?.Body?.RichiediCommonName?.Param?.DatiRisposta;
                    returnedValue = new SmartCardInfo()
                    {
                        Result = true,
                        OwnerSurname = datiCommonName.DettagliCommonName.Cognome,
                        OwnerName = datiCommonName.DettagliCommonName.Nome,
                        Owner =
                            datiCommonName.DettagliCommonName.Cognome +
                            " " +
                            datiCommonName.DettagliCommonName.Nome,
                        OwnerFiscalCode = datiCommonName.DettagliCommonName.CodiceFiscale,
                    };

                }
                else
                {
                    returnedValue = new SmartCardInfo()
                    {
                        Result = false,
                        ErrorMessage = "Ricevuta risposta imprevista"
                    };
                    log.Error(returnedValue.ErrorMessage);
                }
            }
            catch (Exception GenericException)
            {
                // Any exception from building, sending or mapping the call is logged and turned
                // into a failed result carrying its message, so callers never receive an exception
                // from this method.
                log.Error(GenericException);
                returnedValue = new SmartCardInfo()
                {
                    Result = false,
                    ErrorMessage = GenericException.Message
                };

            }
            log.Debug($"SISS_GetSmartCardInfo.END");
            return returnedValue;
        }


        /// <summary>
        /// Effettua la firma tramite lotto di file.
        /// ATTENZIONE:
        ///     Non è possibile firmare più prescrizioni contemporaente se afferiscono alla stesso prelievo.
        ///      
        /// </summary>
        /// <param name="signRequest"></param>
        /// <returns></returns>
        public SignInfo SissDigitalSignature(SignRequest signRequest)
        {
            // NumError and NumSuccess start at zero and are incremented per document across the
            // three phases below; Result is decided only at the end unless an early return fixes
            // it.
            SignInfo returnedValue = new SignInfo();
            Dictionary<string, string> headersDictionary;

            log.Debug($"SISS_Sign.SissDigitalSignature.START");

            // An empty batch is rejected before any network call, with NumError 0 because no
            // document was attempted.
            if (signRequest.FilesToSign.Length == 0)
            {
                returnedValue.NumError = 0;
                returnedValue.Result = false;
                returnedValue.ErrorMessage = "Nessun file da firmare";
                log.Error(returnedValue.ErrorMessage);
                return returnedValue;
            }

            // Controllo che sia presente l'ID
            if (signRequest.FilesToSign.Any(f => f.ID == null || string.IsNullOrWhiteSpace(f.ID)))
            {
                // A single document without an ID rejects the whole request, and every file is
                // counted as an error, because IDs are the only key used to match signed responses
                // back to input files.
                returnedValue.NumError = signRequest.FilesToSign.Length;
                returnedValue.Result = false;
                returnedValue.ErrorMessage = "Errore: ID non specificato per il documento da firmare";
                log.Error(returnedValue.ErrorMessage);
                return returnedValue;
            }

            // Controllo che non ci siano ID ripetuti
            if (signRequest.FilesToSign.GroupBy(f => f.ID).Where(g => g.Count() > 1).Count() > 0)
            {
                // Duplicate IDs would make the lookup by ID ambiguous, so IDs A, B, A reject all
                // three files before anything is downloaded.
                returnedValue.NumError = signRequest.FilesToSign.Length;
                returnedValue.Result = false;
                returnedValue.ErrorMessage = "Errore: presenti due o più documenti con lo stesso ID";
                log.Error(returnedValue.ErrorMessage);
                return returnedValue;
            }


            // The first list holds only documents whose content was downloaded, in input order.
            // Its indexes, not the input indexes, drive the batch start and end flags below. The
            // second list collects signed responses until their group is complete.
            List<RichiediFirmaDocumento> listRichiediFirmaDocumento = new List<RichiediFirmaDocumento>();
            List<SignedFile> listSignedFile = new List<SignedFile>();

            log.DebugFormat("SISS_Sign.SissDigitalSignature FilesToSign:{0}", signRequest.FilesToSign.Length);
            // First phase: build one signature request per document, asking for an operator legal
            // signature, and fill in its type and Base64 content.
            for (int indexDoc = 0; indexDoc < signRequest.FilesToSign.Length; indexDoc++)
            {
                FileToSign fileToSign = signRequest.FilesToSign[indexDoc];

                RichiediFirmaDocumento richiediFirmaDocumento = new RichiediFirmaDocumento();
                richiediFirmaDocumento.Param = new RichiediFirmaDocumentoParam();
                richiediFirmaDocumento.Param.Dati = new RichiediFirmaDocumentoDati();
                richiediFirmaDocumento.Param.Dati.Documento = new RichiediFirmaDocumentoDocumento()
                {
                    IdentificativoDocumento = fileToSign.ID,
                    TipoFirma = TipoFirma.LEGALE_OPERATORE
                };

                // When FileIDHeader is set, the download carries the document ID in a FileID
                // header, overwriting any FileID given in the caller's headers.
                headersDictionary = Helpers.ToDictionary(signRequest.Headers);
                if (signRequest.FileIDHeader && !string.IsNullOrWhiteSpace(fileToSign.ID))
                {
                    if (headersDictionary.ContainsKey("FileID"))
                        headersDictionary["FileID"] = fileToSign.ID;
                    else
                        headersDictionary.Add("FileID", fileToSign.ID);
                }


                try
                {
                    log.Debug($"SISS_Sign.DownloadFileToMemory.START");
                    string contentType;
                    // FileName may be a local path or a URL; the content type reported by the
                    // download is used only when no local file exists.
                    byte[] bytesContent = Helpers.DownloadFileToMemory(fileToSign.FileName, out contentType, headersDictionary);
                    log.Debug($"SISS_Sign.DownloadFileToMemory.END");

                    // For a local file the type comes from the extension alone, using a
                    // case-sensitive comparison with PDF_EXT, so any other extension is sent as
                    // text.
                    if (File.Exists(fileToSign.FileName))
                    {
                        string ext = Path.GetExtension(fileToSign.FileName);
                        if (ext == null || ext.Equals(PDF_EXT))
                        {
                            richiediFirmaDocumento.Param.Dati.Documento.TipoDocumento = FormatoIT.PDF;
                        }
                        else
                        {
                            richiediFirmaDocumento.Param.Dati.Documento.TipoDocumento = FormatoIT.TESTO;
                        }
                    }
                    else
                    {
                        // Il parametro TipoDocumento serve solo durante la firma
                        // ed è funzionale a SISS.
                        // Se dovessi ricevere un url piuttosto che un path di file
                        // decido il valore da passare sulla base del content-type
                        if (contentType.Equals("application/pdf") ||
                            contentType.Equals("application/octet-stream"))
                        {
                            // Content types are matched exactly. A value such as "application/pdf;
                            // charset=x" or any type not listed leaves TipoDocumento unset.
                            richiediFirmaDocumento.Param.Dati.Documento.TipoDocumento = FormatoIT.PDF;
                        }
                        else if (contentType.Equals("text/plain"))
                        {
                            richiediFirmaDocumento.Param.Dati.Documento.TipoDocumento = FormatoIT.TESTO;
                        }
                        else if (contentType.Equals("text/xml"))
                        {
                            richiediFirmaDocumento.Param.Dati.Documento.TipoDocumento = FormatoIT.TESTO;
                        }
                    }


                    // Only after the content is encoded is the request added to the batch, so a
                    // document that fails here never reaches the service.
                    richiediFirmaDocumento.Param.Dati.Documento.Contenuto = Convert.ToBase64String(bytesContent);

                    listRichiediFirmaDocumento.Add(richiediFirmaDocumento);
                }
                catch (Exception GenericException)
                {
                    // A failed download or encoding skips only this document. It is counted once
                    // as an error and is absent from both later phases.
                    log.Error(GenericException);
                    log.ErrorFormat("Document {0} won't be signed", fileToSign.ID);
                    returnedValue.NumError++;
                    continue;
                }
            }

            // Second phase: send the signature requests as one batch. With three documents the
            // flags are InizioLotto 1, FineLotto 0 for the first, 0 and 0 for the second, and 0
            // and 1 for the last. A single document gets 1 and 1.
            for (int i = 0; i < listRichiediFirmaDocumento.Count; i++)
            {
                // Every request except the last carries DefaultTimeout; the closing request of the
                // batch is sent with a null timeout.
                int? timeout = null;
                RichiediFirmaDocumento richiediFirmaDocumento = listRichiediFirmaDocumento[i];

                // Request firma lotto
                if (i == 0)
                    richiediFirmaDocumento.Param.Dati.InizioLotto = 1;
                else
                    richiediFirmaDocumento.Param.Dati.InizioLotto = 0;

                if (i == listRichiediFirmaDocumento.Count - 1)
                    richiediFirmaDocumento.Param.Dati.FineLotto = 1;
                else
                {
                    richiediFirmaDocumento.Param.Dati.FineLotto = 0;
                    timeout = DefaultTimeout;
                }

                // The generic parameter is inferred from the request object, so the envelope body
                // is this document's request element.
                string soapEnvelope = EnvelopeXML(richiediFirmaDocumento);


                log.Debug($"SISS_Sign.CallWebService SISS.RichiestaFirmaDocumento.START");
                var response = CallWebService<ResponseBodyRichiestaFirmaDocumento>(soapEnvelope, Provider.SISS, timeout);
                log.Debug($"SISS_Sign.CallWebService SISS.RichiestaFirmaDocumento.END");

                // Any failure while the batch is being submitted ends the whole call: every input
                // file is reported as an error and no signed document is fetched.
                if (response == null)
                {
                    returnedValue.Result = false;
                    returnedValue.ErrorMessage = "Nessuna risposta ricevuta";
                    returnedValue.NumError = signRequest.FilesToSign.Length;
                    log.Error(returnedValue.ErrorMessage);
                    return returnedValue;
                }

                if (response.Body?.Fault != null)
                {
                    returnedValue.NumError = signRequest.FilesToSign.Length;
                    returnedValue.Result = false;
                    returnedValue.ErrorMessage = response.Body.Fault.FaultString;
                    log.Error(returnedValue.ErrorMessage);
                    return returnedValue;
                }

                // A negative outcome is checked only after the fault check, and its DescErrore
                // becomes the error message for the whole batch.
                if (response.Body?.RichiediFirmaDocumentoResponse?.Param?.EsitoNegativo != null)
                {
                    returnedValue.NumError = signRequest.FilesToSign.Length;
                    returnedValue.Result = false;
                    returnedValue.ErrorMessage = response.Body.RichiediFirmaDocumentoResponse.Param.EsitoNegativo.DescErrore;
                    log.Error(returnedValue.ErrorMessage);
                    return returnedValue;
                }

            }

            // Ottengo i file firmati per il completamento del lotto
            // Il parametro timeout dovrebbe servire solo sul comando di inizio lotto
            //   ma mi e' stato specificato successivamente di metterlo su tutti
            //   i comandi relativi al lotto
            for (int i = 0; i < listRichiediFirmaDocumento.Count; i++)
            {
                RichiediFirmaDocumento richiediFirmaDocumento = listRichiediFirmaDocumento[i];

                // The input file is found again by the ID stored in the request, which the
                // duplicate check above keeps unique.
                FileToSign fileToSign = GetFileToSignById(signRequest, richiediFirmaDocumento.Param.Dati.Documento.IdentificativoDocumento);

                OttieniDocumentoFirmato ottieniDocumentoFirmato = new OttieniDocumentoFirmato()
                { Param = new OttieniDocumentoFirmatoParam() };

                ottieniDocumentoFirmato.Param.Dati = new OttieniDocumentoFirmatoDati();
                if (i == 0)
                    ottieniDocumentoFirmato.Param.Dati.InizioLotto = 1;
                else
                    ottieniDocumentoFirmato.Param.Dati.InizioLotto = 0;

                if (i == listRichiediFirmaDocumento.Count - 1)
                    ottieniDocumentoFirmato.Param.Dati.FineLotto = 1;
                else
                    ottieniDocumentoFirmato.Param.Dati.FineLotto = 0;

                ottieniDocumentoFirmato.Param.Dati.Documento = new OttieniDocumentoFirmatoDatiDocumento();
                ottieniDocumentoFirmato.Param.Dati.Documento.IdentificativoDocumento = fileToSign.ID;


                string soapEnvelope = EnvelopeXML(ottieniDocumentoFirmato);

                log.Debug($"SISS_Sign.CallWebService SISS.OttieniDocumentoFirmato.START");
                // Failures in this phase are per document: each one adds one error and moves on,
                // so later documents in the batch are still fetched.
                var ottieniDocumentoFirmatoResponse = CallWebService<ResponseBodyOttieniDocumentoFirmato>(soapEnvelope, Provider.SISS, DefaultTimeout);
                log.Debug($"SISS_Sign.CallWebService SISS.OttieniDocumentoFirmato.END");

                if (ottieniDocumentoFirmatoResponse == null)
                {
                    log.ErrorFormat("Nessuna risposta ricevuta per il file {0}", fileToSign.ID);
                    returnedValue.NumError++;
                    continue;
                }

                // The expected body is tested before the fault, so a response carrying both is
                // handled as a normal outcome.
                if (ottieniDocumentoFirmatoResponse.Body?.OttieniDocumentoFirmatoResponse != null)
                {
                    OttieniDocumentoFirmatoResponseParam responseParam = ottieniDocumentoFirmatoResponse.Body.OttieniDocumentoFirmatoResponse.Param;
                    // A signed document is not uploaded at once. It is kept in listSignedFile, and
                    // upload happens only when AllFilesSigned reports its group complete, at which
                    // point every member GetFilesByGroup returns is uploaded together.
                    if (responseParam.Dati.EsitoOperazione == EsitoOperazioneOttieniDocumento.FIRMA_OK)
                    {
                        listSignedFile.Add(new SignedFile()
                        {
                            OriginalFile = fileToSign,
                            SissResponse = responseParam
                        });

                        // Ottieni gli allegati tramite gruppo
                        // PDF e XML in questo caso non possono essere
                        // firmati separatamente.
                        if (AllFilesSigned(signRequest, listSignedFile, fileToSign))
                        {
                            foreach (SignedFile signedFile in GetFilesByGroup(fileToSign, listSignedFile))
                            {
                                // The signed content arrives Base64-encoded and is decoded to raw
                                // bytes before upload.
                                byte[] bytesDocumentoFirmato = Convert.FromBase64String(signedFile.SissResponse.Dati.DocumentoFirmato.ContenutoFirmato);
                                string destinationFileName = GetSignedFileName(signedFile.OriginalFile.FileName);
                                // DestinationPath, when given, is joined to the signed file name
                                // with a forward slash.
                                if (!string.IsNullOrWhiteSpace(signRequest.DestinationPath))
                                    destinationFileName = signRequest.DestinationPath + "/" + destinationFileName;

                                // The upload sends the caller's headers and, when FileIDHeader is
                                // set, adds the original ID under FileSignedID rather than under
                                // the FileID name used for the download.
                                headersDictionary = Helpers.ToDictionary(signRequest.Headers);
                                if (signRequest.FileIDHeader && !string.IsNullOrWhiteSpace(signedFile.OriginalFile.ID))
                                {
                                    if (headersDictionary.ContainsKey(FileSignedID))
                                        headersDictionary[FileSignedID] = signedFile.OriginalFile.ID;
                                    else
                                        headersDictionary.Add(FileSignedID, signedFile.OriginalFile.ID);
                                }

                                // A per-file SignedFileName takes precedence as the upload target;
                                // the request-wide UploadUri is used only when it is blank.
                                var destinationUri = signedFile.OriginalFile.SignedFileName;
                                if (string.IsNullOrWhiteSpace(destinationUri))
                                    destinationUri = signRequest.UploadUri;

                                try
                                {
                                    log.Debug($"SISS_Sign.CallWebService SISS.UploadData.START");
                                    Helpers.UploadData(destinationUri, bytesDocumentoFirmato, destinationFileName, headersDictionary);
                                    log.Debug($"SISS_Sign.CallWebService SISS.UploadData.END");

                                    // Success IDs are taken from the identifier in the service
                                    // response, not from the input file.
                                    returnedValue.NumSuccess += 1;
                                    returnedValue.SuccessIDs.Add(signedFile.SissResponse.Dati.IdentificativoDocumento);
                                }
                                catch (Exception GenericException)
                                {
                                    // A failed upload counts as an error for that file but does
                                    // not stop the rest of the group from being uploaded.
                                    returnedValue.NumError += 1;
                                    log.Error(GenericException);
                                    log.ErrorFormat("File {0} signed but upload failed", signedFile.OriginalFile.ID);
                                    continue;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Every outcome other than FIRMA_OK counts as an error. Only
                        // FIRMA_LEGALE_RIFIUTATA also checks whether the refused document is
                        // linked to others through ParentID.
                        log.ErrorFormat("Firma rifiutata per il file {0}", fileToSign.ID);
                        returnedValue.NumError++;
                        if (responseParam.Dati.EsitoOperazione == EsitoOperazioneOttieniDocumento.FIRMA_LEGALE_RIFIUTATA)
                        {
                            // Nel caso di rifiuto controllo che non
                            // ci siano prescrizioni afferenti la medesima
                            // richiesta che non possono essere firmate
                            // separatamente
                            bool prelievoAttivo = false;
                            // A parent with no children, or a document with no links, leaves
                            // ErrorMessage unchanged. A child, or a parent that some input file
                            // names as ParentID, gets the message that linked documents cannot be
                            // signed separately.
                            if (String.IsNullOrEmpty(fileToSign.ParentID))
                            {
                                // il file che non voglio firmare è il padre
                                prelievoAttivo = signRequest.FilesToSign.Any(f => f.ParentID == fileToSign.ID);
                            }
                            else
                            {
                                // il file che non voglio firmare è il figlio
                                prelievoAttivo = true;
                            }
                            if (prelievoAttivo)
                                returnedValue.ErrorMessage = "Non è possibile firmare separatamente documenti afferenti allo stesso prelievo";
                        }
                    }
                }
                else if (ottieniDocumentoFirmatoResponse.Body?.Fault != null)
                {
                    log.ErrorFormat("Errore nell'invocazione del metodo OttieniDocumentoFirmato: {0}", ottieniDocumentoFirmatoResponse.Body.Fault.FaultString);
                    returnedValue.NumError++;
                    continue;
                }
                else
                {
                    // A response with neither the expected body nor a fault counts as one error.
                    log.Error($"Ricevuta una risposta imprevista dal metodo OttieniDocumentoFirmato");
                    returnedValue.NumError++;
                    continue;
                }
            }

            // Signed files whose group was not all signed were never uploaded: they are errors too.
            returnedValue.NumError += listSignedFile.Count(f => !AllFilesSigned(signRequest, listSignedFile, f.OriginalFile));
            // The call succeeds when at least one file did not fail. With four files and three
            // errors Result is true; with four errors it is false with GENERIC_ERROR.
            if (returnedValue.NumError < signRequest.FilesToSign.Length)
            {
                returnedValue.Result = true;
                returnedValue.ErrorCode = null;
            }
            else
            {
                returnedValue.Result = false;
                returnedValue.ErrorCode = SignResponse.ErrorsCode.GENERIC_ERROR;
                log.Error($"Generic error");
            }

            log.Debug($"SISS_Sign.SissDigitalSignature FLUSH");
            // Waits up to 3000 ms for log4net appenders to write buffered events before returning.
            log4net.LogManager.Flush(3000);
            log.Debug($"SISS_Sign.SissDigitalSignature.END");
            return returnedValue;
        }

        /// <summary>
        /// Points a new SignSiss at the URL in the local SISS settings and delegates to the
        /// overload that takes it. The result's debug string is logged once it returns.
        /// </summary>
        public SignInfo SissDigitalSignatureViaSignHelper(SignRequest signRequest, string appid)
        {
            log.Info($"SissHelpers.SissDigitalSignatureViaSignHelper.START");
            SignHelper.NET4.SignSiss signSiss = new SignHelper.NET4.SignSiss();
            signSiss.URL = MainForm.SettingsManager.localSettings.sissSettings.Url;
            SignInfo returnedValue = SissDigitalSignatureViaSignHelper(signRequest, signSiss, appid);
            log.Info($"SissHelpers.SissDigitalSignatureViaSignHelper.END\n" +
                $"{returnedValue.ToDebugString()}");
            return returnedValue;
        }

        /// <summary>
        /// Wraps the bytes as a single zip entry named CDA.xml and returns the archive as Base64,
        /// the form the validation request expects in its File field.
        /// </summary>
        private string ZipAndBase64(byte[] bytes)
        {
            byte[] data = null;
            using (MemoryStream msZip = new MemoryStream())
            {
                using (var zip = new ZipOutputStream(msZip))
                {
                    zip.PutNextEntry("CDA.xml");
                    zip.Write(bytes, 0, bytes.Length);
                }
                // The archive is read only after the ZipOutputStream is disposed, because the zip
                // structure is finished when the stream is closed, and reading earlier would give
                // an incomplete archive.
                data = msZip.ToArray();

            }
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Serializes a ValidateResponse with DataContractJsonSerializer, which follows the type's
        /// data contract rather than the Newtonsoft settings, and returns the JSON text.
        /// </summary>
        private string JsonSerialize(ValidateResponse response)
        {
            string returnedValue = "";
            using (var stream = new MemoryStream())
            {
                var serializer = new DataContractJsonSerializer(typeof(ValidateResponse));
                serializer.WriteObject(stream, response);
                // The stream must be rewound after writing, or ReadToEnd would start at the end
                // and return an empty string.
                stream.Position = 0;
                using (var sr = new StreamReader(stream))
                {
                    returnedValue = sr.ReadToEnd();
                }
            }
            return returnedValue;
        }

        public ValidateResponse ValidateFile(ValidateCommand request)
        {
            ValidateResponse returnedValue = new ValidateResponse()
            {
                AsyncResponse = false
            };

            // The synchronous path accepts exactly one file. Zero or several are refused without
            // any network call, and the refusal carries AsyncResponse false.
            if (request.FilesToValidate.Count != 1)
            {
                returnedValue.Result = false;
                returnedValue.ErrorMessage = "E' possibile validare solamente un file alla volta in modalità sincrona";
                return returnedValue;
            }

            var fileToValidate = request.FilesToValidate.First();
            // The returned object is the one built by DoValidateFile, which also posts it to
            // UploadResultUri when one is set.
            return DoValidateFile(fileToValidate);
        }

        public ValidateResponse ValidateFileAsync(ValidateCommand request)
        {
            ValidateResponse returnedValue = new ValidateResponse();
            returnedValue.AsyncResponse = true;
            TaskFactory factory = new TaskFactory();
            // The task is started and not awaited, so this method returns at once with
            // AsyncResponse true and no validation outcome; results reach callers only through
            // each file's UploadResultUri.
            factory.StartNew(() =>
            {
                ValidateMultipleFiles(request);
            });
            return returnedValue;
        }

        private void ValidateMultipleFiles(ValidateCommand request)
        {
            // Files are validated one after another on the background task, in list order.
            foreach (var fileToValidate in request.FilesToValidate)
            {
                // A file that cannot be validated does not stop the others: its failure is its result.
                try
                {
                    DoValidateFile(fileToValidate);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    try
                    {
                        // The failure is posted only when the file has a result URI, and a failure
                        // of this upload is logged as well, so one file's error never ends the
                        // loop.
                        if (!string.IsNullOrEmpty(fileToValidate.UploadResultUri))
                            Helpers.UploadString(fileToValidate.UploadResultUri, JsonSerialize(new ValidateResponse() { Result = false, ErrorMessage = ex.Message }));
                    }
                    catch (Exception uploadException)
                    {
                        log.Error(uploadException);
                    }
                }
            }
        }

        private ValidateResponse DoValidateFile(FileToValidate fileToValidate)
        {
            ValidaFlusso validaFlusso = new ValidaFlusso();
            ValidaFlussoDati dati = new ValidaFlussoDati();
            // Tipo and Versione select the validation model the service applies to the file.
            ValidaFlussoModello modello = new ValidaFlussoModello()
            {
                Tipo = fileToValidate.Type,
                Versione = fileToValidate.Version
            };
            dati.Modello = modello;

            // The download's content type is not used; the content is always zipped as CDA.xml
            // regardless of its type.
            var bytes = Helpers.DownloadFileToMemory(fileToValidate.File, out string contentType);
            dati.File = ZipAndBase64(bytes);
            validaFlusso.Dati = dati;
            string soapEnvelope = EnvelopeXML(validaFlusso);


            // Exceptions from downloading or calling the service are not caught here: the
            // synchronous path passes them to the caller, and ValidateMultipleFiles catches them
            // per file.
            var response = CallWebService<ResponseBodyValidaFlusso>(soapEnvelope, Provider.SISS, DefaultTimeout);

            ValidateResponse returnedValue = new ValidateResponse();
            // Outcomes: no response, a ValidaFlusso body, or a SOAP fault. A response with none of
            // these leaves Result at its default and the message empty.
            if (response == null)
            {
                returnedValue.Result = false;
                returnedValue.ErrorMessage = "No response";
            }
            else if (response?.Body?.ValidaFlussoResponse != null)
            {
                var responseParam = response.Body?.ValidaFlussoResponse?.Param;
                if (responseParam != null)
                {
                    // A negative outcome is recognised by a non-null CodiceErrore. Its description
                    // becomes the message, and each exception entry is copied with its code,
                    // description, field name and value.
                    if (responseParam.EsitoNegativo?.CodiceErrore != null)
                    {
                        returnedValue.Result = false;
                        returnedValue.ErrorMessage = responseParam.EsitoNegativo.DescErrore;
                        if (responseParam.EsitoNegativo.ListaEccezioni?.Eccezione?.Count > 0)
                        {
                            foreach (var responseException in responseParam.EsitoNegativo.ListaEccezioni?.Eccezione)
                            {
                                Models.ValidationException validationException = new Models.ValidationException()
                                {
                                    ExceptionCode = responseException.CodiceEccezione,
                                    ExceptionDescription = responseException.DescEccezione,
                                    FieldName = responseException.NomeCampo,
                                    FieldValue = responseException.ValoreCampo
                                };
                                returnedValue.Exceptions.Add(validationException);
                            }
                        }
                    }
                }

                // Result is decided here, after any negative outcome was recorded, and it is true
                // only when Esito is exactly "OK" (case-sensitive); anything else, including a
                // missing value, is false.
                if (response.Body?.ValidaFlussoResponse?.Param?.EsitoValidazione?.Esito == "OK")
                {
                    returnedValue.Result = true;
                }
                else
                {
                    returnedValue.Result = false;
                }

            }
            else if (response?.Body?.Fault != null)
            {
                // For a fault, the message is the fault detail's ErrorStack, which may be null if
                // the detail is absent.
                var responseFault = response?.Body?.Fault;
                returnedValue.Result = false;
                returnedValue.ErrorMessage = responseFault?.Detail?.FaultDetail?.ErrorStack;
            }

            // The result is posted as JSON before it is returned, and a failure of this upload
            // surfaces as an exception from this method.
            if (!string.IsNullOrEmpty(fileToValidate.UploadResultUri))
                Helpers.UploadString(fileToValidate.UploadResultUri, JsonSerialize(returnedValue));

            return returnedValue;
        }



    }
}
