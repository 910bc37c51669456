/*
 * Builds a matrix template's cost estimate context from the run context, the schedule item context
 * and a matrix item context, so a matrix item context has to be built first.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    using Context;
    using CodeAllocationCalculator.Calculators;

    public interface ICodeSetMatrixTemplateCostEstimateCalculatorContextBuilder : ICodeSetCalculatorContextBuilder, IAmACodeAllocationCalculatorDependency
    {
        ICodeSetMatrixTemplateCostEstimateCalculatorContext Build(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetMatrixItemCalculatorContext matrixItemTemplateContext);
    }
}
