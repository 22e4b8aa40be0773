/*
 * Reads and writes program settings kept in Windows INI files, through the kernel32 profile-string
 * functions. The file paths form a chain. The engine folder comes from the entry assembly's
 * location, the year's ProPrd file sits in that folder, and that file's [SKU] INIFile entry names
 * the current-year INI that many of the properties read from. Resolved paths and some folders are
 * cached in static fields after their first successful lookup. When isThrdPrty is true, many
 * properties skip the files and return built-in values. GetValue returns null for a missing or
 * blank entry, and each property turns that null into its own default.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Globalization;

namespace Intuit.Applications.ProSeries.UtilsIni
{
    public static class INI
    {
        #region PUBLIC CONSTANTS
        /// <summary>
        /// Buffer capacity, in characters, for profile reads here and in callers of GetString
        /// elsewhere. The Win32 reader truncates longer stored values to fit.
        /// </summary>
        public const int kMaxStringLength = 255;
        /// <summary>
        /// Section names used in the INI files. They are public so that callers can address the
        /// same sections through GetValue and WriteValue.
        /// </summary>
        public const string kSecOnline = "OnLine";
        public const string kSecUpdates = "Updates";
        public const string kSecNetworking = "Networking";
        public const string kSecUninstallInfo = "UninstallInfo";
        public const string kSecGlobalOptions = "GlobalOptions";
        public const string kSecEFiling = "EFiling";
        public const string kSecEngineOptions = "EngineOptions";
        public const string kSecDebug = "Debug";
        public const string kSecPrintDialogs = "PrintDialogs";
        public const string kSecPreferences = "Preferences";
        public const string kSecCriticalAlerts = "CriticalAlerts";
        public const string kSecInstallInfo = "Install";
        #endregion

        #region PRIVATE CONSTANTS
        /// <summary>
        /// Key names within those sections, plus the file names of INI files kept in the
        /// common-files folder.
        /// </summary>
        private const string ADMIN_KEY = "Admin";
        private const string _Key_CurrYearDirectory = "CurrYearDirectory";
        private const string _KeyWorkStationName = "WorkStationName";
        private const string _KeyDataDepotPath = "DataDepot";
        private const string _KeyWorkStationID = "WorkStationID";
        private const string _KeyTelemtryClsUrl = "TelemetryClsUrl";
        private const string _KeyESignatureWidgetUrl = "ESignatureWidgetUrl";
        private const string _KeyESignatureWebRequestUrl = "ESignatureWebRequestUrl";
        private const string _KeyESigDir = "ESigDir";
        private const string _KeyEventBusUrl = "EventBusUrl";
        private const string HOMEBASE_KEY = "HomeBaseDir";
        private const string HARDWARE_COLLECTED_KEY = "HardwareCollected";
        private const string CONVERSIONDIR_KEY = "ConversionDirectory";
        private const string COMMONFILES_KEY = "CommonFiles";
        private const string PDFFILEDIRECTORY_KEY = "PDFFileDirectory";
        private const string SIGNATUREPADDEBUG_KEY = "SignaturePadDebug";
        private const string HOMEBASEFILTERMODE_KEY = "HomeBaseFilterMode";
        private const string FORMPATH_KEY = "FormPath1";
        private const string EFILE_INI = "EFile.ini";
        private const string BANKPRODUCT_INI = "BankProd.ini";
        private const string OLAC_INI = "Olac.ini";
        private const string BGUpdaterTaskCountKey = "BGUpdaterTaskCount";
        private const string ExperimentationUrlKey = "ExperimentationUrl";
        private const string Use64BitEmailClient_Key = "Use64BitEmailClient";
        private const string OINPSurveyShownOldKey = "OINPSurveyShown_Old";
        private const string OINPSurveyShownNewKey = "OINPSurveyShown_New";
        private const string OINPReadNumKey = "OINPReadNum";
        private const string ShouldShowPRSSurveyKey = "ShouldShowPRSSurvey";
        private const string InstallDateKey = "InstallDate";
        private const string LastDateCheckedKey = "LastDateChecked";
        private const string ClosestFilingDeadlineDateKey = "ClosestFilingDeadlineDate";
        private const string OverrideTaxYearKey = "OverrideTaxYear";
        #endregion

        #region STATIC IMPLEMENTATION
        /// <summary>
        /// Win32 profile writer. It stores key=val under [section] in filePath, creating the file
        /// or section when needed; a null val removes the key.
        /// </summary>
        [DllImport("kernel32")]
        internal static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// Win32 profile reader. It copies the stored value, or defval when the key or section is
        /// absent, into val, writing at most size characters including the terminator.
        /// </summary>
        [DllImport("kernel32")]
        internal static extern long GetPrivateProfileString(string section, string key, string defval, StringBuilder val, int size, string filePath);

        /// <summary>
        /// File name of the product list INI, built from the two-digit year (ProPrdList21.ini for
        /// "21") and cached after the first call.
        /// </summary>
        private static string ProPrdListFileName {
            get {
                if (_ProPrdListFileName == null)
                { _ProPrdListFileName = String.Format("ProPrdList{0}.ini", TaxYearShort); }

                return _ProPrdListFileName;
            }
        }
        /// <summary>
        /// Full path of ProPrd{year}.ini in the engine folder, cached on first use. If EngineFolder
        /// is null, Path.Combine throws and the exception reaches the caller, which is why
        /// CurrentYearINI and Flavor read inside try blocks.
        /// </summary>
        private static string ProPrdFile {
            get {
                if (_ProPrdFile == null)
                { _ProPrdFile = Path.Combine(EngineFolder, String.Format("ProPrd{0}.ini", TaxYearShort)); }

                return _ProPrdFile;
            }
        }

        /// <summary>
        /// Path of the product list INI beside the executable, cached once built. If building it
        /// throws, third-party mode returns a fixed message text. Otherwise a message box is shown
        /// and null is returned. Nothing is cached on failure, so the next call tries again.
        /// </summary>
        public static string CYProPrdListINI {
            get {

                //IF we already have the value we are looking for, return it 
                if (_CYProPrdListINI != null)
                { return _CYProPrdListINI; }

                try
                {
                    return _CYProPrdListINI = Path.Combine(EngineFolder, ProPrdListFileName);
                }
                catch
                {
                    if (isThrdPrty) return "CYPRoPrdList dne. Third Party is on.";
                    else System.Windows.Forms.MessageBox.Show("ProSeries got an error when trying to look up a program setting. You should try reinstalling ProSeries before continuing.");
                }
                return null;
            }
        }
        /// <summary>
        /// Path of the current-year settings INI, named by [SKU] INIFile in the ProPrd file. If
        /// that entry is missing, GetValue returns null and Path.Combine throws. The catch then
        /// returns the bare file name ProWin{year}.INI in third-party mode, for example
        /// ProWin21.INI. Otherwise it shows a message box and returns null. Only success is cached,
        /// so a failing lookup repeats on every access.
        /// </summary>
        public static string CurrentYearINI {
            get {
                //IF we already have the value we are looking for, return it 
                if (_CYINI != null)
                { return _CYINI; }

                try
                {
                    return _CYINI = Path.Combine(EngineFolder, GetValue(ProPrdFile, "SKU", "INIFile"));
                }
                catch
                {
                    if (isThrdPrty) return String.Format("ProWin{0}.INI", TaxYearShort);
                    else System.Windows.Forms.MessageBox.Show("ProSeries got an error when trying to look up a program setting. You should try reinstalling ProSeries before continuing.");
                }
                return null;
            }
        }

        /// <summary>
        /// Product variant, decided by the [SKU] ID entry of the ProPrd file. Unknown covers both
        /// an unrecognised ID and a failed lookup.
        /// </summary>
        public enum ProSeriesFlavor
        {
            Core,
            Basic,
            Unknown
        };

        /// <summary>
        /// Value of [Preferences] Admin in the current-year INI, or null when that entry is missing
        /// or blank.
        /// </summary>
        public static string Admin {
            get {
                return GetValue(CurrentYearINI, kSecPreferences, ADMIN_KEY);
            }
        }

        /// <summary>
        /// Third-party mode reports Core. Otherwise an ID of "ProSeries" maps to Core and
        /// "ProSimple" maps to Basic, and any other ID, including a missing one, gives Unknown. An
        /// exception while reading shows a message box and also gives Unknown. The ID is read from
        /// the file a second time for the second comparison.
        /// </summary>
        public static ProSeriesFlavor Flavor {
            get {
                if (isThrdPrty)
                    return ProSeriesFlavor.Core;

                if (_Flavor != ProSeriesFlavor.Unknown)
                { return _Flavor; }

                try
                {
                    // Preform a check for Core
                    if (GetValue(ProPrdFile, "SKU", "ID") == "ProSeries")
                    {
                        return ProSeriesFlavor.Core;
                    }
                    else if (GetValue(ProPrdFile, "SKU", "ID") == "ProSimple")
                    {
                        return ProSeriesFlavor.Basic;
                    }
                    else
                        return ProSeriesFlavor.Unknown;
                }
                catch
                {
                    if (isThrdPrty)
                        return ProSeriesFlavor.Core;

                    System.Windows.Forms.MessageBox.Show("ProSeries got an error when trying to look up a program setting. You should try reinstalling ProSeries before continuing.");
                }
                return ProSeriesFlavor.Unknown;
            }
        }

        /// <summary>
        /// True only when Flavor resolves to Basic, so Unknown counts as not Basic.
        /// </summary>
        public static bool IsBasic {
            get {
                if (Flavor == ProSeriesFlavor.Basic)
                {
                    return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// Directory of the entry assembly's file, recomputed on every call. GetEntryAssembly
        /// returns null when the process was started from unmanaged code. In that case third-party
        /// mode falls back to the current working directory, and otherwise null is returned.
        /// </summary>
        public static string EngineFolder {
            get {
                try
                {
                    Assembly entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
                    if (entryAssembly != null)
                        return Path.GetDirectoryName(entryAssembly.Location);
                    if (isThrdPrty)
                        return System.IO.Directory.GetCurrentDirectory();

                }
                catch { System.Windows.Forms.MessageBox.Show("ProSeries got an error when trying to determine the program location. You should try reinstalling ProSeries before continuing."); }

                return null;
            }
        }
        /// <summary>
        /// Two-digit tax year, returned as a constant. It builds file and folder names such as
        /// ProPrd21.ini and 21Data.
        /// </summary>
        public static string TaxYearShort {
            get {
                try
                {
                    return "21";
                }
                catch { System.Windows.Forms.MessageBox.Show("ProSeries got an error when trying to determine the current tax year. You should try reinstalling ProSeries before continuing."); }

                return null;
            }
        }

        /// <summary>
        /// Four-digit form of the same tax year, also returned as a constant.
        /// </summary>
        public static string TaxYearLong {
            get {
                try
                {
                    return "2021";
                }
                catch { System.Windows.Forms.MessageBox.Show("ProSeries got an error when trying to determine the current tax year. You should try reinstalling ProSeries before continuing."); }

                return null;
            }
        }
        /// <summary>
        /// Switch for running without the installed INI files. When true, many getters return
        /// built-in values instead of reading the files. It is a public mutable field, and caches
        /// filled before it changes keep their values.
        /// </summary>
        public static bool isThrdPrty = false;

        /// <summary>
        /// Current-year data folder from [GlobalOptions] CurrYearDirectory, or "{year}Data" (for
        /// example 21Data) in third-party mode. The setter writes to the file in every mode.
        /// </summary>
        public static string DataFolder {
            get {
                if(isThrdPrty)
                    return string.Format("{0}Data", TaxYearShort);

                return INI.GetValue(CurrentYearINI, kSecGlobalOptions, _Key_CurrYearDirectory);
            }
            set {
                INI.WriteValue(CurrentYearINI, kSecGlobalOptions, _Key_CurrYearDirectory, value);
            }
        }

        // Get the Workstation Name
        public static string WorkStationName {
            // Reads [Networking] WorkStationName. Any exception thrown while reading becomes an
            // empty string, while a missing or blank entry still comes back as null from GetValue.
            get {
                try
                {
                    return GetValue(CurrentYearINI, kSecNetworking, _KeyWorkStationName);
                }
                catch
                {
                    return "";
                }
            }
        }

        // Get the Data Depot Path name
        public static string DataDepotPath {
            // Same pattern as WorkStationName, for the [Networking] DataDepot entry.
            get {
                try
                {
                    return GetValue(CurrentYearINI, kSecNetworking, _KeyDataDepotPath);
                }
                catch
                {
                    return "";
                }
            }
        }

        // Get the WorkstationID
        public static string WorkStationID {
            // Same pattern as WorkStationName, for the [Networking] WorkStationID entry.
            get {
                try
                {
                    return GetValue(CurrentYearINI, kSecNetworking, _KeyWorkStationID);
                }
                catch
                {
                    return "";
                }
            }
        }

        // Get the Performance Logger Switch
        public static string PerfLoggingEnabled {
            // Returns the raw text of [Debug] PerfLoggingEnabled rather than a bool. An absent key
            // reads as "0", and third-party mode reports "1".
            get {
                if (isThrdPrty) return "1";

                return INI.GetValue(CurrentYearINI, kSecDebug, _KeyPerfLoggingEnabled, "0");
            }
        }

        // Get telemetry classifier service url stored in INI setting (OnLine/Telemetryclsurl)
        public static string TelemetryClsUrl {
            // Returns null when the entry is absent. None of the [OnLine] URL getters has a
            // third-party fallback, so each reads the file in every mode.
            get {
                return INI.GetValue(CurrentYearINI, kSecOnline, _KeyTelemtryClsUrl);
            }
        }

        // Get e-signature service url stored in INI setting [OnLine] ESignatureWidgetUrl
        public static string ESignatureWidgetUrl {
            get {
                return INI.GetValue(CurrentYearINI, kSecOnline, _KeyESignatureWidgetUrl);
            }
        }

        // Get e-signature service url stored in INI setting [OnLine] ESignatureWebRequestUrl
        public static string ESignatureWebRequestUrl {
            get {
                return INI.GetValue(CurrentYearINI, kSecOnline, _KeyESignatureWebRequestUrl);
            }
        }

        /// <summary>
        /// [EFiling] ESigDir, read in every mode; null when the entry is absent.
        /// </summary>
        public static string ESigDir {
            get {
                return INI.GetValue(CurrentYearINI, kSecEFiling, _KeyESigDir);
            }
        }

        // Get EventBus url stored in INI setting (OnLine/EventBusUrl)
        public static string EventBusUrl {
            get {
                return INI.GetValue(CurrentYearINI, kSecOnline, _KeyEventBusUrl);
            }
        }

        // Persistent Homebase folder name
        public static string HomeBaseFolder {
            // Third-party mode returns the relative name "HomeBase". The setter writes to
            // [UninstallInfo] HomeBaseDir in every mode.
            get {
                if(isThrdPrty)
                    return "HomeBase";

                return INI.GetValue(
                    CurrentYearINI,
                    kSecUninstallInfo,
                    HOMEBASE_KEY
                );
            }
            set {
                INI.WriteValue(
                    CurrentYearINI,
                    INI.kSecUninstallInfo,
                    HOMEBASE_KEY,
                    value
                );
            }
        }

        // Hardware identifiers
        public static int HardwareCollected {
            // Parses [GlobalOptions] HardwareCollected as an invariant-culture integer. An absent
            // key reads as the default "0". Text that does not parse, such as "yes" or a number
            // above Int32.MaxValue, also gives 0.
            get {
                if (isThrdPrty) return 0;

                int retVal;
                return (int.TryParse(
                    INI.GetValue(
                        CurrentYearINI,
                        kSecGlobalOptions,
                        HARDWARE_COLLECTED_KEY,
                        "0"
                    ),
                    NumberStyles.Integer,
                            CultureInfo.InvariantCulture,
                    out retVal)) ? retVal : 0;
            }
            // Writes the number's text form. This setter writes even in third-party mode, where
            // the getter ignores the file.
            set {
                INI.WriteValue(
                    CurrentYearINI,
                    kSecGlobalOptions,
                    HARDWARE_COLLECTED_KEY,
                    value.ToString()
                );
            }
        }
        /// <summary>
        /// Third-party mode returns "{year}EFILE", for example 21EFILE. Otherwise the folder comes
        /// from [EFiling] ConversionDirectory.
        /// </summary>
        public static string ConversionDirectory {
            get {
                if(isThrdPrty)
                    return string.Format("{0}EFILE", TaxYearShort);

                return INI.GetValue(CurrentYearINI, kSecEFiling, CONVERSIONDIR_KEY);
            }
            set {
                INI.WriteValue(CurrentYearINI, kSecEFiling, CONVERSIONDIR_KEY, value);
            }
        }
        /// <summary>
        /// Lazily filled path caches. Null means not yet resolved, and nothing in this class resets
        /// them, so a later change on disk is not seen by a property that has already cached.
        /// </summary>
        private static string _ProPrdListFileName = null;
        private static string _ProPrdFile = null;
        private static string _CYProPrdListINI = null;
        private static string _CYINI = null;
        private static ProSeriesFlavor _Flavor = ProSeriesFlavor.Unknown;
        /// <summary>
        /// Key read by PerfLoggingEnabled under [Debug].
        /// </summary>
        private static string _KeyPerfLoggingEnabled = "PerfLoggingEnabled";

        private static string _CommonFilesFolder = null;

        /// <summary>
        /// Folder from [UninstallInfo] CommonFiles, cached after the first non-null read; a missing
        /// entry is read again on the next call. Third-party mode returns the relative name
        /// "Common". EFileIniPath, BankProductIniPath and OlacIniPath combine with this value, and
        /// Path.Combine throws ArgumentNullException while it is null.
        /// </summary>
        public static string CommonFilesFolder {
            get {
                if (isThrdPrty) return "Common";

                if (_CommonFilesFolder == null)
                {
                    _CommonFilesFolder = GetValue(CurrentYearINI, kSecUninstallInfo, COMMONFILES_KEY);
                }
                return _CommonFilesFolder;
            }
        }

        private static string _PDFFileDirectory = null;

        /// <summary>
        /// Third-party mode returns the key name itself, "PDFFileDirectory", as a relative folder
        /// name. Otherwise [GlobalOptions] PDFFileDirectory is read and cached once non-null.
        /// </summary>
        public static string PDFFileDirectory {
            get {
                if (isThrdPrty) {
                    return PDFFILEDIRECTORY_KEY;
                }

                if (_PDFFileDirectory == null) {
                    _PDFFileDirectory = GetValue(CurrentYearINI, kSecGlobalOptions, PDFFILEDIRECTORY_KEY, "");
                }
                return _PDFFileDirectory;
            }

        }

        /// <summary>
        /// True only when [Debug] SignaturePadDebug reads exactly "1". An absent key reads as "0",
        /// and values such as "true" or "2" count as off.
        /// </summary>
        public static bool SignaturePadDebug {
            get {
                if (isThrdPrty)
                    return false;

                if (!(GetValue(CurrentYearINI, kSecDebug, SIGNATUREPADDEBUG_KEY, "0")).Equals("1"))
                {
                    return false;
                }
                
                return true;
            }
        }

        /// <summary>
        /// On by default, because an absent key reads as "1". Only a non-blank value other than "1"
        /// turns it off. The setter writes "1" or "0", and does nothing in third-party mode, where
        /// the getter always reports true.
        /// </summary>
        public static bool IsHomeBaseFilterMode {
            get {
                if(isThrdPrty)
                    return true;

                if (!(GetValue(CurrentYearINI, kSecGlobalOptions, HOMEBASEFILTERMODE_KEY, "1")).Equals("1"))
                {
                    return false;
                }
                return true;
            }
            set {
                if (isThrdPrty)
                    return;

                INI.WriteValue(
                        CurrentYearINI,
                        kSecGlobalOptions,
                        HOMEBASEFILTERMODE_KEY,
                        (value) ? "1" : "0"
                        );
            }
        }


        /// <summary>
        /// Folder from [EngineOptions] FormPath1, or the relative name "FormPath" in third-party
        /// mode. The setter writes in every mode.
        /// </summary>
        public static string FormPathFolder {
            get {
                if(isThrdPrty)
                    return "FormPath";

                return INI.GetValue(CurrentYearINI, kSecEngineOptions, FORMPATH_KEY);
            }
            set {
                INI.WriteValue(CurrentYearINI, kSecEngineOptions, FORMPATH_KEY, value);
            }
        }

        /// <summary>
        /// EFile.ini inside CommonFilesFolder. Path.Combine throws ArgumentNullException if that
        /// folder has not resolved.
        /// </summary>
        public static string EFileIniPath {
            get {
                return Path.Combine(CommonFilesFolder, EFILE_INI);
            }
        }

        /// <summary>
        /// BankProd.ini inside CommonFilesFolder, with the same null behaviour as EFileIniPath.
        /// </summary>
        public static string BankProductIniPath {
            get {
                return Path.Combine(CommonFilesFolder, BANKPRODUCT_INI);
            }
        }

        /// <summary>
        /// Olac.ini inside CommonFilesFolder, with the same null behaviour as EFileIniPath.
        /// </summary>
        public static string OlacIniPath {
            get {
                return Path.Combine(CommonFilesFolder, OLAC_INI);
            }
        }

        // Persistent AppData folder name
        public static string AppDataPath {
            // [UninstallInfo] AppData, read in every mode; null when the entry is absent.
            // EngineDir and InstDir follow the same rule.
            get {
                return INI.GetValue(CurrentYearINI, kSecUninstallInfo, "AppData");
            }
        }

        // Persistent Engine Dir folder name
        public static string EngineDir {
            get {
                return INI.GetValue(CurrentYearINI, kSecUninstallInfo, "EngineDir");
            }
        }

        /// <summary>
        /// Same parsing rules as HardwareCollected, for [GlobalOptions] BGUpdaterTaskCount. Missing
        /// or unparsable text reads as 0, and the setter writes in every mode.
        /// </summary>
        public static int BGUpdaterTaskCreateCount {
            get {
                if (isThrdPrty) return 0;

                int retVal;
                return (int.TryParse(
                    INI.GetValue(
                        CurrentYearINI,
                        kSecGlobalOptions,
                        BGUpdaterTaskCountKey,
                        "0"
                    ),
                    NumberStyles.Integer,
                            CultureInfo.InvariantCulture,
                    out retVal)) ? retVal : 0;
            }
            set {
                INI.WriteValue(
                    CurrentYearINI,
                    kSecGlobalOptions,
                    BGUpdaterTaskCountKey,
                    value.ToString()
                );
            }
        }
        // Persistent Installation Dir folder name
        public static string InstDir {
            get {
                return INI.GetValue(CurrentYearINI, kSecUninstallInfo, "InstDir");
            }
        }

        /// <summary>
        /// Returns url from the ini if it is stated, otherwise null
        /// </summary>
        public static string ExperimentationUrl {
            // Third-party mode returns an empty string rather than null, so callers should treat
            // both as no URL.
            get {
                if(isThrdPrty)
                    return "";

                return INI.GetValue(CurrentYearINI, kSecOnline, ExperimentationUrlKey);
            }
        }

        public static bool Use64BitEmailClient {
            // On by default like IsHomeBaseFilterMode: an absent key reads as "1", and third-party
            // mode reports true.
            get {
                if (isThrdPrty)
                    return true;

                if (!(GetValue(CurrentYearINI, kSecGlobalOptions, Use64BitEmailClient_Key, "1")).Equals("1"))
                {
                    return false;
                }

                return true;
            }
        }

        public static int OINPSurveyShownOld {
            // No default is passed, so a missing key makes GetValue return null, TryParse fail,
            // and the getter return 0. A stored "3" reads as 3. Third-party mode reads 0 and
            // ignores writes.
            get {
                if (isThrdPrty)
                    return 0;

                int value;
                return Int32.TryParse(
                    INI.GetValue(
                        CurrentYearINI,
                        kSecCriticalAlerts,
                        OINPSurveyShownOldKey
                    ),
                    NumberStyles.Integer,
                    CultureInfo.InvariantCulture,
                    out value) ? value : 0;
            }
            set {
                if (isThrdPrty)
                    return;

                INI.WriteValue(
                    CurrentYearINI,
                    kSecCriticalAlerts,
                    OINPSurveyShownOldKey,
                    value.ToString()
                );
            }
        }

        /// <summary>
        /// Same read and write rules as OINPSurveyShownOld, for the OINPSurveyShown_New key.
        /// </summary>
        public static int OINPSurveyShownNew {
            get {
                if (isThrdPrty)
                    return 0;

                int value;
                return Int32.TryParse(
                    INI.GetValue(
                        CurrentYearINI,
                        kSecCriticalAlerts,
                        OINPSurveyShownNewKey
                    ),
                    NumberStyles.Integer,
                    CultureInfo.InvariantCulture,
                    out value) ? value : 0;
            }
            set {
                if (isThrdPrty)
                    return;

                INI.WriteValue(
                    CurrentYearINI,
                    kSecCriticalAlerts,
                    OINPSurveyShownNewKey,
                    value.ToString()
                );
            }
        }

        /// <summary>
        /// Same read and write rules as OINPSurveyShownOld, for the OINPReadNum key.
        /// </summary>
        public static int OINPReadNum {
            get {
                if (isThrdPrty)
                    return 0;

                int value;
                return Int32.TryParse(
                    INI.GetValue(
                        CurrentYearINI,
                        kSecCriticalAlerts,
                        OINPReadNumKey
                    ),
                    NumberStyles.Integer,
                    CultureInfo.InvariantCulture,
                    out value) ? value : 0;
            }
            set {
                if (isThrdPrty)
                    return;

                INI.WriteValue(
                    CurrentYearINI,
                    kSecCriticalAlerts,
                    OINPReadNumKey,
                    value.ToString()
                );
            }
        }

        /// <summary>
        /// True only for exactly "1", and false for a missing or blank entry. Third-party mode
        /// reports true. The setter writes "1" or "0" in every mode, unlike the [CriticalAlerts]
        /// setters above.
        /// </summary>
        public static bool ShouldShowPRSSurvey {
            get {
                if (isThrdPrty)
                    return true;

                string value = INI.GetValue(CurrentYearINI, kSecGlobalOptions, ShouldShowPRSSurveyKey);
                if (value == null) {
                    return false;
                }
                return value.Equals("1");
            }
            set {
                string iniValue = value ? "1" : "0";
                INI.WriteValue(CurrentYearINI, kSecGlobalOptions, ShouldShowPRSSurveyKey, iniValue);
            }
        }

        public static string InstallDate {
            // Raw date text from [Install] InstallDate. It becomes an empty string when absent, so
            // it is never null. Third-party mode returns a fixed date string.
            get {
                if (isThrdPrty)
                    return "12-30-2020";

                return INI.GetValue(CurrentYearINI, kSecInstallInfo, InstallDateKey) ?? "";
            }
        }

        public static string LastDateCheckedEfile {
            // Raw text from [EFiling] LastDateChecked. It is an empty string when absent or in
            // third-party mode.
            get {
                if (isThrdPrty)
                    return "";

                return INI.GetValue(CurrentYearINI, kSecEFiling, LastDateCheckedKey) ?? "";
            }
        }

        public static string ClosestFilingDeadlineDate
        {
            // Raw text from [EFiling] ClosestFilingDeadlineDate. It is an empty string when absent
            // or in third-party mode.
            get
            {
                if(isThrdPrty)
                    return "";

                return INI.GetValue(CurrentYearINI, kSecEFiling, ClosestFilingDeadlineDateKey) ?? "";
            }
        }

        public static string OverrideTaxYearLong {
            // [EngineOptions] OverrideTaxYear. When the entry is absent, or in third-party mode,
            // it falls back to the same literal year that TaxYearLong returns.
            get
            {
                if (isThrdPrty)
                    return "2021";

                return INI.GetValue(CurrentYearINI, kSecEngineOptions, OverrideTaxYearKey) ?? "2021";
            }
        }


        /// <summary>
        /// Reads one entry into a buffer of kMaxStringLength characters and trims it. defaultValue
        /// goes to the Win32 call, so it applies only when the key or section is absent. An entry
        /// present but blank comes back empty and, like a whitespace-only result, is returned as
        /// null. Example: with default "0", a missing key yields "0" while "Key=" yields null; with
        /// the default "", a missing key yields null.
        /// </summary>
        public static string GetValue(string file, string section, string key, string defaultValue = "")
        {
            var temp = new StringBuilder(kMaxStringLength);
            INI.GetPrivateProfileString(
                section,
                key,
                defaultValue,
                temp,
                kMaxStringLength,
                file);

            if (temp.ToString().Trim().Length > 0)
            {
                return temp.ToString().Trim();
            }
            return null;
        }

        /// <summary>
        /// Passes straight through to the Win32 writer without examining its return value. A null
        /// value removes the key.
        /// </summary>
        public static void WriteValue(string file, string section, string key, string value)
        {
            WritePrivateProfileString(section,
                key,
                value,
                file);
        }
        #endregion
    }
}
