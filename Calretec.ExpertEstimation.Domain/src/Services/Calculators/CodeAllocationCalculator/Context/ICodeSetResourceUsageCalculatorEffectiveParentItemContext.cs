namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
    using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;

    /// <summary>
    /// Carries a parent item's model, spread and usage down to child items that have no costs of
    /// their own.
    /// </summary>
    public interface ICodeSetResourceUsageCalculatorEffectiveParentItemContext
    {
        /// <summary>
        /// Used when calculating sub-items without its own costs. E.g. a cost schedule item with child cost schedule itemns, but no allocations.        
        /// </summary>
        ICostScheduleItemCalculationModel EffectiveParentItemCalculationModel { get; set; }

        /// <summary>
        /// Used when calculating sub-items without its own costs. E.g. a cost schedule item with child cost schedule itemns, but no allocations.
        /// </summary>
        ICostScheduleItemSpreadResultCalculationModel EffectiveParentItemSpreadResult { get; set; }

        /// <summary>
        /// Used when cost schedule items with fixed costs that that don't specify a child item plan resource and has children that do. Fixed costs
        /// are often applied to specific items in the child item plans, so the resource usage of the orignal item must be recorded and used in the calc.
        /// </summary>
        ResourceUsage ChildItemResourceUsage { get; set; }

    }
}
