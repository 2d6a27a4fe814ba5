/*
 * Provides static helpers for the local service: it builds the local API URL from a configured
 * port, points a SOAP finger-matcher client at a given address, and serializes objects to XML
 * files. It also moves bytes, files and JSON over WebClient or the local file system, reserves an
 * HTTP.sys URL prefix, and converts report files to PDF with an external program. The transfer
 * methods share one pattern: they add each caller header to a fresh WebClient, log progress, and
 * on failure log the exception and rethrow it. Temporary files come from GetTempFileName or
 * Path.GetTempFileName and are removed through DeleteFile, which logs delete errors instead of
 * throwing, so cleanup in catch or finally blocks does not replace the error already in flight.
 * CombineInFolder keeps a caller-supplied file name inside its destination folder for local
 * targets.
 */
using LocalServiceManager.BiometricService;
using LocalServiceManager.HttpApiACL;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Web.Http;
using System.Web.Http.Description;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Telerik.WinControls.UI;
using LocalServiceManager.Models;
using System.Collections.Generic;
using System.Dynamic;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;

namespace LocalServiceManager
{
    /// <summary>
    /// Static, so the extension methods here (AssignNewUri, GetContentStringResponse,
    /// ShowSecureDialog, ToDictionary, GetAppIdFromHeaders) can be called directly on their target
    /// types.
    /// </summary>
    static class Helpers
    {
        /// <summary>
        /// One logger named LSM is shared by every helper; errors are written here before being
        /// rethrown or swallowed.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("LSM");
        /// <summary>
        /// {0} is the host and {1} the port; the same template yields the client URL with localhost
        /// and the reservation prefix with the + wildcard host.
        /// </summary>
        private static readonly string LocalServiceManagerEndPointTemplate = @"http://{0}:{1}/LocalServiceManager/LocalApi/";
        /// <summary>
        /// int.TryParse leaves port at 0 when the setting is missing or not a number, so any such
        /// value, like zero or a negative number, falls back to 8088; for example "abc" gives 8088
        /// and "9000" gives 9000.
        /// </summary>
        private static int GetLocalServiceManagerEndPointPort()
        {
            int port;
            int.TryParse(System.Configuration.ConfigurationManager.AppSettings["LocalServiceManagerEndPointPort"], out port);
            if (port <= 0)
                port = 8088;

            return port;
        }
        /// <summary>
        /// Fills the template with localhost and the configured port, for callers on the same
        /// machine.
        /// </summary>
        public static string GetLocalServiceManagerEndPoint()
        {
            int port = GetLocalServiceManagerEndPointPort();

            return string.Format(LocalServiceManagerEndPointTemplate, "localhost", port);
        }
        /// <summary>
        /// Same URL with + as the host, the form HTTP.sys takes for a reservation that covers every
        /// host name; it pairs with RegisterUrlForEveryone.
        /// </summary>
        public static string GetLocalServiceManagerReservedEndPoint()
        {
            int port = GetLocalServiceManagerEndPointPort();

            return string.Format(LocalServiceManagerEndPointTemplate, "+", port);
        }
        public static string GetBasePath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
        /// <summary>
        /// Returns the same application base directory as GetBasePath, so common data sits beside
        /// the executable.
        /// </summary>
        public static string GetCommonApplicationDataPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
        /// <summary>
        /// Per-user roaming application data folder plus a fixed vendor subfolder; the trailing
        /// backslash lets callers append file names directly. The folder is not created here.
        /// </summary>
        public static string GetApplicationDataPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Contoso\Local Service Manager\");
        }
        /// <summary>
        /// Builds the client from its configured default endpoint and then swaps the address; a
        /// null or blank url keeps the configured one.
        /// </summary>
        public static FingerMatcherSoapClient CreateFingerMatcherServices(string url)
        {
            FingerMatcherSoapClient fingerMatcherServices = new FingerMatcherSoapClient();
            fingerMatcherServices.AssignNewUri(url);

            return fingerMatcherServices;
        }
        /// <summary>
        /// Replaces the address only when uri is non-blank and differs from the current one,
        /// carrying over the existing identity and headers. A malformed uri makes the Uri
        /// constructor throw.
        /// </summary>
        public static void AssignNewUri(this FingerMatcherSoapClient client, string uri)
        {
            if (!string.IsNullOrWhiteSpace(uri))
            {
                Uri endpoint = new Uri(uri);

                if (!Equals(endpoint, client.Endpoint.Address.Uri))
                {
                    client.Endpoint.Address = new EndpointAddress(endpoint, client.Endpoint.Address.Identity, client.Endpoint.Address.Headers);
                }
            }
        }
        /// <summary>
        /// File.Create overwrites any existing file; the using block closes the stream even when
        /// serialization throws.
        /// </summary>
        public static void Serialize<T>(T obj, string filename) where T : class
        {
            using (FileStream fs = File.Create(filename))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(fs, obj);
            }
        }
        /// <summary>
        /// Because the result is cast with as, a root element that does not map to T gives null; a
        /// missing file makes OpenRead throw.
        /// </summary>
        public static T Deserialize<T>(string filename) where T : class
        {
            T obj = null;
            using (System.IO.FileStream fs = System.IO.File.OpenRead(filename))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                obj = serializer.Deserialize(fs) as T;
            }

            return obj;
        }
        /// <summary>
        /// Reads the whole body as text; StreamReader detects the encoding from a byte order mark
        /// and otherwise uses UTF-8. Both streams are disposed afterwards.
        /// </summary>
        public static string GetContentStringResponse(this WebResponse resp)
        {
            string responseStr;

            using (System.IO.Stream s = resp.GetResponseStream())
            {

                using (System.IO.StreamReader sr = new System.IO.StreamReader(s))
                {
                    responseStr = sr.ReadToEnd();
                }
            }

            return responseStr;
        }
        /// <summary>
        /// Asks the user for a target path and writes the image as JPEG; cancelling the dialog
        /// writes nothing. It shows a modal dialog, so it belongs on the UI thread.
        /// </summary>
        public static void SaveImageCapture(Image image)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.FileName = "Image";
            saveFileDialog1.DefaultExt = ".Jpg";
            saveFileDialog1.Filter = "Image (.jpg)|*.jpg";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                FileStream fs = new FileStream(saveFileDialog1.FileName, FileMode.Create);
                image.Save(fs, ImageFormat.Jpeg);
                fs.Close();
            }
        }
        /// <summary>
        /// Downloads the whole resource into memory and returns the response Content-Type through
        /// ContentType. Only header keys are logged. Any failure is logged and rethrown, so a
        /// returned array comes from a completed download.
        /// </summary>
        public static byte[] DownloadFileToMemory(string fileToDownload, out string ContentType, Dictionary<string, string> headers = null)
        {
            log.DebugFormat("DownloadFileToMemory.START: {0}", fileToDownload);
            Uri uri = null;
            // A malformed or relative address throws here, before the try, so that error is not
            // logged by this method.
            uri = new Uri(fileToDownload);
            byte[] data = null;
            using (WebClient client = new WebClient())
            {
                try
                {
                    if (headers != null && headers.Count > 0)
                    {
                        foreach (var header in headers)
                        {
                            client.Headers.Add(header.Key, header.Value);
                            log.DebugFormat("DownloadFileToMemory. HEADER Key :{0}", header.Key);
                        }
                    }
                    data = client.DownloadData(uri);
                    // ResponseHeaders is filled only after a response, so it is read after
                    // DownloadData; it is null if the server sent no Content-Type.
                    ContentType = client.ResponseHeaders["Content-Type"];
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    data = null;
                    throw ex;
                }
            }
            log.Debug("DownloadFileToMemory.END");
            return data;
        }
        /// <summary>
        /// Downloads to a temporary file and returns its path; the caller owns that file and must
        /// delete it. The extension comes from defaultExt or, when that is blank, from the URL
        /// text, so a URL ending in report.pdf yields a .pdf temp name.
        /// </summary>
        public static string DownloadFile(string fileToDownload, string defaultExt = null, Dictionary<string, string> headers = null)
        {
            log.Debug("DownloadFile.START");
            Uri uri = null;
            string fileName = null;
            string downloadedFileName;
            string defaultFileExt;
            if (!string.IsNullOrWhiteSpace(defaultExt))
            {
                defaultFileExt = defaultExt;
            }
            else
            {
                defaultFileExt = Path.GetExtension(fileToDownload);
            }
            uri = new Uri(fileToDownload);


            using (WebClient client = new WebClient())
            {
                // The name is chosen before the try so the catch can remove a partly written file.
                fileName = GetTempFileName(defaultFileExt);
                try
                {
                    if (headers != null && headers.Count > 0)
                    {
                        foreach (var header in headers)
                        {
                            client.Headers.Add(header.Key, header.Value);
                            log.DebugFormat("DownloadFile. HEADER Key :{0}", header.Key);
                        }
                    }
                    client.DownloadFile(uri, fileName);
                    // Treats a download that returned without leaving a file at the path as a
                    // failure.
                    if (File.Exists(fileName))
                    {
                        log.DebugFormat("DownloadFile. File scaricato :{0}", fileName);
                        downloadedFileName = fileName;
                    }
                    else
                    {
                        throw new Exception($"Il file scaricato non è accessibile alla path : {fileName}");
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    // Removes any partial file before rethrowing; DeleteFile only logs its own
                    // errors, so the download error is the one that surfaces.
                    DeleteFile(fileName);
                    throw ex;
                }
            }
            log.Debug("DownloadFile.END");
            return downloadedFileName;
        }
        /// <summary>
        /// Writes bytes to a local path or sends them as a multipart POST. For a local target,
        /// destinationFileName turns destinationUri into a folder and the name is checked to stay
        /// inside it; without a name, destinationUri is the file path itself.
        /// </summary>
        public static void UploadData(string destinationUri, byte[] bytes, string destinationFileName = null, Dictionary<string, string> headers = null)
        {
            log.Debug("UploadData.START");
            try
            {
                log.DebugFormat("UploadData DestinationUri: {0}, destinationFileName: {1}", destinationUri, destinationFileName);

                Uri uri = new Uri(destinationUri);

                if (uri.IsFile)
                {
                    if (!string.IsNullOrWhiteSpace(destinationFileName))
                    {
                        destinationUri = CombineInFolder(destinationUri, destinationFileName);
                    }
                    log.DebugFormat("Writing local file, destination: {0}", destinationUri);
                    File.WriteAllBytes(destinationUri, bytes);
                }
                else
                {

                    using (WebClient client = new WebClient())
                    {
                        if (headers != null && headers.Count > 0)
                        {
                            foreach (var header in headers)
                            {
                                client.Headers.Add(header.Key, header.Value);
                            }
                        }
                        // For HTTP targets the wanted name is sent as a destinationFileName
                        // request header and is not checked locally.
                        if (!string.IsNullOrWhiteSpace(destinationFileName))
                        {
                            client.Headers.Add("destinationFileName", destinationFileName);
                        }
                        // WebClient.UploadFile needs a path, so the bytes are first written to a
                        // temp file, deleted once sent.
                        string localfileName = Path.GetTempFileName();
                        try
                        {
                            File.WriteAllBytes(localfileName, bytes);
                            log.DebugFormat("UploadingData using POST destination: {0} to {1}", destinationUri,localfileName);                        
                            client.UploadFile(destinationUri, "POST", localfileName);
                        }
                        finally
                        {
                            DeleteFile(localfileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                log.Error(ex);
                throw ex;
            }
            log.Debug("UploadData.END");
        }
        /// <summary>
        /// A failure is logged and rethrown. The source file is deleted when deleteFileOnComplete
        /// is true, only after a successful upload.
        /// </summary>
        public static void UploadFile(string destinationUri, string fileToUpload, string destinationFileName = null, bool deleteFileOnComplete = false, Dictionary<string, string> headers = null)
        {
            log.Debug("UploadFile.START");
            try
            {
                log.DebugFormat("UploadingFile DestinationUri: {0}, fileToUpload: {1}, destinationFileName: {2}", destinationUri, fileToUpload, destinationFileName);

                Uri uri = new Uri(destinationUri);

                // Local targets are copied with overwrite enabled; remote targets receive the file
                // as a multipart POST.
                if (uri.IsFile)
                {
                    if (!string.IsNullOrWhiteSpace(destinationFileName))
                    {
                        destinationUri = CombineInFolder(destinationUri, destinationFileName);
                    }
                    log.DebugFormat("UploadingFile using copy fileToUpload: {0}, destination: {1}", fileToUpload, destinationUri);
                    // A file already in place is left as it is: Mono empties a file copied onto itself.
                    if (Path.GetFullPath(fileToUpload) != Path.GetFullPath(destinationUri))
                        File.Copy(fileToUpload, destinationUri, true);
                }
                else
                {

                    using (WebClient client = new WebClient())
                    {
                        if (headers != null && headers.Count > 0)
                        {
                            foreach (var header in headers)
                            {
                                client.Headers.Add(header.Key, header.Value);
                            }
                        }
                        if (!string.IsNullOrWhiteSpace(destinationFileName))
                        {
                            client.Headers.Add("destinationFileName", destinationFileName);
                        }
                        log.DebugFormat("UploadingFile using POST fileToUpload: {0} destination: {1}", fileToUpload, destinationUri);
                        client.UploadFile(destinationUri, "POST", fileToUpload);
                    }
                }
                if (deleteFileOnComplete)
                {
                    DeleteFile(fileToUpload);
                }
            }
            catch (Exception ex)
            {

                log.Error(ex);
                throw;
            }
            log.Debug("UploadFile.END");
        }
        /// <summary>
        /// Posts jsonString as the request body with a JSON content type and discards the response;
        /// an HTTP error status surfaces as a WebException, which is logged and rethrown.
        /// </summary>
        public static void UploadString(string destinationUri, string jsonString, Dictionary<string, string> headers = null)
        {
            log.Debug("UploadString.START");
            try
            {
                log.DebugFormat("UploadingFile DestinationUri: {0}", destinationUri);

                using (WebClient client = new WebClient())
                {
                    client.Headers.Add(HttpRequestHeader.ContentType, "application/json");
                    if (headers != null && headers.Count > 0)
                    {
                        foreach (var header in headers)
                        {
                            client.Headers.Add(header.Key, header.Value);
                        }
                    }
                    client.UploadString(destinationUri, "POST", jsonString);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }            

            log.Debug("UploadString.END");
        }
        
        /// <summary>
        /// Resolves fileName against folder and rejects any result outside it. Example: folder
        /// C:\out with name ..\x.txt resolves to C:\x.txt, which lacks the prefix C:\out\, so it
        /// throws; sub\x.txt gives C:\out\sub\x.txt and passes. An absolute fileName makes
        /// Path.Combine ignore folder and fails the same check.
        /// </summary>
        private static string CombineInFolder(string folder, string fileName)
        {
            string basePath = Path.GetFullPath(folder);
            string combined = Path.GetFullPath(Path.Combine(basePath, fileName));
            // The trailing separator stops a sibling folder such as C:\outer from matching the
            // prefix of C:\out.
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            // The comparison ignores case, as Windows paths do.
            if (!combined.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("Destination file name is outside the destination folder.");
            }
            return combined;
        }

        /// <summary>
        /// Path.GetTempFileName creates an empty .tmp file. Changing the extension returns a
        /// different path, so the download writes to a new file beside it and the .tmp file is
        /// deleted.
        /// </summary>
        private static string GetTempFileName(string ext = "")
        {
            string fileName = Path.GetTempFileName();
            log.DebugFormat("Path temporanea per l'utente: {0}", fileName);
            
            // With no extension, the .tmp file that Path.GetTempFileName created is itself
            // returned and stays on disk.
            if (!string.IsNullOrWhiteSpace(ext))
            {
                DeleteFile(fileName);
                fileName = Path.ChangeExtension(fileName, ext);
            }
            
            return fileName;
        }
        /// <summary>
        /// Blank names are skipped, File.Delete does nothing for a missing file, and any other
        /// error is logged and not thrown, so this can run inside catch and finally blocks.
        /// </summary>
        public static void DeleteFile(string FileName)
        {
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                try
                {
                    File.Delete(FileName);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }
        }
        /// <summary>
        /// Reserves url in HTTP.sys with the SDDL descriptor in sd as its access rule. Every
        /// failure, including an HttpInitialize error, is only logged, so callers cannot tell
        /// whether the reservation exists.
        /// </summary>
        public static void RegisterUrlForEveryone(string url)
        {
            string sd = "D:(A;;GX;;;S-1-1-0)";

            IntPtr pSD = IntPtr.Zero;
            try
            {
                HttpApi.Error infoQueryResult;

                infoQueryResult = HttpApi.HttpInitialize(new HttpApi.HTTPAPI_VERSION(1, 0), HttpApi.InitFlag.HTTP_INITIALIZE_CONFIG, IntPtr.Zero);
                if (infoQueryResult == HttpApi.Error.NO_ERROR)
                {
                    HttpApi.HTTP_SERVICE_CONFIG_URLACL_SET inputConfigInfoSet;
                    inputConfigInfoSet = new HttpApi.HTTP_SERVICE_CONFIG_URLACL_SET();

                    inputConfigInfoSet.KeyDesc.pUrlPrefix = url;
                    inputConfigInfoSet.ParamDesc.pStringSecurityDescriptor = sd;

                    // The struct holds string fields, so StructureToPtr makes native copies of
                    // them; DestroyStructure in finally frees those copies before FreeHGlobal
                    // frees the block.
                    pSD = Marshal.AllocHGlobal(Marshal.SizeOf(inputConfigInfoSet));
                    Marshal.StructureToPtr(inputConfigInfoSet, pSD, false);
                    infoQueryResult = HttpApi.HttpSetServiceConfiguration(IntPtr.Zero, HttpApi.HTTP_SERVICE_CONFIG_ID.HttpServiceConfigUrlAclInfo, pSD, Marshal.SizeOf(inputConfigInfoSet), IntPtr.Zero);
                    switch (infoQueryResult)
                    {
                        // A prefix that is already reserved counts as success, so calling this
                        // again for the same url does not throw.
                        case HttpApi.Error.ERROR_ALREADY_EXIST:
                        case HttpApi.Error.NO_ERROR:
                            break;
                        default:
                            throw new Exception("HttpSetServiceConfiguration (URLACL) failed.  Error = " + infoQueryResult.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                if (pSD != IntPtr.Zero)
                {
                    Marshal.DestroyStructure(pSD, typeof(HttpApi.HTTP_SERVICE_CONFIG_URLACL_SET));
                    Marshal.FreeHGlobal(pSD);
                }
                // Pairs with HttpInitialize and runs even when initialization failed.
                HttpApi.HttpTerminate(HttpApi.InitFlag.HTTP_INITIALIZE_CONFIG, IntPtr.Zero);
            }
        }
        /// <summary>
        /// FinalReleaseComObject drops every reference the runtime wrapper holds, so no other
        /// holder may use that wrapper afterwards. Errors, such as passing an object that is not a
        /// COM object, are logged.
        /// </summary>
        public static void ReleaseCOMObject(object comObj)
        {
            if (comObj != null)
            {
                try
                {
                    Marshal.FinalReleaseComObject(comObj);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
                finally
                {
                    comObj = null;
                }
            }
        }
        /// <summary>
        /// ShowDialog throws on a form that is already visible, so a visible form is only restored
        /// if minimized and otherwise left as it is.
        /// </summary>
        public static void ShowSecureDialog(this Form formToShow)
        {
            if (!formToShow.Visible)
            { 
                formToShow.ShowDialog();
            }
            else if (formToShow.WindowState == FormWindowState.Minimized)
            {
                formToShow.WindowState = FormWindowState.Normal;
            }
        }
        /// <summary>
        /// Builds a case-insensitive name-to-value map, skipping entries whose name or value is
        /// blank; on duplicates the first entry wins, so Accept=a followed by accept=b keeps a.
        /// Null input gives an empty dictionary.
        /// </summary>
        public static Dictionary<string,string> ToDictionary(this IEnumerable<Header>rHeaders)
        {
            Dictionary<string, string> dictHeader = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            if (rHeaders != null && rHeaders.Count() > 0)
            {
                foreach (var h in rHeaders)
                {
                    if (!string.IsNullOrWhiteSpace(h.Name) && !string.IsNullOrWhiteSpace(h.Value) && !dictHeader.ContainsKey(h.Name))
                    {
                        dictHeader.Add(h.Name, h.Value);
                    }
                }
            }
            return dictHeader;
        }

        #region Print
        
        public static string ConvertRgfToPDF(string rgfFileName)
        {
            return ConvertRgfToPDF(new string[] { rgfFileName });
        }
        /// <summary>
        /// Writes the report paths one per line to a temp list file, runs the converter executable
        /// from the base directory to produce a PDF beside that list, and returns the PDF path. The
        /// converter gets ten seconds and is killed if still running. Null or empty input, a launch
        /// error or a missing PDF all end in a thrown exception.
        /// </summary>
        public static string ConvertRgfToPDF(IEnumerable<string> RgfReports)
        {
            Process process;
            string Winrgbin = string.Empty;
            string mergedReportFileName = null;
            Exception ex = null;
            process = null;
            mergedReportFileName = string.Empty;
            Winrgbin = Path.Combine(GetBasePath(), "WinRg.exe");
            var pdfFileReportName = "";
            try
            {
                if (RgfReports != null && RgfReports.Count() > 0)
                {
                    // No extension is passed, so the list is the .tmp file itself, and the PDF
                    // name swaps .tmp for .pdf in the same folder.
                    mergedReportFileName = Helpers.GetTempFileName();
                    File.WriteAllLines(mergedReportFileName, RgfReports);
                }

                if (!string.IsNullOrWhiteSpace(mergedReportFileName) && File.Exists(mergedReportFileName))
                {
                    pdfFileReportName = Path.ChangeExtension(mergedReportFileName, ".pdf");

                    // Quotes keep paths that contain spaces as single arguments.
                    var arguments = string.Format("/silent /pdf \"@{0}\" \"{1}\"", mergedReportFileName, pdfFileReportName);

                    process = Process.Start(Winrgbin, arguments);
                    // WaitForExit returns false on timeout and does not throw; the finally block
                    // then kills the process.
                    process.WaitForExit(10000);
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                ex = e;
            }
            finally
            {
                if (process != null)
                {
                    if (!process.HasExited)
                    {
                        process.Kill();
                    }
                    process.Close();
                    process.Dispose();
                }
                DeleteFile(mergedReportFileName);

                // Success is judged only by the PDF existing, not by the exit code.
                if (ex == null && !File.Exists(pdfFileReportName))
                {
                    ex = new Exception("Unexpected error");
                }

                // Holding the error in ex and throwing it here lets the process and the list file
                // be cleaned up first.
                if (ex != null)
                {
                    log.Error(ex);
                    throw ex;
                }
            }

            return pdfFileReportName;
        }
        #endregion

        #region Extensions

        /// <summary>
        /// Returns the app id header only when it carries exactly one value; a missing, repeated or
        /// blank header, or null headers, fall back to defaultAppId.
        /// </summary>
        public static string GetAppIdFromHeaders(this HttpRequestHeaders headers, string defaultAppId= "GESTAOWEB")
        {
            string appId = string.Empty;
            if (headers != null && headers.Contains("X-Tallelin-App-Id"))
            {
                var values = (headers.GetValues("X-Tallelin-App-Id"));
                if (values != null && values.Count() == 1)
                {
                    appId = values.SingleOrDefault();
                }
            }

            if(string.IsNullOrWhiteSpace(appId))
            {
                appId = defaultAppId;
            }

            return appId;
        }

        #endregion
    }
}
