/*
 * Keeps the project's matrix item or both items, or asks. Unlike the paste version, its second
 * choice keeps both rather than creating or merging.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum UpdateMatrixItemOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Matrix Item")]
        KeepProject,
        [Description("Keep both Matrix Items")]
        KeepBoth
    }
}
