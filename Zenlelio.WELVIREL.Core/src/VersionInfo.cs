using System;
using System.Reflection;

namespace Zenlelio.WELVIREL
{
    /// <summary>
    /// Name and version of the running application, taken from the entry assembly, or from this
    /// library when the process has none (for example a test host).
    /// </summary>
    public static class VersionInfo
    {
        private static readonly AssemblyName _Application = (Assembly.GetEntryAssembly() ?? typeof(VersionInfo).Assembly).GetName();

        public static string ApplicationName => _Application.Name;

        /// <summary>
        /// An assembly version always has all four components.
        /// </summary>
        public static Version ApplicationVersion => _Application.Version;
    }
}
