/*
 * Whether an estimate represents a total (0) or a rate (1).
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum EstimateRepresents
    {
        [Description("Represents Total")] Total =0,
        [Description("Represents Rate")] Rate
    }
}
