/*
 * Prints a PDF to a named printer in batches of ten pages, running each batch inside a separate
 * application domain. Print first counts the pages. For each batch it creates a PDFPrinter in the
 * shared domain with CreateInstanceAndUnwrap, and because the class derives from
 * MarshalByRefObject, InternalPrint runs in that domain through a proxy. InternalPrint reports
 * failure through out strings, so no exception crosses the domain boundary. The domain is unloaded
 * and recreated after a batch when the document needs more than one batch, or when the running
 * page total exceeds MAX_PAGES_FOR_DOMAIN. The static domain and counter are shared by every call.
 */
using log4net;
using O2S.Components.PDFRender4NET.Printing;
using O2S.Components.PDFRender4NET.WPF;
using System;
using System.Reflection;
using System.Printing;

namespace LocalServiceManager
{
    [global::System.Serializable]
    public class PDFPrinter : MarshalByRefObject
    {
        private static readonly ILog log = LogManager.GetLogger("LSM");
        /// <summary>
        /// Created lazily by GetAppDomain; it is null after an unload until it is recreated.
        /// </summary>
        private static AppDomain _AppDomain;
        /// <summary>
        /// Pages sent since the current domain was created; it is reset only when a new domain is
        /// made.
        /// </summary>
        private static int _PrintedPagesCounter = 0;
        private const long MAX_PAGES_FOR_DOMAIN = 200;


        public PDFPrinter()
        {
        }
        private static AppDomain GetAppDomain()
        {
            if (_AppDomain == null)
            {
                // The setup of the current domain is passed on: Mono otherwise gives the new domain the default
                // domain's, whose folder may not hold this program (e.g. when it is hosted).
                _AppDomain = AppDomain.CreateDomain(string.Format("ProcessingPrinterDomain_{0}", DateTime.Now.Ticks), null, AppDomain.CurrentDomain.SetupInformation);
                _PrintedPagesCounter = 0;
            }

            return _AppDomain;
        }

        private static void RecycleAppDomain()
        {
            if (_AppDomain != null)
            {
                // If Unload throws, _AppDomain keeps its old reference and the error is only
                // logged.
                try
                {
                    AppDomain.Unload(_AppDomain);
                    _AppDomain = null;

                    // A replacement is created at once, which also resets the page counter.
                    GetAppDomain();
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }
        }

        public static void Print(string physicalFile, string documentName, string printerName, PrintSettings.PDFPageScalingMode pdfPageScaling)
        {
            int iPageCount;
            int step = 10;
            iPageCount = GetPageCount(physicalFile);

            // Example: 25 pages gives 2.5, rounded up to 3 batches of pages 1–10, 11–20 and 21–25;
            // zero pages gives no batches, so nothing prints.
            double iterationCounter = Convert.ToDouble(iPageCount) / step;
            iterationCounter = Math.Ceiling(iterationCounter);

            int pageStart;
            int pageStop;

            string assemblyFullName = Assembly.GetExecutingAssembly().FullName;
            string typeFullName = typeof(PDFPrinter).FullName;

            for (int i = 0; i < iterationCounter; i++)
            {
                try
                {
                    pageStart = i * step + 1;
                    pageStop = pageStart + step - 1;

                    // Clamps the last batch to the final page, so 25 pages ends at 25 rather than
                    // 30.
                    pageStop = pageStop > iPageCount ? iPageCount : pageStop;

                    AppDomain appDomain = GetAppDomain();

                    // Adds the pages in the batch.
                    _PrintedPagesCounter += (pageStop - pageStart + 1);
                    string errorMessage, errorStackTrace;
                    // The assembly and type are named as strings so that the instance is built
                    // inside the other domain; the returned proxy forwards InternalPrint there.
                    bool result = (((PDFPrinter)(appDomain.CreateInstanceAndUnwrap(assemblyFullName,
                                                    typeFullName))).InternalPrint(physicalFile,
                                                                            documentName,
                                                                            printerName,
                                                                            pdfPageScaling,
                                                                            pageStart,
                                                                            pageStop, out errorMessage, out errorStackTrace));

                    // The remote stack text becomes the inner exception, which is caught and
                    // logged just below, so a failed batch neither stops the later batches nor
                    // makes Print throw.
                    if (!result)
                    {
                        throw new Exception(errorMessage, new Exception(errorStackTrace));
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
                finally
                {
                    // Example: a document with three batches recycles after each of them, the last
                    // included; a single eight-page batch recycles only once the shared counter
                    // passes 200 across calls.
                    if (iterationCounter > 1 || _PrintedPagesCounter > MAX_PAGES_FOR_DOMAIN)
                    {
                        RecycleAppDomain();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the file in the calling domain just to read the page count before batching.
        /// </summary>
        private static int GetPageCount(string physicalFile)
        {
            int iPageCount;
            using (PDFFile doc = PDFFile.Open(physicalFile))
            {
                doc.SerialNumber = "YOUR-PDFRENDER4NET-SERIAL-NUMBER";
                iPageCount = doc.PageCount;
            }

            return iPageCount;
        }

        private bool InternalPrint(string physicalFile,
                                   string documentName,
                                   string printerName,
                                   PrintSettings.PDFPageScalingMode pdfPageScaling,
                                   int pageStart,
                                   int pageStop,
                                   out string errorMessage,
                                   out string errorStackTrace)
        {
            bool result = false;
            errorMessage = null;
            errorStackTrace = null;
            try
            {
                PageScaling pageScaling;
                PDFPrintSettings pdfPrintSettings;
                PrintQueue printerQueue;

                printerQueue = PrintersHelper.GetPrinterQueueByName(printerName);

                // Any mode not listed falls back to no scaling.
                switch (pdfPageScaling)
                {
                    case PrintSettings.PDFPageScalingMode.None:
                        pageScaling = PageScaling.None;
                        break;
                    case PrintSettings.PDFPageScalingMode.Reduce:
                        pageScaling = PageScaling.Reduce;
                        break;
                    case PrintSettings.PDFPageScalingMode.Fif:
                        pageScaling = PageScaling.Fif;
                        break;
                    default:
                        pageScaling = PageScaling.None;
                        break;
                }


                using (PDFFile doc = PDFFile.Open(physicalFile))
                {
                    doc.SerialNumber = "YOUR-PDFRENDER4NET-SERIAL-NUMBER";
                    pdfPrintSettings = new PDFPrintSettings(printerQueue);
                    pdfPrintSettings.PageScaling = pageScaling;
                    // Falls back to the file path when no document name is given.
                    pdfPrintSettings.DocumentName = !string.IsNullOrWhiteSpace(documentName) ? documentName : physicalFile;
                    // The range is inclusive at both ends, e.g. "11 - 20" for the second batch.
                    pdfPrintSettings.PrintRanges = string.Format("{0} - {1}", pageStart, pageStop);
                    doc.Print(pdfPrintSettings);
                }


                result = true;
                errorMessage = null;
                errorStackTrace = null;
            }
            catch (Exception ex)
            {
                // Catching here keeps the exception inside this domain; the message and the full
                // exception text go back through the out parameters.
                log.Error(ex);
                result = false;
                errorMessage = ex.Message;
                errorStackTrace = ex.ToString();
            }

            return result;
        }
    }
}
