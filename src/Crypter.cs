/*
 * Reversibly transforms a string by shifting each character's code by its index plus 20.
 * EncryptValue adds that shift and DecryptValue subtracts it, so DecryptValue(EncryptValue(s))
 * gives back s.
 */
using Intuit.Applications.ProSeries.UtilsIni.Interfaces;

namespace Intuit.Applications.ProSeries.UtilsIni
{
    public class Crypter : ICrypter
    {
        /// <summary>
        /// Subtracts i + 20 from the character at index i. A null input yields an empty string
        /// rather than null.
        /// </summary>
        public string DecryptValue(string strToDecrypt)
        {
            string strRet = string.Empty;
            // decrypt the string
            if (strToDecrypt != null)
            {
                char[] chars = strToDecrypt.ToCharArray();
                for (uint i = 0; i < strToDecrypt.Length; i++)
                    strRet += (char)(chars[i] - (i + 20));
            }
            return (strRet);
        }


        /// <summary>
        /// Example: "AB" becomes 'U' (65 + 20) and 'W' (66 + 21). The cast to char keeps each
        /// result in 16 bits, so the arithmetic wraps and DecryptValue can still undo it.
        /// </summary>
        public string EncryptValue(string strToEncrypt)
        {
            string strRet = string.Empty;

            // perform simple obfuscation
            if (strToEncrypt != null)
            {
                char[] chars = strToEncrypt.ToCharArray();
                for (uint i = 0; i < strToEncrypt.Length; i++)
                    strRet += (char)(chars[i] + (i + 20));
            }
            return (strRet);
        }
    }
}
