/*
 * Decides whether a licensed feature is enabled by looking it up in the product list INI.
 * IsFeatureEnabled first resolves the file path and then asks INI.Flavor for the product variant.
 * It picks section VSKU1 for Core or VSKU2 for Basic and maps the feature to an entry name through
 * that variant's table. It then compares the stored text with "VF" followed by the feature's
 * numeric value. Any exception along this path makes the answer false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Intuit.Applications.ProSeries.UtilsIni.Enums;
using Intuit.Applications.ProSeries.UtilsIni.Interfaces;

namespace Intuit.Applications.ProSeries.UtilsIni
{
    public class ProPrdListINI : IProPrdListINI
    {
        /// <summary>
        /// Static state shared by all instances: the resolved file path and the two feature tables.
        /// Each is filled once, and nothing here clears it.
        /// </summary>
        private static string _ProPrdListIniPath;
        private static Dictionary<ProPrdListFeatures, String> _CoreFeaturePairList;
        private static Dictionary<ProPrdListFeatures, String> _BasicFeaturePairList;
        private readonly IWinINI _WinINI;

        /// <summary>
        /// Builds the shared feature tables if an earlier instance has not. Each instance gets its
        /// own WinINI reader.
        /// </summary>
        public ProPrdListINI()
        {
            _WinINI = new WinINI();
            InitializeFeatureLists();
        }

        /// <summary>
        /// IsFeatureEnabled()
        /// Looks in ProPrdList.ini and determines if the specified feature
        /// is enabled for this instance of the product
        /// </summary>
        /// <param name="eFeature">one of the features in the Features Enum</param>
        /// <returns>true if the feature is enabled, otherwise false</returns>
        public bool IsFeatureEnabled(ProPrdListFeatures eFeature)
        {
            try
            {
                SetProPrdListIniPath();

                // Example: a feature whose enum value is 7 counts as enabled only when its entry
                // reads exactly "VF7". "VF07", a blank entry or any other text gives false.
                if (GetProPrdListINIValue(eFeature).Equals(string.Concat("VF", (ushort)eFeature)))
                { return true; }
            }
            catch (Exception)
            {
                // This happens if the necessary path(s) can't be located. 
            }

            return false;
        }

        private void InitializeFeatureLists()
        {
            PopulateCoreFeaturePairList();
            PopulateBasicFeaturePairList();
        }

        /// <summary>
        /// Core reads the IsLctEnabled feature from entry F55; Basic reads it from F26 below.
        /// </summary>
        private void PopulateCoreFeaturePairList()
        {
            if (_CoreFeaturePairList == null)
            {
                _CoreFeaturePairList = new Dictionary<ProPrdListFeatures, string>();

                if (_CoreFeaturePairList == null)
                { throw new InsufficientMemoryException(); }

                _CoreFeaturePairList.Add(ProPrdListFeatures.IsLctEnabled, "F55");
            }
        }

        private void PopulateBasicFeaturePairList()
        {
            if (_BasicFeaturePairList == null)
            {
                _BasicFeaturePairList = new Dictionary<ProPrdListFeatures, string>();

                if (_BasicFeaturePairList == null)
                { throw new InsufficientMemoryException(); }

                _BasicFeaturePairList.Add(ProPrdListFeatures.IsLctEnabled, "F26");
            }
        }

        /// <summary>
        /// Caches INI.CYProPrdListINI once it is non-null. A null result throws, which
        /// IsFeatureEnabled turns into false, and the next call tries to resolve it again.
        /// </summary>
        private void SetProPrdListIniPath()
        {
            if (_ProPrdListIniPath == null)
            { _ProPrdListIniPath = INI.CYProPrdListINI; }

            if (_ProPrdListIniPath == null)
            { throw new FileNotFoundException(); }
        }

        private string GetProPrdListINIValue(ProPrdListFeatures eFeature)
        {
            string iniSection;
            string iniEntry;
            GetINISectionAndEntryValues(eFeature, out iniSection, out iniEntry);

            return _WinINI.GetString(iniSection, iniEntry, "", INI.kMaxStringLength, _ProPrdListIniPath);
        }

        private void GetINISectionAndEntryValues(ProPrdListFeatures eFeature, out string iniSection, out string iniEntry)
        {
            INI.ProSeriesFlavor eFlavor = GetProSeriesFlavor();
            iniSection = GetINISection(eFlavor);
            iniEntry = GetINIEntry(eFlavor, eFeature);
        }

        /// <summary>
        /// Unknown, from a missing or unrecognised SKU ID, throws so that the lookup stops before a
        /// section is chosen.
        /// </summary>
        private INI.ProSeriesFlavor GetProSeriesFlavor()
        {
            INI.ProSeriesFlavor eFlavor = INI.Flavor;

            if (INI.ProSeriesFlavor.Unknown == eFlavor)
            { throw new FileNotFoundException(); }

            return eFlavor;
        }

        private string GetINISection(INI.ProSeriesFlavor eFlavor)
        {
            string iniSection;

            // Any flavor other than Core or Basic throws, and IsFeatureEnabled turns that into
            // false.
            switch (eFlavor)
            {
                case INI.ProSeriesFlavor.Core:
                    {
                        iniSection = "VSKU1";
                        break;
                    }
                case INI.ProSeriesFlavor.Basic:
                    {
                        iniSection = "VSKU2";
                        break;
                    }
                default:
                    {
                        throw new NotImplementedException();
                    }
            }

            return iniSection;
        }

        private string GetINIEntry(INI.ProSeriesFlavor eFlavor, ProPrdListFeatures eFeature)
        {
            string iniEntry;

            switch (eFlavor)
            {
                case INI.ProSeriesFlavor.Core:
                    {
                        iniEntry = GetINIEntryFromCoreFeaturePairList(eFeature);
                        break;
                    }
                case INI.ProSeriesFlavor.Basic:
                    {
                        iniEntry = GetINIEntryFromBasicFeaturePairList(eFeature);
                        break;
                    }
                default:
                    {
                        throw new NotImplementedException();
                    }
            }

            return iniEntry;
        }

        /// <summary>
        /// Features absent from the Core table map to entry "F0". They count as enabled only if F0
        /// holds the matching "VF" text.
        /// </summary>
        private string GetINIEntryFromCoreFeaturePairList(ProPrdListFeatures eFeature)
        {
            string iniEntry;

            if (!_CoreFeaturePairList.TryGetValue(eFeature, out iniEntry))
            {
                iniEntry = "F0";
            }

            return iniEntry;
        }

        /// <summary>
        /// Same fallback to "F0" as the Core lookup, using the Basic table.
        /// </summary>
        private string GetINIEntryFromBasicFeaturePairList(ProPrdListFeatures eFeature)
        {
            string iniEntry;

            if (!_BasicFeaturePairList.TryGetValue(eFeature, out iniEntry))
            {
                iniEntry = "F0";
            }

            return iniEntry;
        }
    }
}
