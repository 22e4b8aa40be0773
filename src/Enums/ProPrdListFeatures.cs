/*
 * Names the features whose on or off state ProPrdListINI looks up for each product flavor.
 */
namespace Intuit.Applications.ProSeries.UtilsIni.Enums
{
    public enum ProPrdListFeatures : ushort
    {
        IsLctEnabled
    }
}
