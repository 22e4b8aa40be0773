/*
 * Prints a sample of settings read through INI from the current-year INI file beside the running
 * program. It then raises a stored counter and round-trips an encrypted entry through INIAccess
 * against that same file.
 */
using System;
using Intuit.Applications.ProSeries.UtilsIni.Enums;

namespace Intuit.Applications.ProSeries.UtilsIni.Example
{
    // Plays the tax program: the product files beside this program are the ones INI reads.
    public static class Program
    {
        public static void Main()
        {
            Console.WriteLine("Flavor: {0}", INI.Flavor);
            Console.WriteLine("CurrentYearINI: {0}", INI.CurrentYearINI);
            Console.WriteLine("Admin: {0}", INI.Admin);
            Console.WriteLine("WorkStationName: {0}", INI.WorkStationName);
            Console.WriteLine("EFileIniPath: {0}", INI.EFileIniPath);

            // The setter writes back to the file, so each run leaves the stored count one higher
            // than the last.
            INI.HardwareCollected = INI.HardwareCollected + 1;
            Console.WriteLine("HardwareCollected, written and read back: {0}", INI.HardwareCollected);

            Console.WriteLine("IsLctEnabled: {0}", new ProPrdListINI().IsFeatureEnabled(ProPrdListFeatures.IsLctEnabled));
            // Falls back to "none" when the OnLine section has no such key.
            Console.WriteLine("EventBusUrl: {0}", new PSURLReader(INI.CurrentYearINI).GetURL("EventBusUrl", "none"));

            var access = new INIAccess(INI.CurrentYearINI);
            // Both flags are true, so the section name and the value are stored encrypted;
            // ReadValue decrypts them, so the printed value matches the one set here.
            var entry = new INIEntry("Account", "Token", true, true, false) { Value = "s3cret" };
            access.WriteValue(entry);
            Console.WriteLine("Obfuscated entry, read back: {0}", access.ReadValue(entry));
        }
    }
}
