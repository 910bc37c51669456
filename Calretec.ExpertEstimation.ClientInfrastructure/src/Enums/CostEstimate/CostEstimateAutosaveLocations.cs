/*
 * Where cost estimate autosaves go: a temporary file or the project, each with a display label.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.CostEstimate
{
    public enum CostEstimateAutosaveLocations
    {
        [Description("Temporary File")]
        Temporary,
        [Description("Project")]
        Project
    }
}
