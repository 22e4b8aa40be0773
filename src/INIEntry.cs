/*
 * Describes one INI entry for INIAccess: its section and key, the value to write, the read buffer
 * size, whether the section name and value are encoded, and whether an empty value may create a
 * new entry.
 */
namespace Intuit.Applications.ProSeries.UtilsIni
{
    public class INIEntry
    {
        /// <summary>
        /// Read buffer size used when the shorter constructor gives no maxLength.
        /// </summary>
        private const int DEFAULT_MAX_LENGTH = 150;

        public string Section { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public int MaxLength { get; set; }
        public bool EncryptSection { get; set; }
        public bool EncryptValue { get; set; }
        public bool WriteIfNewAndEmpty { get; set; }

        public INIEntry(string section, string key, bool encryptSection, bool encryptValue, bool writeIfNewAndEmpty)
            : this(section, key, DEFAULT_MAX_LENGTH, encryptSection, encryptValue, writeIfNewAndEmpty)
        { }

        public INIEntry(string section, string key, int maxLength, bool encryptSection, bool encryptValue, bool writeIfNewAndEmpty)
        {
            Section = section;
            Key = key;
            MaxLength = maxLength;
            EncryptSection = encryptSection;
            EncryptValue = encryptValue;
            // Value starts empty, so a write without setting it stores an empty value, subject to
            // WriteIfNewAndEmpty.
            Value = string.Empty;
            WriteIfNewAndEmpty = writeIfNewAndEmpty;
        }
    }
}
