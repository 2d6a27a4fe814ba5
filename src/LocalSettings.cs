/*
 * Groups every per-station settings section into one object saved as a single XML file. The
 * isAllUser flag picks the file: common application data when true, the user's own application
 * data when false, so different users can hold different copies. ReadConfiguration creates the
 * file with defaults when it is missing and then loads it. WriteConfiguration overwrites the file
 * chosen by the same flag.
 */
using PrescriptionHelper;
using System.Xml.Serialization;
using System.IO;
using System;

namespace LocalServiceManager
{
    [Serializable]
    public class LocalSettings
    {
        public PrintSettings printSettings { get; set; }

        public FingerprintSettings fingerprintSettings { get; set; }

        public ScannerSettings scannerSettings { get; set; }
        
        public SignSettings signSettings { get; set; }

        public SissSettings sissSettings { get; set; }

        public GraphometricSettings graphometricSettings { get; set; }

        public AdvancedSettings advancedSettings { get; set; }

        private static string filePath(bool isAllUser)
        {
            if (isAllUser)
                return Path.Combine(Helpers.GetCommonApplicationDataPath(), "LocalServiceLocalSettings.xml");
            else
            return Path.Combine(Helpers.GetApplicationDataPath(), "LocalServiceLocalSettings.xml");
        }


        /// <summary>
        /// Every section is created here, so a default file written by ReadConfiguration contains
        /// all seven sections, each with its own defaults.
        /// </summary>
        public LocalSettings()
        {

            printSettings = new PrintSettings();
            fingerprintSettings = new FingerprintSettings();
            scannerSettings = new ScannerSettings();
            signSettings = new SignSettings();
            sissSettings = new SissSettings();
            graphometricSettings = new GraphometricSettings();
            advancedSettings = new AdvancedSettings();


        }

        public static LocalSettings ReadConfiguration(bool isAllUser)
        {
            string filePathTemp = LocalSettings.filePath(isAllUser);

            if (File.Exists(filePathTemp))
            {
                return Helpers.Deserialize<LocalSettings>(filePathTemp);
            }
            else
            {
                Helpers.Serialize<LocalSettings>(new LocalSettings(), filePathTemp);
                return Helpers.Deserialize<LocalSettings>(filePathTemp);
            }
        }

        /// <summary>
        /// Callers must pass the same isAllUser value they read with. Otherwise the changes land in
        /// the other file, and a later read of the first file ignores them.
        /// </summary>
        public static void WriteConfiguration(bool isAllUser, LocalSettings localSettings)
        {
            Helpers.Serialize<LocalSettings>(localSettings, LocalSettings.filePath(isAllUser));
        }
    }
}
