/*
 * Resource conflicts on paste are settled by keeping the project's resources, the donor's, or
 * both, or by asking. It is one of the four-choice enums.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum PasteResourcesOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Resources")]
        KeepProject,
        [Description("Keep donor Resources")]
        KeepDonor,
        [Description("Keep both Resources")]
        KeepBoth
    }
}
