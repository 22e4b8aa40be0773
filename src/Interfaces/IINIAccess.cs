/*
 * Writes and reads one INIEntry, whose flags decide what is stored encrypted.
 */
namespace Intuit.Applications.ProSeries.UtilsIni.Interfaces
{
    public interface IINIAccess
    {
        void WriteValue(INIEntry entry);
        string ReadValue(INIEntry entry);
    }
}
