/*
 * Keeps the project's metrics or both sets when pasted metrics conflict, or asks the user each
 * time.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum MetricsOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Metrics")]
        KeepProject,
        [Description("Keep both Metrics")]
        KeepBoth
    }
}
