/*
 * Describes one printer tray by identifier and readable description.
 */
namespace LocalServiceManager.Models
{
    public class PrinterTray
    {
        public string Id
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }
    }
}
