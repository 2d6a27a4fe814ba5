/*
 * Graphometric signature device options. A new instance marks the device as a tablet PC with model
 * 0, leaves Reader null, and leaves every position and size field in the region at 0.
 */
using System;

namespace LocalServiceManager
{
    [Serializable]
    public class GraphometricSettings
    {
        public string Reader { get; set; }

        public bool IsTabletPC { get; set; }

        public int Model { get; set; }
        
        #region SetblockedAreaSettings disabled
        public int PosX { get; set; }

        public int PosY { get; set; }

        public int Page { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int GapX { get; set; }

        public int GapY { get; set; }
        #endregion

        public GraphometricSettings()
        {
            IsTabletPC = true;
            Model = 0;
        }
    }
}
