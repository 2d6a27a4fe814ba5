/*
 * Describes one report job: which of two command kinds to run, the CommandUrl with its
 * description, the PrinterName, DocumentType, ReportName and the Headers to send.
 */
using System.Xml.Serialization;

namespace LocalServiceManager.Models
{
    public class ReportCommand
    {
        public enum CommandType
        {
            InvokeUrlAndPrint,
            PrintUrl
        }

        public CommandType Type { get; set; }

        public string CommandUrl { get; set; }

        public string CommandDescription { get; set; }

        // Stampante su cui effettuare la stampa
        public string PrinterName { get; set; }

        public string DocumentType { get; set; }

        public string ReportName { get; set; }

        public Header[] Headers { get; set; }

        /// <summary>
        /// A new command starts as InvokeUrlAndPrint, so PrintUrl has to be set explicitly.
        /// </summary>
        public ReportCommand ()
        {
            Type = CommandType.InvokeUrlAndPrint;
        }
    }
}
