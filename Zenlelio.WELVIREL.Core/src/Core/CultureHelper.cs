/*
 * Works out which culture the application uses for its GUI and for its reports, using per-user
 * registry values and applying the GUI culture to threads. Every registry read goes through
 * GetApplicationRegistryCulture and every write goes through SetApplicationRegistryCulture. The
 * per-product key is Software\Zenlelio\ followed by Application.ProductName, and a shared Language
 * key sits beside it. The GetCurrentApplication*Culture methods try the per-product value first,
 * then the shared value, then the installed UI culture. SetCurrentApplicationThreadLanguage chains
 * these and passes the results to LocalizedResourceReader.LoRe.
 * ScanForApplicationSupportedLanguages separately finds cultures from satellite resource folders.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Reflection;
using System.Threading;
using System.Resources;
using System.Collections;
using System.IO;


namespace Zenlelio.WELVIREL.Core
{
    public sealed class CultureHelper
    {
        /// <summary>
        /// This is a deferred iterator, so a missing startupPath throws only when enumeration
        /// starts. A culture is yielded for each immediate subfolder that holds exactly one file
        /// named after this assembly plus ".resources.dll". A folder whose name is not a valid
        /// culture name is skipped.
        /// </summary>
        public static IEnumerable<CultureInfo> ScanForApplicationSupportedLanguages(string startupPath)
        {
            DirectoryInfo _Directory = new DirectoryInfo(startupPath);
            DirectoryInfo[] _SubDirs = _Directory.GetDirectories("*", SearchOption.TopDirectoryOnly);
            // AssemblyInitHelpClass is nested in this class, so its assembly is this one. For an
            // assembly named Core, the search pattern becomes Core.resources.dll.
            StringBuilder _OutputDLLName = new StringBuilder(Assembly.GetAssembly(new AssemblyInitHelpClass().GetType()).GetName().Name);
            _OutputDLLName.Append(".resources.dll");
            foreach (DirectoryInfo _SubDir in _SubDirs)
            {
                FileInfo[] _SubDirFiles = _SubDir.GetFiles(_OutputDLLName.ToString());
                if (_SubDirFiles.Length == 1)
                {
                    CultureInfo _CI = null;
                    try
                    {
                        // CreateSpecificCulture also accepts a neutral name and returns a specific
                        // culture for it, so a folder named with only a language still yields a
                        // culture.
                        _CI = CultureInfo.CreateSpecificCulture(_SubDir.Name);
                    }
                    catch (ArgumentException)
                    {
                        _CI = null;
                    }
                    if (_CI != null)
                        yield return _CI;
                }
            }
        }
        public static CultureInfo CurrentCulture
        {
            get
            {
                // Returns the process-wide default once SetThreadUILanguage has set it. Until then
                // it falls back to the calling thread's culture.
                return CultureInfo.DefaultThreadCurrentCulture ?? Thread.CurrentThread.CurrentCulture;
            }
        }

        /// <summary>
        /// The GUI and REPORT value names are used under both the shared Language key and the
        /// per-product key.
        /// </summary>
        static string _ZenlelioLangRegKey = @"Software\Zenlelio\Language";
        static string _UIRegEntryName = "GUI";
        static string _ReportEntryName = "REPORT";
        static string _BaseZenlelioSoftwareRegPath = @"Software\Zenlelio\";

        /// <summary>
        /// Returns true only when the value exists and parses. A missing value gives false with
        /// InvariantCulture, and so does any exception, such as an unknown culture name.
        /// CreateSubKey creates the key if it is absent, so even a read leaves the key in place.
        /// </summary>
        private static bool GetApplicationRegistryCulture(string applicationRegistrySection, string cultureKey, out CultureInfo cultureInfo)
        {
            cultureInfo = CultureInfo.InvariantCulture;
            bool _Result = false;
            try
            {
                using (RegistryKey _RegKey = Registry.CurrentUser.CreateSubKey(applicationRegistrySection))
                {
                    if (_RegKey != null)
                    {
                        if (_RegKey.GetValue(cultureKey) != null)
                        {
                            var _RegKeyValue = _RegKey.GetValue(cultureKey).ToString();
                            // The names zh-CHS and zh-CHT are matched case-insensitively and
                            // mapped to zh-Hans and zh-Hant before the culture is created.
                            switch (_RegKeyValue.ToUpper())
                            {
                                case "ZH-CHS":
                                    _RegKeyValue = "zh-Hans";
                                    break;
                                case "ZH-CHT":
                                    _RegKeyValue = "zh-Hant";
                                    break;
                                default: break;
                            }
                            // "iv" is the invariant culture's two-letter name, which the setter
                            // writes for InvariantCulture. It keeps InvariantCulture but still
                            // counts as found.
                            if (_RegKeyValue != "iv")
                                cultureInfo = CultureInfo.CreateSpecificCulture(_RegKeyValue);
                            _Result = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                cultureInfo = CultureInfo.InvariantCulture;
                _Result = false;
            }
            return _Result;
        }

        public static bool GetCurrentApplicationRegistryGuiCulture(out CultureInfo cultureInfo)
        {
            return GetApplicationRegistryCulture(_BaseZenlelioSoftwareRegPath + System.Windows.Forms.Application.ProductName, CultureHelper._UIRegEntryName, out cultureInfo);
        }

        public static bool GetCurrentApplicationRegistryReportCulture(out CultureInfo cultureInfo)
        {
            return GetApplicationRegistryCulture(_BaseZenlelioSoftwareRegPath + System.Windows.Forms.Application.ProductName, CultureHelper._ReportEntryName, out cultureInfo);
        }

        public static bool GetZenlelioRegistryGuiCulture(out CultureInfo cultureInfo)
        {
            return GetApplicationRegistryCulture(CultureHelper._ZenlelioLangRegKey, CultureHelper._UIRegEntryName, out cultureInfo);
        }

        public static bool GetZenlelioRegistryReportCulture(out CultureInfo cultureInfo)
        {
            return GetApplicationRegistryCulture(CultureHelper._ZenlelioLangRegKey, CultureHelper._ReportEntryName, out cultureInfo);
        }

        /// <summary>
        /// When a per-product value exists, it wins, and it is copied to the shared key only if
        /// updateZenlelioRegistryEntry is true. Otherwise the shared value, or else
        /// InstalledUICulture, is used and written to the per-product key, so the next call finds
        /// it there.
        /// </summary>
        public static CultureInfo GetCurrentApplicationGuiCulture(bool updateZenlelioRegistryEntry)
        {
            CultureInfo _applicationGUICulture = null;

            if (CultureHelper.GetCurrentApplicationRegistryGuiCulture(out _applicationGUICulture))
            {
                if (updateZenlelioRegistryEntry)
                    CultureHelper.SetZenlelioRegistryGuiCulture(_applicationGUICulture);
            }
            else
            {
                if (!CultureHelper.GetZenlelioRegistryGuiCulture(out _applicationGUICulture))
                    _applicationGUICulture = System.Globalization.CultureInfo.InstalledUICulture;
                CultureHelper.SetCurrentApplicationRegistryGuiCulture(_applicationGUICulture);
            }

            return _applicationGUICulture;
        }

        /// <summary>
        /// Same resolution order as the GUI culture, but using the REPORT value name.
        /// </summary>
        public static CultureInfo GetCurrentApplicationReportCulture(bool updateZenlelioRegistryEntry)
        {
            CultureInfo _applicationReportCulture = null;

            if (CultureHelper.GetCurrentApplicationRegistryReportCulture(out _applicationReportCulture))
            {
                if (updateZenlelioRegistryEntry)
                    CultureHelper.SetZenlelioRegistryReportCulture(_applicationReportCulture);
            }
            else
            {
                if (!CultureHelper.GetZenlelioRegistryReportCulture(out _applicationReportCulture))
                    _applicationReportCulture = System.Globalization.CultureInfo.InstalledUICulture;
                CultureHelper.SetCurrentApplicationRegistryReportCulture(_applicationReportCulture);
            }

            return _applicationReportCulture;
        }

        /// <summary>
        /// Chinese cultures are stored by full name, for example zh-Hans, because the two-letter
        /// "zh" cannot tell the scripts apart. Other cultures store only the two-letter language,
        /// so de-DE is written as "de" and reads back as a specific culture for "de". The "zh-"
        /// test is case-sensitive, and registry errors are not caught here.
        /// </summary>
        private static void SetApplicationRegistryCulture(string applicationRegistrySection, string cultureKey, CultureInfo cultureInfo)
        {
            using (RegistryKey _RegKey = Registry.CurrentUser.CreateSubKey(applicationRegistrySection))
            {
                if (_RegKey != null)
                {
                    if (cultureInfo.Name.Contains("zh-"))
                        _RegKey.SetValue(cultureKey, cultureInfo.Name);
                    else
                        _RegKey.SetValue(cultureKey, cultureInfo.TwoLetterISOLanguageName);
                }
            }
        }

        public static void SetZenlelioRegistryGuiCulture(CultureInfo cultureInfo)
        {
            // An invariant culture is never written to the shared key, so a per-product "iv" does
            // not overwrite it. The per-product setters have no such check.
            if (cultureInfo.Name != CultureInfo.InvariantCulture.Name)
                CultureHelper.SetApplicationRegistryCulture(CultureHelper._ZenlelioLangRegKey, CultureHelper._UIRegEntryName, cultureInfo);
        }

        public static void SetZenlelioRegistryReportCulture(CultureInfo cultureInfo)
        {
            if (cultureInfo.Name != CultureInfo.InvariantCulture.Name)
                CultureHelper.SetApplicationRegistryCulture(CultureHelper._ZenlelioLangRegKey, CultureHelper._ReportEntryName, cultureInfo);
        }

        public static void SetCurrentApplicationRegistryGuiCulture(CultureInfo cultureInfo)
        {
            CultureHelper.SetApplicationRegistryCulture(CultureHelper._BaseZenlelioSoftwareRegPath + System.Windows.Forms.Application.ProductName, CultureHelper._UIRegEntryName, cultureInfo);
        }

        public static void SetCurrentApplicationRegistryReportCulture(CultureInfo cultureInfo)
        {
            CultureHelper.SetApplicationRegistryCulture(CultureHelper._BaseZenlelioSoftwareRegPath + System.Windows.Forms.Application.ProductName, CultureHelper._ReportEntryName, cultureInfo);
        }

        /// <summary>
        /// Sets both the formatting culture and the UI culture, for the current thread and as the
        /// default for new threads. After this call, CurrentCulture returns newCulture.
        /// </summary>
        public static void SetThreadUILanguage(CultureInfo newCulture)
        {
            System.Globalization.CultureInfo.CurrentCulture = newCulture;
            System.Globalization.CultureInfo.CurrentUICulture = newCulture;
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = newCulture;
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = newCulture;
        }

        /// <summary>
        /// The GUI culture is resolved and applied to threads before the report culture is
        /// resolved. Either step may write registry values. The report culture goes only to LoRe
        /// and is not applied to any thread.
        /// </summary>
        public static void SetCurrentApplicationThreadLanguage(bool updateZenlelioRegistryEntry)
        {
            System.Globalization.CultureInfo _applicationCulture = CultureHelper.GetCurrentApplicationGuiCulture(updateZenlelioRegistryEntry);
            CultureHelper.SetThreadUILanguage(_applicationCulture);
            LocalizedResourceReader.LoRe.UICulture = _applicationCulture;
            LocalizedResourceReader.LoRe.ReportCulture = CultureHelper.GetCurrentApplicationReportCulture(updateZenlelioRegistryEntry);
        }

        /// <summary>
        /// Exists only to give ScanForApplicationSupportedLanguages a type from which to reach this
        /// assembly.
        /// </summary>
        internal class AssemblyInitHelpClass
        {
            internal AssemblyInitHelpClass()
            {
            }
        }

    }
}
