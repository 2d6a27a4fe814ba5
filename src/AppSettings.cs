/*
 * Feature switches and report types read from an XML file through Helpers. ReadConfiguration uses
 * the copy beside the program first and falls back to the copy under common application data. When
 * neither exists, it writes defaults to the common data path and reads that file back. The
 * constructor's values are those defaults: every feature enabled and no report types.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LocalServiceManager
{
    [Serializable]
    public class AppSettings
    {
        #region properties
        public bool IsPrintEnabled { get; set; }

        public bool IsPhotoEnabled { get; set; }

        public bool IsDigitalSignEnabled { get; set; }

        public bool IsScanEnabled { get; set; }

        public bool IsFingerprintEnabled { get; set; }

        public bool IsGraphometricSignEnabled { get; set; }

        public bool IsSISSEnabled { get; set; }
        public bool IsSISSWAYEnabled { get; set; }
        /// <summary>
        /// Key and name pairs; empty by default, so a newly created file lists no report types.
        /// </summary>
        public List<CD> ReportTypes { get; set; }

        private static string filePathProgramData {
          get
          {
            return Path.Combine(Helpers.GetCommonApplicationDataPath(), "LocalServiceAppSettings.xml");
          }
        }

        private static string filePathBin
        {
          get
          {
            return Path.Combine(Helpers.GetBasePath(), "LocalServiceAppSettings.xml");
          }
        }
        #endregion
        public AppSettings()
        {
            IsPrintEnabled = true;
            IsPhotoEnabled = true;
            IsFingerprintEnabled = true;
            IsScanEnabled = true;
            IsDigitalSignEnabled = true;
            IsGraphometricSignEnabled = true;
            IsSISSEnabled = true;
            IsSISSWAYEnabled = true;
            ReportTypes = new List<CD>();
        }

        public static AppSettings ReadConfiguration()
        {
          // The copy beside the program wins even when a common data copy also exists.
          if (File.Exists(AppSettings.filePathBin))
          {
            return Helpers.Deserialize<AppSettings>(AppSettings.filePathBin);
          }
          else if (File.Exists(AppSettings.filePathProgramData))
          {
            return Helpers.Deserialize<AppSettings>(AppSettings.filePathProgramData);
          }
          else
          {
            // Defaults go only to the common data path, and the object returned is the one read
            // back from that file, not the instance just created.
            Helpers.Serialize<AppSettings>(new AppSettings(), AppSettings.filePathProgramData);
            return Helpers.Deserialize<AppSettings>(AppSettings.filePathProgramData);
          }
        }


    }
}
