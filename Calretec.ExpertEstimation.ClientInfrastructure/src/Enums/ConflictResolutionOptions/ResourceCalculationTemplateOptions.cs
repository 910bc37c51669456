/*
 * Keeps the project's resource calculation templates or both sets when pasted templates conflict,
 * or asks. There is no choice that keeps only the donor's.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum ResourceCalculationTemplateOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Templates")]
        KeepProjectTemplates,
        [Description("Keep both Templates")]
        KeepBothTemplates
    }
}
