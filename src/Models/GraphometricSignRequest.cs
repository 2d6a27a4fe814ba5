/*
 * Request for graphometric signing: the file name, upload address, number of signatures to acquire
 * and extra headers.
 */
namespace LocalServiceManager.Models
{
    public class GraphometricSignRequest
    {
        public string FileName
        {
            get;
            set;
        }

        public string UploadUri
        {
            get;
            set;
        }

        public int SignToAcquireCount
        {
            get;
            set;
        }

        public Header[] Headers
        {
            get;
            set;
        }
    }
}
