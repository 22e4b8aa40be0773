/*
 * Tests the static INI class against three files written into its engine folder: a product file
 * whose SKU section gives an ID and the current-year INI name, the current-year INI itself, and a
 * product list INI. INI caches some lookups in private static fields. Each test therefore clears
 * those fields by reflection and turns third-party mode off before and after it runs. It also
 * writes a fresh product file first, and Dispose deletes all three files.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Intuit.Applications.ProSeries.UtilsIni.Enums;
using Intuit.Applications.ProSeries.UtilsIni.Interfaces;
using Xunit;

namespace Intuit.Applications.ProSeries.UtilsIni.Tests
{
    // The product files beside the program, as INI finds them: in INI.EngineFolder, the test host's folder.
    public class INITests : System.IDisposable
    {
        /// <summary>
        /// INI looks for its product files in its own engine folder, so the tests write there
        /// rather than to a temp path. The year digits in these names match what the year
        /// properties are expected to return.
        /// </summary>
        private static readonly string Folder = INI.EngineFolder;
        private static readonly string ProPrd = Path.Combine(Folder, "ProPrd21.ini");
        private static readonly string CurrentYear = Path.Combine(Folder, "ProWin21.ini");
        private static readonly string ProPrdList = Path.Combine(Folder, "ProPrdList21.ini");

        public INITests()
        {
            ResetINI();
            WriteProPrd("ProSeries");
        }

        public void Dispose()
        {
            ResetINI();
            File.Delete(ProPrd);
            File.Delete(CurrentYear);
            File.Delete(ProPrdList);
        }

        /// <summary>
        /// Without this reset, a path or folder cached in one test would carry into the next even
        /// after the files change; null as the target selects the static field.
        /// </summary>
        private static void ResetINI()
        {
            // This mode flag is shared static state, and leaving it on would give later tests the
            // fixed third-party answers.
            INI.isThrdPrty = false;
            foreach (string cached in new[] { "_CYINI", "_CommonFilesFolder", "_PDFFileDirectory" })
            {
                typeof(INI).GetField(cached, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        private static void WriteProPrd(string id)
        {
            // The ID selects the flavor, and INIFile names the current-year INI, which INI
            // resolves inside the engine folder.
            File.WriteAllText(ProPrd, "[SKU]\nID=" + id + "\nINIFile=ProWin21.ini\n");
        }

        [Fact]
        public void ProductLookupReadsTheSkuOfProPrd()
        {
            // Each expectation follows from the file names: the year digits, and the full path of
            // each file in the engine folder.
            Assert.Equal("21", INI.TaxYearShort);
            Assert.Equal("2021", INI.TaxYearLong);
            Assert.Equal(CurrentYear, INI.CurrentYearINI);
            Assert.Equal(ProPrdList, INI.CYProPrdListINI);
            Assert.Equal(INI.ProSeriesFlavor.Core, INI.Flavor);
            Assert.False(INI.IsBasic);
        }

        [Theory]
        [InlineData("ProSimple", INI.ProSeriesFlavor.Basic)]
        [InlineData("ProWin", INI.ProSeriesFlavor.Unknown)]
        public void FlavorFollowsTheSkuId(string id, INI.ProSeriesFlavor flavor)
        {
            WriteProPrd(id);

            Assert.Equal(flavor, INI.Flavor);
            Assert.Equal(flavor == INI.ProSeriesFlavor.Basic, INI.IsBasic);
        }

        [Fact]
        public void SettingsAreReadFromTheCurrentYearINI()
        {
            // The Admin value has spaces around it, which the getter is expected to trim. The
            // three file paths under Common are built from CommonFiles in UninstallInfo.
            File.WriteAllText(CurrentYear,
                "[Preferences]\nAdmin = Jane \n[Networking]\nWorkStationName=FRONT\nDataDepot=/depot\n" +
                "[UninstallInfo]\nCommonFiles=/common\nAppData=/appdata\nInstDir=/inst\n" +
                "[OnLine]\nEventBusUrl=https://bus.test\n[Debug]\nPerfLoggingEnabled=1\n");

            Assert.Equal("Jane", INI.Admin);
            Assert.Equal("FRONT", INI.WorkStationName);
            Assert.Equal("/depot", INI.DataDepotPath);
            Assert.Equal("/appdata", INI.AppDataPath);
            Assert.Equal("/inst", INI.InstDir);
            Assert.Equal("https://bus.test", INI.EventBusUrl);
            Assert.Equal("1", INI.PerfLoggingEnabled);
            Assert.Equal("/common/EFile.ini", INI.EFileIniPath);
            Assert.Equal("/common/BankProd.ini", INI.BankProductIniPath);
            Assert.Equal("/common/Olac.ini", INI.OlacIniPath);
        }

        [Fact]
        public void MissingSettingsGiveTheirDefaults()
        {
            // A non-numeric HardwareCollected reads as 0, and absent keys give null, "0", true,
            // false or an empty string depending on the property. OverrideTaxYearLong falls back
            // to the tax year.
            File.WriteAllText(CurrentYear, "[GlobalOptions]\nHardwareCollected=many\n");

            Assert.Null(INI.Admin);
            Assert.Equal("0", INI.PerfLoggingEnabled);
            Assert.Equal("2021", INI.OverrideTaxYearLong);
            Assert.True(INI.IsHomeBaseFilterMode);
            Assert.Equal(0, INI.HardwareCollected);
            Assert.False(INI.ShouldShowPRSSurvey);
            Assert.Equal("", INI.InstallDate);
        }

        [Fact]
        public void SettersWriteWhatTheGettersReadBack()
        {
            // Only the product file exists at this point, so these setters create the current-year
            // INI and add to it.
            INI.DataFolder = "21Data";
            INI.HomeBaseFolder = "/homebase";
            INI.HardwareCollected = 2;
            INI.ConversionDirectory = "/conversion";
            INI.IsHomeBaseFilterMode = false;
            INI.FormPathFolder = "/forms";
            INI.BGUpdaterTaskCreateCount = 3;
            INI.OINPSurveyShownOld = 4;
            INI.OINPSurveyShownNew = 5;
            INI.OINPReadNum = 6;
            INI.ShouldShowPRSSurvey = true;

            Assert.Equal("21Data", INI.DataFolder);
            Assert.Equal("/homebase", INI.HomeBaseFolder);
            Assert.Equal(2, INI.HardwareCollected);
            Assert.Equal("/conversion", INI.ConversionDirectory);
            Assert.False(INI.IsHomeBaseFilterMode);
            Assert.Equal("/forms", INI.FormPathFolder);
            Assert.Equal(3, INI.BGUpdaterTaskCreateCount);
            Assert.Equal(4, INI.OINPSurveyShownOld);
            Assert.Equal(5, INI.OINPSurveyShownNew);
            Assert.Equal(6, INI.OINPReadNum);
            Assert.True(INI.ShouldShowPRSSurvey);
            // HomeBaseFolder is stored as HomeBaseDir under the uninstall section, which this raw
            // read confirms.
            Assert.Equal("/homebase", INI.GetValue(CurrentYear, INI.kSecUninstallInfo, "HomeBaseDir"));
        }

        [Fact]
        public void AdapterReadsAndWritesTheSameSettings()
        {
            // The adapter goes through the same stored values, so a write through it shows up on
            // INI.
            IINIAdapter adapter = new INIAdapter();

            adapter.OINPReadNum = 7;

            Assert.Equal(7, INI.OINPReadNum);
            Assert.Equal(7, adapter.OINPReadNum);
            Assert.Equal(CurrentYear, adapter.CurrentYearINI);
            Assert.Equal(INI.ProSeriesFlavor.Core, adapter.Flavor);
        }

        [Fact]
        public void ThirdPartyModeGivesFixedAnswers()
        {
            // In third-party mode no product file is needed, and the getters return fixed values;
            // the filter-mode setter does not change what the getter reads.
            File.Delete(ProPrd);
            INI.isThrdPrty = true;

            INI.IsHomeBaseFilterMode = false;

            Assert.Equal("ProWin21.INI", INI.CurrentYearINI);
            Assert.Equal(INI.ProSeriesFlavor.Core, INI.Flavor);
            Assert.Equal("21Data", INI.DataFolder);
            Assert.Equal("HomeBase", INI.HomeBaseFolder);
            Assert.Equal("1", INI.PerfLoggingEnabled);
            Assert.Equal("Common/EFile.ini", INI.EFileIniPath);
            Assert.True(INI.IsHomeBaseFilterMode);
        }

        [Fact]
        public void MissingProPrdShowsTheErrorDialog()
        {
            File.Delete(ProPrd);
            bool shown = false;
            // The error dialog is shown during the property read and holds it until closed. A
            // WinForms timer, which ticks in that dialog's message loop, closes the first open
            // form and records that it appeared.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms)
                {
                    shown = true;
                    dialog.Close();
                    break;
                }
            };
            timer.Start();

            string currentYear = INI.CurrentYearINI;

            timer.Stop();
            Assert.True(shown);
            // Once the dialog is closed, the missing product file yields a null path.
            Assert.Null(currentYear);
        }

        [Theory]
        [InlineData("ProSeries", "[VSKU1]\nF55=VF0\n", true)]
        [InlineData("ProSimple", "[VSKU2]\nF26=VF0\n", true)]
        [InlineData("ProSimple", "[VSKU1]\nF55=VF0\n", false)]
        [InlineData("ProSeries", "[VSKU1]\nF55=VF1\n", false)]
        [InlineData("ProWin", "[VSKU1]\nF55=VF0\n", false)]
        public void FeatureIsEnabledByTheFlavorsEntryInProPrdList(string id, string proPrdList, bool enabled)
        {
            WriteProPrd(id);
            File.WriteAllText(ProPrdList, proPrdList);

            Assert.Equal(enabled, new ProPrdListINI().IsFeatureEnabled(ProPrdListFeatures.IsLctEnabled));
        }
    }
}
