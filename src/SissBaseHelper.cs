using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;
using Telerik.WinControls;
using LocalServiceManager.Models.SISS;
using LocalServiceManager.Models.SISS.Response;
using log4net;
using SignHelper;
using System.IO;
using LocalServiceManager.Models.SISS.Request;
using LocalServiceManager.SISSWebClient;
using LocalServiceManager.Models;
using SignHelper.Siss;
using Telerik.WinControls.UI;
using SignHelper.Common;
using static LocalServiceManager.Models.SignResponse;
using System.Diagnostics;

namespace LocalServiceManager
{
    public abstract class SissBaseHelper
    {
        protected const int DefaultTimeout = 60;

        protected static readonly ILog log = LogManager.GetLogger("SISS");

        public const string P7M_EXT = ".p7m";
        public const string PDF_EXT = ".pdf";
        public const string TXT_EXT = ".txt";

        public const string FileSignedID = "FileSignedID";

        protected String VersionShort()
        {
            return "1.0.0";
        }

        protected SoapResponse<BodyT> ParseResponse<BodyT>(string xml)
        {
            XmlSerializer ser = new XmlSerializer(typeof(SoapResponse<BodyT>));
            using (TextReader reader = new StringReader(xml))
            {
                return (SoapResponse<BodyT>)ser.Deserialize(reader);
            }
        }

        protected SoapResponse<BodyT> CallWebService<BodyT>(string xmlRequest, Provider provider = Provider.SISS, int? timeout = null)
        {
            if (timeout == null)
            {
                timeout = MainForm.SettingsManager.localSettings.sissSettings.TimeoutInSeconds;
            }

            using (SISSWebClient.SISSWebClient client = new SISSWebClient.SISSWebClient(timeout.Value))
            {
                try
                {
                    string url = null;
                    switch (provider)
                    {
                        case Provider.SISS:
                            url = MainForm.SettingsManager.localSettings.sissSettings.Url;
                            break;

                        case Provider.SISSWAY:
                            url = MainForm.SettingsManager.localSettings.sissSettings.SisswayUrl;
                            break;

                        default:
                            throw new Exception("SISS Provider non specificato");
                    }

                    if (string.IsNullOrWhiteSpace(url))
                    {
                        throw new Exception("Url non configurato per il provider");
                    }

                    log.DebugFormat("calling siss url {0}", url);
                    log.DebugFormat("Request message: {0}", xmlRequest);
                    string result = client.UploadString(url, xmlRequest);

                    log.DebugFormat("Response received", url);
                    log.DebugFormat("Response message: {0}", result);

                    return ParseResponse<BodyT>(result);
                }
                catch (Exception ex)
                {
                    log.Error("Errore nell'invocazione del metodo", ex);
#if DEBUG
                    log.ErrorFormat("Xml = {0}", xmlRequest);
#endif
                    return null;
                }
            }
        }

        protected void CallWebServiceAsync(string xmlRequest, Provider provider = Provider.SISS, int? timeout = null)
        {
            if (timeout == null)
            {
                timeout = MainForm.SettingsManager.localSettings.sissSettings.TimeoutInSeconds;
            }

            using (SISSWebClient.SISSWebClient client = new SISSWebClient.SISSWebClient(timeout.Value))
            {
                {
                    string url = null;
                    switch (provider)
                    {
                        case Provider.SISS:
                            url = MainForm.SettingsManager.localSettings.sissSettings.Url;
                            break;

                        case Provider.SISSWAY:
                            url = MainForm.SettingsManager.localSettings.sissSettings.SisswayUrl;
                            break;

                        default:
                            throw new Exception("SISS Provider non specificato");
                    }

                    if (string.IsNullOrWhiteSpace(url))
                    {
                        throw new Exception("Url non configurato per il provider");
                    }

                    log.DebugFormat("calling siss url {0}", url);
                    log.DebugFormat("Request message: {0}", xmlRequest);
                    client.UploadStringAsync(new Uri(url), xmlRequest);

                    log.DebugFormat("Request sent, bye bye", url);
                }
            }
        }

        protected FileToSign GetFileToSignById(SignRequest signRequest, string id)
        {
            return signRequest.FilesToSign.Where(f => f.ID == id).FirstOrDefault();
        }

