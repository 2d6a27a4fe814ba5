/*
 * Serializable settings holding the folder where SaveFile writes incoming files.
 */
using System;

namespace LocalServiceManager
{
    [Serializable]
    public class SaveFileSettings
    {
        public string OutputFolder
        {
            get;
            set;
        }
    }
}
