/*
 * On paste, keeps the project's matrix item or creates a new one or merges into an existing one,
 * or asks. AlwaysAsk is the default 0.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum PasteMatrixItemOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Matrix Item")]
        KeepProject,
        [Description("Create new/merge existing")]
        CreateMerge
    }
}
