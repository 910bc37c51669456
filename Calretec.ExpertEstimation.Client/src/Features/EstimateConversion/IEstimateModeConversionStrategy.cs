using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.Features.EstimateConversion
{
    /// <summary>
    /// Strategy pattern for handling conversion logic from a specific Estimate Object into CE Lines.
    /// </summary>
    public interface IEstimateModeConversionStrategy
    {
        /// <summary>
        /// Applies this strategy's conversion to the line using its calculation result;
        /// conversionFactor may be null.
        /// </summary>
        void Execute(ICostEstimateLine line, ICostEstimateLineCalculationResult lineResult, decimal? conversionFactor);
    }
}
