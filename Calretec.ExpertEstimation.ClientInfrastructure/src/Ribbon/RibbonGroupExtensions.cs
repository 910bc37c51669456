/*
 * Reports false only when the location is a RibbonLocations.DebugTab.DefaultGroup or a subclass of
 * it, and true otherwise.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

public static class RibbonGroupExtensions
{
    public static bool IsEnabledInThisEnvironment(this IHaveRibbonGroup @this)
    {
        return !(@this.RibbonLocation is RibbonLocations.DebugTab.DefaultGroup);
    }
}
