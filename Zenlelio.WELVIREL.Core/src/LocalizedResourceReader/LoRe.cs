using System;
using System.Globalization;

using Zenlelio.WELVIREL;
using Zenlelio.WELVIREL.Core;

namespace LocalizedResourceReader
{
    /// <summary>
    /// Zentraler Zugriff auf Textresourcen in der GUI.
    /// </summary>
    public class LoRe
    {
        /// <summary>
        /// Both cultures are read once, in the static constructor; later registry changes take
        /// effect only through the setters.
        /// </summary>
        private static CultureInfo _UICulture;
        private static CultureInfo _ReportCulture;

        static LoRe()
        {
            // The application's own registry setting wins, then the Zenlelio-wide one, then the
            // installed OS UI culture.
            if (!CultureHelper.GetCurrentApplicationRegistryGuiCulture(out _UICulture) &&
                !CultureHelper.GetZenlelioRegistryGuiCulture(out _UICulture))
            {
                _UICulture = CultureInfo.InstalledUICulture;
            }
            
            // Same fallback chain as the GUI culture, but resolved independently, so reports may
            // use a different language than the interface.
            if (!CultureHelper.GetCurrentApplicationRegistryReportCulture(out _ReportCulture) &&
                !CultureHelper.GetZenlelioRegistryReportCulture(out _ReportCulture))
            {
                _ReportCulture = CultureInfo.InstalledUICulture;
            }
        }

        /// <summary>
        /// Zu verwendende Sprache / Ländereinstellungen für GUI
        /// </summary>
        public static CultureInfo UICulture
        {
            get { return _UICulture; }
            // Changing this affects every later GetUIText call process-wide, and no other state is
            // changed.
            set { _UICulture = value; }
        }

        /// <summary>
        /// Zu verwendende Sprache / Ländereinstellungen für Report-Dokumente
        /// </summary>
        public static CultureInfo ReportCulture
        {
            get { return _ReportCulture; }
            set { _ReportCulture = value; }
        }
        
        /// <summary>
        /// Lesen der Zeichenkette von der Resourcendatei.
        /// Die landesspezifischen Einstellungen (Sprache) erfolgen gemäß _UICulture.
        /// </summary>
        /// <param name="type">Klassentyp zum Bestimmen des Ressourcenbasisnamens</param>
        /// <param name="textName">Schlüsselbezeichnung in .resx-Datei</param>
        /// <returns>gefundener Text</returns>
        public static String GetUIText(Type type, String textName)
        {
            // The type selects the resource base name; the culture only selects the satellite
            // language.
            return ResourceHelper.GetString(type, textName, _UICulture);
        }

        /// <summary>
        /// Lesen der Zeichenkette von der Resourcendatei.
        /// Die landesspezifischen Einstellungen (Sprache) erfolgen gemäß _ReportCulture.
        /// </summary>
        /// <param name="type">Klassentyp zum Bestimmen des Ressourcenbasisnamens</param>
        /// <param name="textName">Schlüsselbezeichnung in .resx-Datei</param>
        /// <returns>gefundener Text</returns>
        public static String GetRepText(Type type, String textName)
        {
            return ResourceHelper.GetString(type, textName, _ReportCulture);
        }

        /// <summary>
        /// Lesen der Zeichenkette von der Resourcendatei.
        /// </summary>
        /// <param name="type">Klassentyp zum Bestimmen des Ressourcenbasisnamens</param>
        /// <param name="textName">Schlüsselbezeichnung in .resx-Datei</param>
        /// <param name="cultureInfo">CultureInfo for explicit locale</param>
        /// <returns>gefundener Text</returns>
        public static String GetText(Type type, String textName, CultureInfo cultureInfo)
        {
            // Bypasses both configured cultures, for callers that need a fixed language.
            return ResourceHelper.GetString(type, textName, cultureInfo);
        }

        /// <summary>
        /// Lesen der 2-stelligen Sprachbezeichnung aus der Registry.
        /// Mögliche Rückgabewerte z.B.:
        ///  "de" -> Deutsch
        ///  "en" -> Englisch
        /// </summary>
        /// <param name="setCurrentThread">Current thread language is set to the configured language as a side effect</param>
        /// <returns>Sprachbezeichnung</returns>
        [Obsolete("Use CultureHelper.SetCurrentApplicationThreadLanguage or CultureHelper.GetZenlelioRegistryGuiCulture instead.")]
        public static String GetGUI_LanguageFromReg(Boolean setCurrentThread)
        {
            // Unlike the static constructor, this skips the Zenlelio-wide registry value and falls
            // back to CultureHelper.CurrentCulture.
            CultureInfo cultureInfo;
            if (!CultureHelper.GetCurrentApplicationRegistryGuiCulture(out cultureInfo))
                cultureInfo = CultureHelper.CurrentCulture;

            if (setCurrentThread)
                CultureHelper.SetThreadUILanguage(cultureInfo);

            // Only the two-letter code is returned, so "de-AT" and "de-DE" both yield "de".
            return cultureInfo.TwoLetterISOLanguageName;
        }
    }
}
