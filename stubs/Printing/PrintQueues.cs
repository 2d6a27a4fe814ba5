// Stand-in for the WPF print-queue API (System.Printing), absent from Mono: the print server's
// queues are the printers the system knows (CUPS under Mono).
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;

namespace System.Printing
{
    public enum EnumeratedPrintQueueTypes { Local, Connections }

    public class PrintQueue
    {
        public PrintQueue(string name) { Name = name; FullName = name; }
        public string Name { get; }
        public string FullName { get; }
        public string Description { get; set; }
    }

    public class PrintServer
    {
        public IEnumerable<PrintQueue> GetPrintQueues(EnumeratedPrintQueueTypes[] enumerationFlag) =>
            PrinterSettings.InstalledPrinters.Cast<string>().Select(name => new PrintQueue(name)).ToList();
    }
}
