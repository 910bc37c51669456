/*
 * Declares a calculator that maps Guid keys to decimal quantities for one cost estimate line
 * within a cost estimate. Beside it is a context that holds the line results, markups, a set of
 * Guids for each Guid, the parent quantities and the line id.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.MarkupResourceQuantities
{
    public interface IMarkupResourceQuantitiesCalculator : IAmACodeAllocationCalculatorDependency
    {
        /// <summary>
        /// Both parent quantities default to 1.0M and parentMarkups defaults to null, so a caller
        /// with no parent values can leave all three out.
        /// </summary>
        Dictionary<Guid, decimal> GetQuantities(ICodeSetCostEstimateCalculationResultCalculatorContext costEstimateContext, ICodeSetCostEstimateLineCalculatorContext costEstimateLineContext, decimal parentLineQuantity = 1.0M, decimal parentBaseQuantity = 1.0M, IEnumerable<KeyValuePair<Guid, decimal>> parentMarkups = null);
    }

    public interface IMarkupResourceQuantitiesCalculatorContext
    {
        System.Collections.Generic.IList<ICostEstimateLineCalculationResult> CostEstimateLineCalculationResults { get; }
        System.Collections.Generic.Dictionary<System.Guid, decimal> Markups { get; }
        /// <summary>
        /// Maps each Guid to a HashSet of Guids, so adding an id that is already present leaves the
        /// set unchanged.
        /// </summary>
        System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.HashSet<System.Guid>> AccountedFor { get; }
        decimal ParentLineQuantity { get; }
        decimal ParentBaseQuantity { get; }
        Guid CostEstimateLineId { get; }
    }
}
