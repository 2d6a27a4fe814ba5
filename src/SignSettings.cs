/*
 * Visible signature options: whether the signature is shown, its position, size and page, which
 * details the Flag properties include, and a reason text. No constructor sets values, so the
 * defaults are false, 0 and null.
 */
namespace LocalServiceManager
{
    [System.Serializable]
    public class SignSettings
    {
        public bool SignVisible { get; set; }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public bool FlagCF { get; set; }

        public bool FlagCN { get; set; }

        public bool FlagEMail { get; set; }

        public bool FlagIssue { get; set; }

        public bool FlagReportId { get; set; }

        public bool FlagRole { get; set; }

        public bool FlagTime { get; set; }

        public bool FlagValid { get; set; }

        public int Page { get; set; }

        public string Reason { get; set; }
    }
}
