/*
 * Keeps the project's global defines or both sets, or asks. No value keeps only the pasted
 * defines.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum GlobalDefinesOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Global Defines")]
        KeepProjectGlobalDefines,
        [Description("Keep both Global Defines")]
        KeepBothGlobalDefines
    }
}
