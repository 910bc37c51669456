/*
 * Settles a cost estimate mode clash on paste by converting either the pasted lines or the cost
 * estimate, or by asking the user.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum CostEstimateModeOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Convert the pasted lines")]
        ConvertPastedLines,
        [Description("Convert the Cost Estimate")]
        ConvertCostEstimate
    }
}
