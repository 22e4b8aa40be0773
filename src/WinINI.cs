/*
 * Implements IWinINI by forwarding each call to the Win32 private-profile functions declared on
 * INI.
 */
using System.Text;
using Intuit.Applications.ProSeries.UtilsIni.Interfaces;

namespace Intuit.Applications.ProSeries.UtilsIni
{
    public class WinINI : IWinINI
    {
        public string GetString(string section, string key, string defaultValue, int maxLength, string filePath)
        {
            // The capacity is the size the API may fill, and it keeps at most maxLength minus one
            // characters plus a terminator; with 5, a stored abcdefgh comes back as abcd.
            var value = new StringBuilder(maxLength);
            INI.GetPrivateProfileString(section, key, defaultValue, value, maxLength, filePath);
            return value.ToString();
        }

        public void WriteString(string section, string key, string value, string filePath)
        {
            INI.WritePrivateProfileString(section, key, value, filePath);
        }
    }
}
