/*
 * Looks up print queues on the local print server, both local and connected printers, and finds
 * one by its full name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Printing;

namespace LocalServiceManager
{
    public static class PrintersHelper
    {
        public static IEnumerable<PrintQueue> GetPrintersQueue()
        {
            EnumeratedPrintQueueTypes[] enumerationFlags = { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections };
            PrintServer ps = new PrintServer();
            return ps.GetPrintQueues(enumerationFlags);
        }

        public static PrintQueue GetPrinterQueueByName(string printerName)
        {
            // Names are compared ignoring case; when no queue matches, FirstOrDefault returns
            // null.
            return GetPrintersQueue().Where(q => string.Equals(q.FullName, printerName, System.StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }
    }
}
