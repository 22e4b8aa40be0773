/*
 * Reads or writes one key of a Windows-style INI file at a given path.
 */
namespace Intuit.Applications.ProSeries.UtilsIni.Interfaces
{
    public interface IWinINI
    {
        string GetString(string section, string key, string defaultValue, int maxLength, string filePath);
        void WriteString(string section, string key, string value, string filePath);
    }
}