        protected bool AllFilesSigned(SignRequest signRequest, List<SignedFile> signedFiles, FileToSign currentFile)
        {
            if(!string.IsNullOrEmpty(currentFile.ParentID))
            {
                int totFilesToSignCount = signRequest.FilesToSign.Count(f => f.ID == currentFile.ParentID || f.ParentID == currentFile.ParentID);
                return signedFiles.Count(f => f.OriginalFile.ID == currentFile.ParentID || f.OriginalFile.ParentID == currentFile.ParentID) >= totFilesToSignCount;
            }
            else
            {
                int totFilesToSignCount = signRequest.FilesToSign.Count(f => f.ID == currentFile.ID || f.ParentID == currentFile.ID);
                return signedFiles.Count(f => f.OriginalFile.ID == currentFile.ID || f.OriginalFile.ParentID == currentFile.ID) >= totFilesToSignCount;
            }
        }

        protected List<SignedFile> GetFilesByGroup(FileToSign currentFile, List<SignedFile> signedFiles)
        {
            if (!string.IsNullOrEmpty(currentFile.ParentID))
            {
                return signedFiles.Where(f => f.OriginalFile.ID == currentFile.ParentID || f.OriginalFile.ParentID == currentFile.ParentID).ToList();
            }
            else
            {
                return signedFiles.Where(f => f.OriginalFile.ID == currentFile.ID || f.OriginalFile.ParentID == currentFile.ID).ToList();
            }
        }

        /// <summary>
        /// Return string filename fot signed file.
        /// Appends .p7m is not .txt file
        /// </summary>
        /// <param name="originalFileName"></param>
        /// <returns></returns>
        protected string GetSignedFileName(string originalFileName)
        {
            string filename = System.IO.Path.GetFileName(originalFileName);
            string ext = System.IO.Path.GetExtension(filename);

            if(!TXT_EXT.Equals(ext, StringComparison.OrdinalIgnoreCase))
            {
                return $"{filename}{P7M_EXT}";
            }
            else
            {
                return filename;
            }
        }



        /// <summary>
        /// Check input data, req 11.12
        /// </summary>
        /// <param name="signRequest"></param>
        /// <returns></returns>
        protected SignInfo CheckInputData(SignRequest signRequest)
        {
            SignInfo signInfo = new SignInfo();

            if (signRequest.FilesToSign.Length == 0)
            {
                signInfo.NumError = 0;
                signInfo.Result = false;
                signInfo.ErrorMessage = "Nessun file da firmare";
                log.Error(signInfo.ErrorMessage);
            }

            if (signRequest.FilesToSign.Any(f => f.ID == null || string.IsNullOrWhiteSpace(f.ID)))
            {
                signInfo.NumError = signRequest.FilesToSign.Length;
                signInfo.Result = false;
                signInfo.ErrorMessage = "Errore: ID non specificato per il documento da firmare";
                log.Error(signInfo.ErrorMessage);
            }

            if (signRequest.FilesToSign.GroupBy(f => f.ID).Where(g => g.Count() > 1).Count() > 0)
            {
                signInfo.NumError = signRequest.FilesToSign.Length;
                signInfo.Result = false;
                signInfo.ErrorMessage = "Errore: presenti due o più documenti con lo stesso ID";
                log.Error(signInfo.ErrorMessage);
            }

            return signInfo;
        }

        /// <summary>
        /// Download file to sign from url
        /// </summary>
        /// <param name="signRequest"></param>
        /// <param name="signInfo"></param>
        /// <returns></returns>
        protected List<SignObjectSiss> GetSignObjectSiss(SignRequest signRequest, ref SignInfo signInfo)
        {
            List<SignObjectSiss> signObjectList = new List<SignObjectSiss>();

            long totalDownloadTime = 0;
            for (int i = 0; i < signRequest.FilesToSign.Length; i++)
            {
                FileToSign fileToSign = signRequest.FilesToSign[i];
                Dictionary<String, String> headers = Helpers.ToDictionary(signRequest.Headers);

                if(signRequest.FileIDHeader && !string.IsNullOrWhiteSpace(fileToSign.ID))
                {
                    if (headers.ContainsKey("FileID"))
                    {
                        headers["FileID"] = fileToSign.ID;
                    }
                    else
                    {
                        headers.Add("FileID", fileToSign.ID);
                    }
                }

                try
                {
                    
                    log.DebugFormat("SissBaseHelper.DownloadFileToMemory.START: {0} ({1} di {2})", fileToSign.FileName, i + 1, signRequest.FilesToSign.Length);
                    Stopwatch stopWatch = new Stopwatch();
                    stopWatch.Start();
                    string pathfile = Helpers.DownloadFile(fileToSign.FileName, null, headers);
                    stopWatch.Stop();
                    totalDownloadTime += stopWatch.ElapsedMilliseconds;
                    log.DebugFormat("SissBaseHelper.DownloadFileToMemory.END: {0} in {1}ms", pathfile, stopWatch.ElapsedMilliseconds);

                    SignObjectSiss signObject = new SignObjectSiss()
                    {
                        ID = fileToSign.ID,
                        FilenameInput = pathfile
                    };
                    signObjectList.Add(signObject);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    log.ErrorFormat("Document {0} won't be signed", fileToSign.ID);
                    signInfo.NumError++;
                }
            }

            log.DebugFormat("Completato download file in {0} ms", totalDownloadTime);
            
            return signObjectList;
        }

