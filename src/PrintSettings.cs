/*
 * Printing options: PDF page scaling, a timeout value, a default printer, and report-to-printer
 * mappings by type and by name. A new instance has empty mappings, timeout 30, no scaling and a
 * null DefaultPrinter.
 */
using System;
using System.Collections.Generic;


namespace LocalServiceManager
{
  [Serializable]
  public class PrintSettings
  {
    #region properties
    /// <summary>
    /// Meccanismo di ridimensionamento per le pagine del PDF
    /// </summary>
    public PDFPageScalingMode PdfPageScaling { get; set; }

    public int WinrgTimeOut { get; set; }

    public string DefaultPrinter { get; set; }

    public List<RepPrinters> ReportPrinters { get; set; }
    
    public List<RepPrintersByName> ReportPrintersByName { get; set; }

    public enum PDFPageScalingMode
    {
      None = 0, Reduce = 1, Fif = 2
    }
    #endregion

    public PrintSettings()
    {
      ReportPrinters = new List<RepPrinters>();
      ReportPrintersByName = new List<RepPrintersByName>();
      WinrgTimeOut = 30;
      PdfPageScaling = PDFPageScalingMode.None;
    }
  }
}
