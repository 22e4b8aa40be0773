/*
 * Exposes the INI settings as instance members, so callers can depend on an interface instead of
 * the static INI class. As its test shows, INIAdapter reads and writes the same stored values that
 * INI does. Most members are read-only paths or strings; only the four counters and the survey
 * flag can be set.
 */
namespace Intuit.Applications.ProSeries.UtilsIni.Interfaces
{
    public interface IINIAdapter
    {
        string Admin { get; }
        string WorkStationName { get; }
        string WorkStationID { get; }
        string PerfLoggingEnabled { get; }
        string EngineFolder { get; }
        string CYProPrdListINI { get; }
        string CurrentYearINI { get; }
        /// <summary>
        /// Follows the SKU ID in the product file, and an unrecognized ID gives Unknown.
        /// </summary>
        INI.ProSeriesFlavor Flavor { get; }
        string TaxYearShort { get; }
        string TaxYearLong { get; }
        string DataFolder { get; }
        string HomeBaseFolder { get; }
        string ConversionDirectory { get; }
        string CommonFilesFolder { get; }
        string FormPathFolder { get; }
        string EFileIniPath { get; }
        string BankProductIniPath { get; }
        string OlacIniPath { get; }
        string AppDataPath { get; }
        string PDFFileDirectory { get; }
        bool SignaturePadDebug { get; }
        string EventBusUrl { get; }
        /// <summary>
        /// These setters write to the current-year INI, so a value set here is read back through
        /// INI as well.
        /// </summary>
        int OINPSurveyShownNew { get; set; }
        int OINPSurveyShownOld { get; set; }
        int OINPReadNum { get; set; }
        int HardwareCollected { get; set; }
        string DataDepotPath { get; }
        string TelemetryClsUrl { get; }
        string ExperimentationUrl { get; }
        bool Use64BitEmailClient { get; }
        bool ShouldShowPRSSurvey { get; set; }
        string InstallDate { get; }
        string LastDateCheckedEfile { get; }
        string InstDir { get; }
        string ClosestFilingDeadlineDate { get; }
        /// <summary>
        /// Falls back to TaxYearLong when the file does not set it, as the defaults test expects.
        /// </summary>
        string OverrideTaxYearLong { get; }
    }
}