        /// <summary>
        /// Sign Object and upload
        /// </summary>
        /// <param name="signRequest"></param>
        /// <param name="signSiss"></param>
        /// <returns></returns>
        protected SignInfo SissDigitalSignatureViaSignHelper(SignRequest signRequest, SignSissCommonBase signSiss, string appid)
        {


            #region CheckInputData
            SignInfo signInfo = CheckInputData(signRequest);
            #endregion

            // Lista di documenti firmati. Serve anche a controllare l'avvenuta firma di documenti figli
            List<SignedFile> signedFiles = new List<SignedFile>();

            //tutto il processo non è fully async ma schedula per l'esecuzione future (in generale)
            //e per questo motivo legge il risultato dopo aver atteso il completamento del singolo
            //task di signing. In questo caso per proseguire con il metodo sincrono,
            //è stato utilizzato un semplice task di wating per ogni evento 'ItemSigned'
            TaskCompletionSource<SignInfo> promise = new TaskCompletionSource<SignInfo>();

            log.DebugFormat("SissBaseHelper.SissDigitalSignatureViaSignHelper.START FilesToSign:{0}", signRequest.FilesToSign.Length);

            if (!String.IsNullOrEmpty(signInfo.ErrorMessage))
            {
                return signInfo;
            }

            #region FileToSign list to SignObjectSiss list
            
            List<SignObjectSiss> signObjectList = GetSignObjectSiss(signRequest, ref signInfo);

            #endregion

            #region Event handlers on Item Sign
            EventHandler<SignResultEventArgs> onItemSignFaulted = (object sender, SignResultEventArgs signResult) =>
            {
                log.DebugFormat("SissBaseHelper.SissDigitalSignatureViaSignHelper.ItemSignFaulted: {0}", signResult?.SignObject?.ID);
                signInfo.NumError++;

                log.DebugFormat("Cancellazione file temporaneo usato come input: {0}", signResult.SignObject.FilenameInput);
                Helpers.DeleteFile(signResult.SignObject.FilenameInput);

                if (signResult.Error == SignError.SIGN_ERROR)
                {
                    if (signResult.ErrorMessage == "Sign refused")
                    {
                        FileToSign originalFileToSign = GetFileToSignById(signRequest, signResult.SignObject.ID);
                        bool hasChilds = false;

                        if (string.IsNullOrEmpty(originalFileToSign.ParentID))
                        {
                            hasChilds = signRequest.FilesToSign.Any(f => f.ParentID == originalFileToSign.ID);
                        }
                        else
                        {
                            hasChilds = true;
                        }

                        if (hasChilds)
                        {
                            signInfo.ErrorMessage = "Non è possibile firmare separatamente documenti afferenti allo stesso prelievo";
                        }
                    }
                    else
                    {
                        log.ErrorFormat("Errore nell'invocazione del metodo verso Siss: {0}", signResult.ErrorMessage);
                    }
                }
                else
                {
                    log.ErrorFormat("Errore di tipo: {0}, messaggio: {1}", signResult.Error.ToString(), signResult.ErrorMessage);
                }
            };

            EventHandler<SignResultEventArgs> onItemSigned = (object sender, SignResultEventArgs signResult) =>
            {
                log.DebugFormat("SissBaseHelper.SissDigitalSignatureViaSignHelper.ItemSigned: {0}", signResult?.SignObject?.ID);

                FileToSign originalFileToSign = GetFileToSignById(signRequest, signResult.SignObject.ID);

                SignedFile signedFile = new SignedFile() { OriginalFile = originalFileToSign };

                using (MemoryStream ms = new MemoryStream())
                {
                    if (signResult.SignObject.Data.CanSeek)
                    {
                        signResult.SignObject.Data.Seek(0, SeekOrigin.Begin);
                    }

                    signResult.SignObject.Data.CopyTo(ms);
                    signedFile.SignedFileData = ms.ToArray();
                }

                
                log.DebugFormat("Cancellazione file temporaneo usato come input: {0}", signResult.SignObject.FilenameInput);
                Helpers.DeleteFile(signResult.SignObject.FilenameInput);

                signedFiles.Add(signedFile);

                if (AllFilesSigned(signRequest, signedFiles, originalFileToSign))
                {
                    List<SignedFile> filesByGroup = GetFilesByGroup(originalFileToSign, signedFiles);

                    foreach (var sfile in filesByGroup)
                    {
                        byte[] signedFileData = sfile.SignedFileData;
                        log.DebugFormat("SissDigitalSignatureViaSignHelper: file firmato\n{0}", Convert.ToBase64String(signedFileData));


                        string toFilename = GetSignedFileName(sfile.OriginalFile.FileName);

                        if (!string.IsNullOrWhiteSpace(signRequest.DestinationPath))
                        {
                            toFilename = signRequest.DestinationPath + "/" + toFilename;
                        }

                        Dictionary<String, String> headers = Helpers.ToDictionary(signRequest.Headers);
                        if (signRequest.FileIDHeader && !string.IsNullOrWhiteSpace(sfile.OriginalFile.ID))
                        {
                            if (headers.ContainsKey(FileSignedID))
                            {
                                headers[FileSignedID] = sfile.OriginalFile.ID;
                            }
                            else
                            {
                                headers.Add(FileSignedID, sfile.OriginalFile.ID);
                            }
                        }

                        string toUri = sfile.OriginalFile.SignedFileName;
                        if (string.IsNullOrWhiteSpace(toUri))
                        {
                            toUri = signRequest.UploadUri;
                        }

                        try
                        {
                            log.Debug("SissBaseHelper.CallWebService SISS.UploadData.START");
                            Stopwatch stopWatch = new Stopwatch();
                            stopWatch.Start();

                            log.DebugFormat("SissDigitalSignatureViaSignHelper prima dell'upload:\n {0}", Convert.ToBase64String(signedFileData));
                            Helpers.UploadData(toUri, signedFileData, toFilename, headers);
                            stopWatch.Stop();
                            log.DebugFormat("SissBaseHelper.CallWebService SISS.UploadData.END in {0} ms", stopWatch.ElapsedMilliseconds);

                            signInfo.NumSuccess++;
                            signInfo.SuccessIDs.Add(sfile.OriginalFile.ID);
                        }
                        catch (Exception ex)
                        {
                            signInfo.NumError++;

                            log.ErrorFormat("File {0} signed but upload failed\n Exception in SISS.UploadData: {1}\n\n{2}", 
                                sfile.OriginalFile.ID, ex.Message, ex.StackTrace);
                        }
                    }
                    
                }
            };

            EventHandler onProcessCompleted = (object sender, EventArgs e) =>
            {
                log.DebugFormat($"SissBaseHelper.SissDigitalSignatureViaSignHelper.ProcessCompleted");
                // Signed files whose group was not all signed were never uploaded: they are errors too.
                signInfo.NumError += signedFiles.Count(f => !AllFilesSigned(signRequest, signedFiles, f.OriginalFile));
                if (signInfo.NumError < signRequest.FilesToSign.Length)
                {
                    signInfo.Result = true;
                    signInfo.ErrorCode = null;
                }
                else
                {
                    signInfo.Result = false;
                    signInfo.ErrorCode = ErrorsCode.GENERIC_ERROR;
                    log.ErrorFormat("Generic error NumError ({0}) >= FilesToSign ({1})", signInfo.NumError, signRequest.FilesToSign.Length);
                }

                log4net.LogManager.Flush(3000);

                promise.TrySetResult(signInfo);
            };

            #endregion


            signSiss.Appl = appid;

            signSiss.ItemSignFaulted += onItemSignFaulted;
            signSiss.ItemSigned += onItemSigned;
            signSiss.ProcessCompleted += onProcessCompleted;

            signSiss.TimeoutInSeconds = MainForm.SettingsManager.localSettings.sissSettings.TimeoutInSeconds;
            signSiss.Sign(signObjectList);
            log.Debug("SissBaseHelper.SissDigitalSignatureViaSignHelper.Terminata chiamata a SignHelper");
            promise.Task.Wait();
            log.Debug("SissBaseHelper.SissDigitalSignatureViaSignHelper.Completata attesa Task");

            return promise.Task.Result;
        }
    }
}
