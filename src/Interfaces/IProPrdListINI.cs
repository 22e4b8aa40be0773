/*
 * Reports whether a feature is enabled for the running product flavor, using the product list INI.
 */
using Intuit.Applications.ProSeries.UtilsIni.Enums;

namespace Intuit.Applications.ProSeries.UtilsIni.Interfaces
{
    public interface IProPrdListINI
    {
        bool IsFeatureEnabled(ProPrdListFeatures eFeature);
    }
}
