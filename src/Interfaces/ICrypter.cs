/*
 * Two-way string encryption where DecryptValue undoes EncryptValue, as the round-trip test checks.
 */
namespace Intuit.Applications.ProSeries.UtilsIni.Interfaces
{
    public interface ICrypter
    {
        string DecryptValue(string strToDecrypt);
        string EncryptValue(string strToEncrypt);
    }
}
