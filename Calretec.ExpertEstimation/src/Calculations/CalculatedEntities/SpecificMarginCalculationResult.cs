using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.CalculatedEntities
{
    /// <summary>
    /// The margin of one schedule item whose margin settings override or add to the project's.
    /// </summary>
    public class SpecificMarginCalculationResult : ISpecificMarginCalculationResult
    {
        public SpecificMarginCalculationResult(ApplyMarginToItemType applyToItemType, decimal marginTotal)
        {
            ApplyToItemType = applyToItemType;
            MarginTotal = marginTotal;
        }

        public ApplyMarginToItemType ApplyToItemType { get; }

        public decimal MarginTotal { get; }
    }
}
