/*
 * Lists the workstation's printers and queues print commands, both through the shared
 * MainForm.PrinterManager. Each action is gated by the print setting. When printing is disabled,
 * GetWorkStationPrinters returns null, and Print only shows a warning.
 */
namespace LocalServiceManager.Controllers
{
    using LocalServiceManager.Models;
    using log4net;
    using System.Collections.Generic;
    using System.Web.Http;
    using System.Windows.Forms;

    public class PrintersController : ApiController
    {
        private static readonly ILog log = LogManager.GetLogger("PrintersController");

        [HttpPost, ActionName("GetWorkStationPrinters")]
        public IEnumerable<Printer> GetWorkStationPrinters()
        {
            if (MainForm.SettingsManager.appSettings.IsPrintEnabled)
            {
                // The result comes straight from the shared PrinterManager; this controller keeps
                // no copy.
                return MainForm.PrinterManager.GetAllPrinters();
            }
            MessageBox.Show("Printing is not enabled. Please, check your settings.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return null;
        }

        [HttpPost, ActionName("Print")]
        public void Print(PrintRequestContainer requestContainer)
        {
            if (MainForm.SettingsManager.appSettings.IsPrintEnabled)
            {
                // The commands are handed to the shared manager and nothing is returned to the
                // caller.
                MainForm.PrinterManager.AddToPrinter(requestContainer.Commands);
            }
            else
            {
                // Of the disabled paths in these controllers, only this one also writes a log
                // warning.
                log.Warn("Stampa non abilitata");
                MessageBox.Show("Printing is not enabled. Please, check your settings.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
