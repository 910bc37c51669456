/*
 * Keeps the project's take off sets or both sets when they conflict, or asks the user each time.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum TakeOffSetsOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Take Off Sets")]
        KeepProject,
        [Description("Keep both Take Off Sets")]
        KeepBoth
    }
}
