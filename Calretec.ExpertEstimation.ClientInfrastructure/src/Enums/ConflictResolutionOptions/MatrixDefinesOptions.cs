/*
 * Keeps the project's matrix defines or both sets, or asks. As in the other enums here, AlwaysAsk
 * is value 0 and the default.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum MatrixDefinesOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Matrix Defines")]
        KeepProject,
        [Description("Keep both Matrix Defines")]
        KeepBoth
    }
}
