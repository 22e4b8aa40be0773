/*
 * Exposes the static INI settings as instance properties behind IINIAdapter, so callers can depend
 * on an interface. Every getter and setter forwards to the INI property of the same name without
 * caching or conversion. Null results, third-party fallbacks, message boxes and path caching
 * therefore all come from INI. OINPSurveyShownNew, OINPSurveyShownOld, OINPReadNum,
 * HardwareCollected and ShouldShowPRSSurvey are writable, and they forward to INI's writers.
 */
using Intuit.Applications.ProSeries.UtilsIni.Interfaces;

namespace Intuit.Applications.ProSeries.UtilsIni
{
    public class INIAdapter : IINIAdapter
    {
        /// <summary>
        /// Null when [Preferences] Admin is missing or blank.
        /// </summary>
        public string Admin
        {
            get
            {
                return INI.Admin;
            }
        }

        /// <summary>
        /// Empty string when reading throws, null when the entry is missing.
        /// </summary>
        public string WorkStationName
        {
            get
            {
                return INI.WorkStationName;
            }
        }

        public string WorkStationID
        {
            get
            {
                return INI.WorkStationID;
            }
        }

        /// <summary>
        /// Text rather than a flag: "0" when the key is absent, "1" in third-party mode.
        /// </summary>
        public string PerfLoggingEnabled
        {
            get
            {
                return INI.PerfLoggingEnabled;
            }
        }

        /// <summary>
        /// Not cached. It can be null when there is no entry assembly and third-party mode is off.
        /// </summary>
        public string EngineFolder
        {
            get
            {
                return INI.EngineFolder;
            }
        }

        public string CYProPrdListINI
        {
            get
            {
                return INI.CYProPrdListINI;
            }
        }

        /// <summary>
        /// Can be null after a failed lookup; a message box has then already been shown unless
        /// third-party mode is on.
        /// </summary>
        public string CurrentYearINI
        {
            get
            {
                return INI.CurrentYearINI;
            }
        }

        /// <summary>
        /// Unknown when the SKU ID is missing or unrecognised, never in third-party mode.
        /// </summary>
        public INI.ProSeriesFlavor Flavor
        {
            get
            {
                return INI.Flavor;
            }
        }

        public string TaxYearShort
        {
            get
            {
                return INI.TaxYearShort;
            }
        }

        public string TaxYearLong
        {
            get
            {
                return INI.TaxYearLong;
            }
        }

        public string DataFolder
        {
            get
            {
                return INI.DataFolder;
            }
        }

        public string HomeBaseFolder
        {
            get
            {
                return INI.HomeBaseFolder;
            }
        }

        public string ConversionDirectory
        {
            get
            {
                return INI.ConversionDirectory;
            }
        }

        /// <summary>
        /// Cached after the first non-null read. The three INI path properties below throw while it
        /// is null.
        /// </summary>
        public string CommonFilesFolder
        {
            get
            {
                return INI.CommonFilesFolder;
            }
        }

        public string FormPathFolder
        {
            get
            {
                return INI.FormPathFolder;
            }
        }

        public string EFileIniPath
        {
            get
            {
                return INI.EFileIniPath;
            }
        }

        public string BankProductIniPath
        {
            get
            {
                return INI.BankProductIniPath;
            }
        }

        public string OlacIniPath
        {
            get
            {
                return INI.OlacIniPath;
            }
        }

        public string AppDataPath
        {
            get
            {
                return INI.AppDataPath;
            }
        }

        public string PDFFileDirectory
        {
            get
            {
                return INI.PDFFileDirectory;
            }
        }

        public bool SignaturePadDebug
        {
            get
            {
                return INI.SignaturePadDebug;
            }
        }

        public string EventBusUrl
        {
            get
            {
                return INI.EventBusUrl;
            }
        }

        /// <summary>
        /// The setter is ignored in third-party mode. The getter returns 0 when the entry is
        /// missing or not an integer.
        /// </summary>
        public int OINPSurveyShownNew
        {
            get
            {
                return INI.OINPSurveyShownNew;
            }
            set
            {
                INI.OINPSurveyShownNew = value;
            }
        }

        public int OINPSurveyShownOld
        {
            get
            {
                return INI.OINPSurveyShownOld;
            }
            set
            {
                INI.OINPSurveyShownOld = value;
            }
        }

        public int OINPReadNum
        {
            get
            {
                return INI.OINPReadNum;
            }
            set
            {
                INI.OINPReadNum = value;
            }
        }

        /// <summary>
        /// Unlike the survey counters, this setter writes even in third-party mode.
        /// </summary>
        public int HardwareCollected
        {
            get
            {
                return INI.HardwareCollected;
            }
            set
            {
                INI.HardwareCollected = value;
            }
        }

        public string DataDepotPath
        {
            get
            {
                return INI.DataDepotPath;
            }
        }

        public string TelemetryClsUrl
        {
            get
            {
                return INI.TelemetryClsUrl;
            }
        }

        /// <summary>
        /// Empty string in third-party mode, and null otherwise when the entry is absent.
        /// </summary>
        public string ExperimentationUrl
        {
            get
            {
                return INI.ExperimentationUrl;
            }
        }

        public bool Use64BitEmailClient
        {
            get
            {
                return INI.Use64BitEmailClient;
            }
        }

        /// <summary>
        /// The setter writes in every mode, while the getter reports true in third-party mode.
        /// </summary>
        public bool ShouldShowPRSSurvey
        {
            get
            {
                return INI.ShouldShowPRSSurvey;
            }
            set
            {
                INI.ShouldShowPRSSurvey = value;
            }
        }

        /// <summary>
        /// Never null, because absent entries become an empty string.
        /// </summary>
        public string InstallDate
        {
            get
            {
                return INI.InstallDate;
            }
        }

        public string LastDateCheckedEfile
        {
            get
            {
                return INI.LastDateCheckedEfile;
            }
        }
        public string InstDir
        {
            get
            {
                return INI.InstDir;
            }
        }

        public string ClosestFilingDeadlineDate
        {
            get
            {
                return INI.ClosestFilingDeadlineDate;
            }
        }

        /// <summary>
        /// Falls back to the built-in four-digit year when absent.
        /// </summary>
        public string OverrideTaxYearLong
        {
            get
            {
                return INI.OverrideTaxYearLong;
            }
        }
    }
}
