/*
 * Small serializable pairs used inside other settings. CD holds a key and a name for
 * AppSettings.ReportTypes. RepPrinters and RepPrintersByName map a report type or a report name to
 * a printer name in PrintSettings.
 */
namespace LocalServiceManager
{
    [System.Serializable]
    public class CD
    {
        public string Key { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Parameterless constructors leave both strings null; the two-argument forms copy their
        /// arguments unchanged.
        /// </summary>
        public CD() { }

        public CD(string Key, string Name)
        {
            this.Key = Key;
            this.Name = Name;
        }
    }

    [System.Serializable]
    public class RepPrinters
    {
        public string ReportType { get; set; }
        public string PrinterName { get; set; }

        public RepPrinters()
        {

        }

        public RepPrinters(string ReportType, string PrinterName)
        {
            this.ReportType = ReportType;
            this.PrinterName = PrinterName;
        }
    }

    [System.Serializable]
    public class RepPrintersByName
    {
        public string ReportName { get; set; }
        public string PrinterName { get; set; }

        public RepPrintersByName()
        {

        }

        public RepPrintersByName(string ReportName, string PrinterName)
        {
            this.ReportName = ReportName;
            this.PrinterName = PrinterName;
        }
    }
}
