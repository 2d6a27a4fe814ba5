/*
 * Scanner product name that ScanForm looks for among TWAIN sources; null by default.
 */
using System;

namespace LocalServiceManager
{
    [Serializable]
    public class ScannerSettings
    {
        public string DefaultScanner { get; set; }
    }
}
