/*
 * Chooses between keeping the project's matrix templates or both sets when a paste brings
 * conflicting ones; asking is value 0.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum MatrixTemplateOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Matrix Templates")]
        KeepProject,
        [Description("Keep both Matrix Templates")]
        KeepBoth
    }
}
