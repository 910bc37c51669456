/*
 * Metadata giving the calculation mode a cost estimate conversion starts from and the mode it ends
 * in.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Features.EstimateConversion
{
    public interface IEstimateModeConversionMetadata
    {
        CostEstimateCalculationMode FromMode { get; }
        CostEstimateCalculationMode ToMode { get; }
    }
}
