/*
 * Keeps the project's or the donor's resources, or asks. Unlike PasteResourcesOptions it has no
 * keep-both choice, so it has only three values.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum UpdateResourceOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Resources")]
        KeepProject,
        [Description("Keep donor Resources")]
        KeepDonor
    }
}
