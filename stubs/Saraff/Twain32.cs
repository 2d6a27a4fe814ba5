// Stand-in for the Saraff.Twain library and a TWAIN scanner: one source, "Stand-in scanner",
// present while the environment variable LSM_SCANNER_IMAGE names an image file; Acquire() loads
// that file as the scanned page.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace Saraff.Twain
{
    public enum TwLanguage { ENGLISH = 2, ITALIAN = 16 }

    public enum TwCountry { ITALY = 39, USA = 1 }

    public class Twain32 : Component
    {
        public const string SourceName = "Stand-in scanner";

        [Flags]
        public enum TwainStateFlag { DSMOpen = 0x1, DSOpen = 0x2, DSEnabled = 0x4, DSReady = 0x8 }

        public class TwainStateEventArgs : EventArgs
        {
            public TwainStateEventArgs(TwainStateFlag state) { TwainState = state; }
            public TwainStateFlag TwainState { get; }
        }

        private readonly List<Image> images = new List<Image>();
        private int sourceIndex = -1;
        private TwainStateFlag state;

        public event EventHandler AcquireCompleted;
        public event EventHandler<TwainStateEventArgs> TwainStateChanged;

        /// <summary>
        /// ShowUI, Language and Country are stored but never read in this stub. In Saraff.Twain,
        /// ShowUI decides whether the scanner's own dialog appears during Acquire.
        /// </summary>
        public bool ShowUI { get; set; }
        public TwLanguage Language { get; set; }
        public TwCountry Country { get; set; }

        private static string ImageFile => Environment.GetEnvironmentVariable("LSM_SCANNER_IMAGE");

        public int SourcesCount => (state & TwainStateFlag.DSMOpen) != 0 && File.Exists(ImageFile) ? 1 : 0;

        public int SourceIndex
        {
            get => sourceIndex;
            set
            {
                if (value < 0 || value >= SourcesCount)
                    throw new ArgumentOutOfRangeException(nameof(SourceIndex), "No TWAIN source at this index.");
                sourceIndex = value;
            }
        }

        public int ImageCount => images.Count;

        public void OpenDSM() { SetState(state | TwainStateFlag.DSMOpen); }

        public string GetSourceProductName(int index)
        {
            if (index < 0 || index >= SourcesCount)
                throw new ArgumentOutOfRangeException(nameof(index));
            return SourceName;
        }

        public void CloseDataSource() { SetState(state & TwainStateFlag.DSMOpen); }

        /// <summary>Scans one page: the source is enabled, the page transferred, then disabled.</summary>
        public void Acquire()
        {
            if (sourceIndex < 0 || sourceIndex >= SourcesCount)
                throw new InvalidOperationException("No TWAIN source selected.");
            images.Clear();
            SetState(state | TwainStateFlag.DSOpen | TwainStateFlag.DSEnabled);
            using (var file = Image.FromFile(ImageFile))
                images.Add(new Bitmap(file));
            AcquireCompleted?.Invoke(this, EventArgs.Empty);
            SetState(state & ~TwainStateFlag.DSEnabled);
        }

        public Image GetImage(int index) => images[index];

        private void SetState(TwainStateFlag newState)
        {
            state = newState;
            TwainStateChanged?.Invoke(this, new TwainStateEventArgs(state));
        }

        protected override void Dispose(bool disposing)
        {
            state = 0;
            base.Dispose(disposing);
        }
    }
}
