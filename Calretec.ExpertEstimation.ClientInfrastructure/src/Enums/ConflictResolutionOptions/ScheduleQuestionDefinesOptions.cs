/*
 * The schedule question counterpart: ask, or fall back to the default value, with AlwaysAsk as 0.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum ScheduleQuestionDefinesOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Use default value")]
        UseDefault
    }
}
