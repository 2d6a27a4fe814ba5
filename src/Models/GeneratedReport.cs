/*
 * Holds the state of one report job as a change-notifying model. Every setter except Headers
 * stores the value and raises PropertyChanged only when it differs from the current one, so bound
 * views refresh once per real change. Headers is merged by name rather than replaced, and State
 * also announces the derived StateString.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace LocalServiceManager.Models {
    public class GeneratedReport : INotifyPropertyChanged {
        private Header[] headers;
        private DateTime date;
        private Guid id;
        private string reportUri;
        private string type;
        private string reportName;
        private string description;
        private string printerName;
        private GeneratedReport.stateEnum state;
        private string errorMessage;
        
        /// <summary>
        /// Error response recived from line manager.
        /// </summary>
        private string errorDetails;

        public event PropertyChangedEventHandler PropertyChanged;

        public Header[] Headers {
            get { return headers; }
            set {
                // Raises a notification for any non-empty array, even one whose names and values
                // are all already stored, because MergeHeaders returns true whenever it has input
                // to merge.
                if (MergeHeaders(value)) {
                    NotifyPropertyChanged("Headers");
                }
            }
        }

        public DateTime Date {
            get { return date; }
            set {
                if (!DateTime.Equals(date, value)) {
                    date = value;
                    NotifyPropertyChanged("Date");
                }
            }
        }

        public Guid Id {
            get { return id; }
            set {
                // object.Equals boxes both Guids and compares them by value, so assigning the same
                // Guid again raises nothing.
                if (!object.Equals(id, value)) {
                    id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }

        public string ReportUri {
            get { return reportUri; }
            set {
                // The static string.Equals compares ordinally and case-sensitively and treats two
                // nulls as equal, so assigning null over null, or the same text, raises nothing.
                if (!string.Equals(reportUri, value)) {
                    reportUri = value;
                    NotifyPropertyChanged("ReportUri");
                }
            }
        }

        public string Type {
            get { return type; }
            set {
                if (!string.Equals(type, value)) {
                    type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }

        public string ReportName {
            get { return reportName; }
            set {
                if (!string.Equals(reportName, value)) {
                    reportName = value;
                    NotifyPropertyChanged("ReportName");
                }
            }
        }

        public string Description {
            get { return description; }
            set {
                if (!string.Equals(description, value)) {
                    description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        public string PrinterName {
            get { return printerName; }
            set {
                if (!string.Equals(printerName, value)) {
                    printerName = value;
                    NotifyPropertyChanged("PrinterName");
                }
            }
        }

        public stateEnum State {
            get { return state; }
            set {
                if (value != state) {
                    state = value;
                    NotifyPropertyChanged("State");
                    // StateString has no setter and no field of its own, so its listeners learn
                    // about the change only through this second notification.
                    NotifyPropertyChanged("StateString");
                }
            }
        }

        public string StateString {
            get {
                // Yields the enum member name, for example "printing" for stateEnum.printing.
                return state.ToString();
            }
        }

        public string ErrorMessage {
            get { return errorMessage; }
            set {
                if (!string.Equals(errorMessage, value)) {
                    errorMessage = value;
                    NotifyPropertyChanged("ErrorMessage");
                }
            }
        }

        public string ErrorDetails {
            get { return errorDetails; }
            set {
                if (!string.Equals(errorDetails, value)) {
                    errorDetails = value;
                    NotifyPropertyChanged("ErrorDetails");
                }
            }
        }

        private void NotifyPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Upserts headers by name: matching names take the new value, unknown names are appended.
        /// Example: stored [Accept=a], incoming [ACCEPT=b, X=c] gives [Accept=b, X=c], keeping the
        /// stored casing of the name. A null or empty input leaves the headers untouched and
        /// returns false.
        /// </summary>
        private bool MergeHeaders(Header[] newHeaders) {
            bool result = false;
            if ((newHeaders != null) && (newHeaders.Length > 0)) {
                result = true;
                List<Header> ownHeaders;
                if (this.headers != null) {
                    // ToList copies references only, so existing Header objects are updated in
                    // place and anyone holding the old array sees the new values.
                    ownHeaders = this.headers.ToList();
                } else {
                    ownHeaders = new List<Header>();
                }
                foreach (Header newHeader in newHeaders) {
                    Header ownHeader;
                    // The comparison uses the current culture and ignores case; a name repeated
                    // within newHeaders finds the entry added earlier in this loop, so its last
                    // value wins.
                    ownHeader = ownHeaders.FirstOrDefault(h => string.Equals(h.Name, newHeader.Name, StringComparison.CurrentCultureIgnoreCase));
                    if (ownHeader == null) {
                        ownHeader = new Header();
                        ownHeader.Name = newHeader.Name;
                        ownHeaders.Add(ownHeader);
                    }
                    ownHeader.Value = newHeader.Value;
                }

                // A new array is stored after every merge, so the getter returns a different
                // instance each time.
                this.headers = ownHeaders.ToArray();
            }
            return result;
        }

        /// <summary>
        /// Member names become the StateString text, so renaming one changes what listeners and
        /// views display.
        /// </summary>
        public enum stateEnum {
            processing,
            downloading,
            printing,
            printed,
            error
        }

        public GeneratedReport() {
            // Set through the properties, so PropertyChanged is raised, though no handler can be
            // attached inside the constructor yet.
            this.Id = Guid.NewGuid();
            this.Date = DateTime.Now;
        }
    }
}
