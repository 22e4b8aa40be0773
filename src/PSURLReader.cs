/*
 * Reads URL entries from the [OnLine] section of one INI file, passing the caller's default
 * through and capping results at INI.kMaxStringLength.
 */
namespace Intuit.Applications.ProSeries.UtilsIni
{
    public class PSURLReader : WinINI
    {
        private const string kINI_SECTION_ONLINE = "OnLine";
        private readonly string _IniFilePath;

        public PSURLReader(string iniFilePath)
        {
            _IniFilePath = iniFilePath;
        }

        public string GetURL(string key, string defaultValue)
        {
            return GetString(kINI_SECTION_ONLINE, key, defaultValue, INI.kMaxStringLength, _IniFilePath);
        }
    }
}
