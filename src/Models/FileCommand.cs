/*
 * Carries one file to save: its name within the output folder and its text content.
 */
namespace LocalServiceManager.Models
{
    public class FileCommand
    {
        public string FileName
        {
            get;
            set;
        }

        public string FileContent
        {
            get;
            set;
        }
    }
}
