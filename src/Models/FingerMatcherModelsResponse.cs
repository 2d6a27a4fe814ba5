/*
 * Plain data carriers for a fingerprint match outcome; the registration result inherits those
 * fields and adds a list of template entries, each a string plus an integer G.
 */
using System.Collections.Generic;

namespace LocalServiceManager.Models {
    public class FingerMatchResponse {
        public bool CancelByUser { get; set; }
        public string OwnerId { get; set; }
        public string Owner { get; set; }
        public int Score { get; set; }
        public string FingerId { get; set; }
    }

    public class RegisterFingersResponse : FingerMatchResponse {
        public List<FingerTemplate> Templates { get; set; }
        public RegisterFingersResponse() {
            // Created empty so callers can Add without a null check.
            Templates = new List<FingerTemplate>();
        }
        public class FingerTemplate {
            public string Template { get; set; }
            public int G { get; set; }
        }
    }
}
