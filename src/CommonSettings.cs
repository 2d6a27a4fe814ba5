/*
 * Machine-wide options kept in one XML file under common application data. ReadConfiguration loads
 * the file, first creating it with the constructor defaults (all users on, update manager off) if
 * it is missing. WriteConfiguration overwrites the file with the given object.
 */
using System.Xml.Serialization;
using System.IO;

namespace LocalServiceManager
{
    [System.Serializable]
    public class CommonSettings
    {
        #region properties
        public bool AllUsers { get; set; }

        public bool EnableUpdateManager { get; set; }

        private static string filePath
        {
            get
            {
                return Path.Combine(Helpers.GetCommonApplicationDataPath(), "LocalServiceCommonSettings.xml");
            }
        }
        #endregion
        public CommonSettings()
        {
            AllUsers = true;
            EnableUpdateManager = false;
        }


        public static CommonSettings ReadConfiguration()
        {
          if (File.Exists(filePath))
          {
            return Helpers.Deserialize<CommonSettings>(CommonSettings.filePath);
          }
          else
          {
            // A missing file is written with defaults and then read back, so later calls find it
            // and load it normally.
            Helpers.Serialize<CommonSettings>(new CommonSettings(), CommonSettings.filePath);
            return Helpers.Deserialize<CommonSettings>(CommonSettings.filePath);
          }
        }

        public static void WriteConfiguration(CommonSettings commonSettings)
        {
            Helpers.Serialize<CommonSettings>(commonSettings, CommonSettings.filePath);
        }
    }
}
