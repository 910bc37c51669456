/*
 * Two choices for resource question defines: ask, or use the default value without asking.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum ResourceQuestionDefinesOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Use default value")]
        UseDefault
    }
}
