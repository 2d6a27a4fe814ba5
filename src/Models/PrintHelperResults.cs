
/*
 * Data holders for a printer entry and for a batch of report commands.
 */
namespace LocalServiceManager.Models {
    public class Printer {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public class PrintRequestContainer {
        public ReportCommand[] Commands { get; set; }
    }
}
