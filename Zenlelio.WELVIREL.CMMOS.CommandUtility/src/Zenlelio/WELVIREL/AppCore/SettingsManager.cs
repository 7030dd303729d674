using System;
using System.IO;

namespace Zenlelio.WELVIREL.AppCore
{
    /// <summary>
    /// Application settings, one instance per process.
    /// </summary>
    public class SettingsManager
    {
        private static readonly SettingsManager _Instance = new SettingsManager();

        private SettingsManager()
        {
            LoggingDirectory = new DirectoryInfo(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zenlelio", "WELVIREL", "Logging"));
        }

        public static SettingsManager Instance
        {
            get { return _Instance; }
        }

        /// <summary>
        /// Directory that log files and other diagnostic output are written to.
        /// </summary>
        public DirectoryInfo LoggingDirectory { get; private set; }
    }
}
