/*
 * Decides whether code set allocations come with a paste or are dropped, or asks the user. Each
 * Description attribute gives its value a readable label.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum CodeAllocationsOptions
    {
        [Description("Always Ask")]
        AlwaysAsk,
        [Description("Include Code Set Allocations")]
        Include,
        [Description("Ignore Code Set Allocations")]
        Ignore
    }
}
