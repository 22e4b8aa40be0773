/*
 * Reads and writes single INI entries, each described by an INIEntry, against one file fixed at
 * construction. It can pass section names and values through an ICrypter. Section names are
 * transformed the same way on read and write, so an encoded section can only be found through an
 * entry that also has EncryptSection set. Keys are always stored as given.
 */
using Intuit.Applications.ProSeries.UtilsIni.Interfaces;
using System;

namespace Intuit.Applications.ProSeries.UtilsIni
{
    public class INIAccess : IINIAccess
    {
        private readonly string iniFilePath;
        private readonly IWinINI winIni;
        private readonly ICrypter crypter;

        public INIAccess(string iniFilePath) : this(iniFilePath, new WinINI(), new Crypter())
        {
        }

        /// <summary>
        /// Rejects a null or empty path with ArgumentException. winIni and crypter are stored
        /// without checks.
        /// </summary>
        internal INIAccess(string iniFilePath, IWinINI winIni, ICrypter crypter)
        {
            if (String.IsNullOrEmpty(iniFilePath))
            {
                throw new ArgumentException("INI Filepath cannot be empty.");
            }

            this.iniFilePath = iniFilePath;
            this.winIni = winIni;
            this.crypter = crypter;
        }

        public void WriteValue(INIEntry entry)
        {
            string encryptedSection = entry.Section;
            string encryptedValue = entry.Value;

            if (entry.EncryptSection)
            {
                encryptedSection = crypter.EncryptValue(encryptedSection);
            }

            if (entry.EncryptValue)
            {
                encryptedValue = crypter.EncryptValue(encryptedValue);
            }

            // When WriteIfNewAndEmpty is false, an empty value is skipped if the stored value is
            // also empty, so no blank entry gets created. ReadValue applies its own section
            // transform to the entry, which is why it is given the entry and not encryptedSection.
            if (!entry.WriteIfNewAndEmpty && String.IsNullOrEmpty(ReadValue(entry)) && String.IsNullOrEmpty(encryptedValue))
            {
                return;
            }

            winIni.WriteString(
                encryptedSection,
                entry.Key,
                encryptedValue,
                iniFilePath
            );
        }

        public string ReadValue(INIEntry entry)
        {
            string encryptedSection = entry.Section;

            if (entry.EncryptSection)
            {
                encryptedSection = crypter.EncryptValue(encryptedSection);
            }

            string value = winIni.GetString(
                encryptedSection,
                entry.Key,
                string.Empty,
                entry.MaxLength,
                iniFilePath
            );

            // Only non-empty results are decoded. An empty read stays empty even for encoded
            // entries.
            if (entry.EncryptValue && value.Length > 0)
            {
                value = crypter.DecryptValue(value);
            }
            else if (value.Length == 0)
            {
                value = string.Empty;
            }

            return value;
        }
    }
}
