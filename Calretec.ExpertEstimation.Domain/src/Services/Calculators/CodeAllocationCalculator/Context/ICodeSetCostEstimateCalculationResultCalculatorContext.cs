/*
 * Exposes a cost estimate, its calculation result and a sequence of factories that produce
 * per-line contexts.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Interfaces;

    public interface ICodeSetCostEstimateCalculationResultCalculatorContext
    {
        ICostEstimateCalculationResult CostEstimateCalculationResult { get; }
        ICostEstimate CostEstimate { get; }
        /// <summary>
        /// Each element is a Func, so a line context is created only when its delegate is invoked;
        /// enumerating the sequence alone creates none.
        /// </summary>
        IEnumerable<Func<ICodeSetCostEstimateLineCalculatorContext>> CostEstimateLineContexts { get; }
    }
}
