/*
 * Declares the builder that assembles the calculation context for one cost estimate line inside a
 * matrix template cost estimate, chaining the usage, schedule item, parent matrix item and cost
 * estimate contexts.
 */
using Autofac;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public interface ICodeSetMatrixTemplateCostEstimateLineCalculatorContextBuilder :
        ICodeSetCalculatorContextBuilder
    {
        /// <summary>
        /// Takes the enclosing contexts before the line and its calculation result, so all of them
        /// must already be built. It returns the general line context type, which the matrix item
        /// line processor accepts as its last argument.
        /// </summary>
        ICodeSetCostEstimateLineCalculatorContext Build(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetMatrixItemCalculatorContext parentMatrixTemplateContext,
            ICodeSetMatrixTemplateCostEstimateCalculatorContext costEstimateContext,
            ICostEstimateLine costEstimateLine,
            ICostEstimateLineCalculationResult costEstimateLineCalculationResult);
    };
}
