/*
 * Tests the general INI-file helpers against a fresh temporary file, covering plain reads and
 * writes with defaults, Crypter round trips, INIAccess encryption flags, empty-value handling,
 * read-length limits, path checks and URL lookup. xUnit builds a new instance for each test, so
 * each test gets its own path, and Dispose removes the file afterward.
 */
using System;
using System.IO;
using Xunit;

namespace Intuit.Applications.ProSeries.UtilsIni.Tests
{
    // Any INI file the program names: INI.GetValue/WriteValue, INIAccess, PSURLReader.
    public class INIFileTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps tests from sharing a file. The file is not created
        /// here, because some tests check that nothing was written.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");

        public void Dispose()
        {
            // File.Delete does not throw when the file is absent, so tests that never write still
            // clean up without error.
            File.Delete(path);
        }

        [Fact]
        public void GetValueReadsWhatWriteValueWrote()
        {
            INI.WriteValue(path, "Main", "Key", "value");

            Assert.Equal("value", INI.GetValue(path, "Main", "Key"));
            // A missing key with no default comes back as null, not as an empty string.
            Assert.Null(INI.GetValue(path, "Main", "Missing"));
            Assert.Equal("fallback", INI.GetValue(path, "Main", "Missing", "fallback"));
        }

        [Fact]
        public void CrypterDecryptsWhatItEncrypts()
        {
            var crypter = new Crypter();

            string encrypted = crypter.EncryptValue("Prep Name 21");

            Assert.NotEqual("Prep Name 21", encrypted);
            Assert.Equal("Prep Name 21", crypter.DecryptValue(encrypted));
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void EntryIsReadBackAsWrittenAndObfuscatedOnDisk(bool encryptSection, bool encryptValue)
        {
            var access = new INIAccess(path);
            var entry = new INIEntry("Account", "Token", encryptSection, encryptValue, false) { Value = "s3cret" };
            var crypter = new Crypter();

            access.WriteValue(entry);

            Assert.Equal("s3cret", access.ReadValue(entry));
            // The section name and the value are each stored encrypted exactly when their flag is
            // set. Reading the raw file with INI.GetValue therefore needs the encrypted section
            // name whenever encryptSection is true.
            Assert.Equal(encryptValue ? crypter.EncryptValue("s3cret") : "s3cret",
                INI.GetValue(path, encryptSection ? crypter.EncryptValue("Account") : "Account", "Token"));
        }

        [Fact]
        public void EmptyValueForANewKeyIsWrittenOnlyWhenAsked()
        {
            var access = new INIAccess(path);

            // With no value and the last flag false, a key not yet in the file is skipped, so the
            // file is never created.
            access.WriteValue(new INIEntry("Main", "Key", false, false, false));
            Assert.False(File.Exists(path));

            access.WriteValue(new INIEntry("Main", "Key", false, false, true));
            Assert.Contains("Key=", File.ReadAllText(path));
        }

        [Fact]
        public void EmptyValueClearsAKeyAlreadySet()
        {
            var access = new INIAccess(path);
            var entry = new INIEntry("Main", "Key", false, false, false) { Value = "old" };
            access.WriteValue(entry);

            // Once the key exists, an empty value is still written even though the last flag is
            // false, which clears the key.
            entry.Value = string.Empty;
            access.WriteValue(entry);

            Assert.Equal(string.Empty, access.ReadValue(entry));
        }

        [Fact]
        public void MaxLengthBoundsWhatIsRead()
        {
            File.WriteAllText(path, "[Main]\nKey=abcdefgh\n");

            // The 5 is the read size: one slot goes to the terminator, so four characters come
            // back.
            Assert.Equal("abcd", new INIAccess(path).ReadValue(new INIEntry("Main", "Key", 5, false, false, false)));
        }

        [Fact]
        public void EmptyFilePathIsRefused()
        {
            // The constructor itself rejects an empty path, before any read or write.
            Assert.Throws<ArgumentException>(() => new INIAccess(string.Empty));
        }

        [Fact]
        public void URLIsReadFromOnLineOrDefaults()
        {
            // GetURL reads its keys from the OnLine section, and a key that is absent there
            // returns the caller's default.
            File.WriteAllText(path, "[OnLine]\nHelpUrl=https://help.test\n");
            var reader = new PSURLReader(path);

            Assert.Equal("https://help.test", reader.GetURL("HelpUrl", "none"));
            Assert.Equal("none", reader.GetURL("NewsUrl", "none"));
        }
    }
}
