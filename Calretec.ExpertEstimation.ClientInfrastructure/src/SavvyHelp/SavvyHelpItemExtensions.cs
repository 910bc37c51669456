using System.Reflection;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;

/// <summary>
/// Reads the help topic number of a help item's target.
/// </summary>
public static class SavvyHelpItemExtensions
{
    public static int GetSavvyHelpTargetId(this ISavvyHelpItem item) => item.Target.GetSavvyHelpTargetId();

    /// <summary>
    /// Zero when the member carries no SavvyHelpTargetId.
    /// </summary>
    public static int GetSavvyHelpTargetId(this SavvyHelpTarget target)
    {
        var field = typeof(SavvyHelpTarget).GetField(target.ToString());
        return field?.GetCustomAttribute<SavvyHelpTargetIdAttribute>()?.Id ?? 0;
    }
}
