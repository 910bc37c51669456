/*
 * Processes one matrix item when it has a cost estimate calculation result. It pushes the
 * clarification code allocations for the item's matrix and template onto the schedule item's
 * allocation stack, then builds a matrix template cost estimate context. That context goes to the
 * matrix cost estimate processor, and afterwards the stack is popped. The push and pop bracket the
 * processing so every line handled below sees those allocations, and the pop runs only when the
 * push reported adding something.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public class MatrixItemCostElementProcessor : IMatrixItemCostElementProcessor
    {
        private readonly IMatrixItemCostEstimateCostElementProcessor _matrixItemCostEstimateCostElementProcessor;
        private readonly ICodeSetMatrixTemplateCostEstimateCalculatorContextBuilder _codeSetMatrixTemplateCostEstimateCalculatorContextBuilder;

        public MatrixItemCostElementProcessor(IMatrixItemCostEstimateCostElementProcessor matrixItemCostEstimateCostElementProcessor,
            ICodeSetMatrixTemplateCostEstimateCalculatorContextBuilder codeSetMatrixTemplateCostEstimateCalculatorContextBuilder)
        {
            _matrixItemCostEstimateCostElementProcessor = matrixItemCostEstimateCostElementProcessor;
            _codeSetMatrixTemplateCostEstimateCalculatorContextBuilder = codeSetMatrixTemplateCostEstimateCalculatorContextBuilder;
        }

        public void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetMatrixItemCalculatorContext matrixItemContext)
        {
            // A null matrix item context throws; an item without a cost estimate result returns
            // before anything is pushed, so no pop is owed.
            if (matrixItemContext == null)
            {
                throw new ExpertEstimationException("Matrix Item Context was null.");
            }

            //process all awarded matrix item cost estimates
            if (matrixItemContext.MatrixItemCalculationResult.CostEstimateCalculationResult == null)
            {
                return;
            }

            //resolve the applicable clarification code allocations for a matrix item and push them onto the allocation stack as needed
            var allocations = context.AllocationsContext.GetMatrixTemplateAllocations(
                matrixItemContext.MatrixItem.MatrixId, matrixItemContext.MatrixItem.MatrixCostEstimateTemplateId);

            // Must happen before the context is built and the lines are processed; the returned
            // flag records whether a pop is needed afterwards.
            var pushedAny = itemContext.AllocationStack.PushAllocations(allocations);

            //build cost estimate context from the calculator context
            var costEstimateContext = _codeSetMatrixTemplateCostEstimateCalculatorContextBuilder.Build(context,
                itemContext, matrixItemContext);

            _matrixItemCostEstimateCostElementProcessor.Process(context, itemContext, costEstimateContext, matrixItemContext);

            //pop any pushed clarification code from the allocation stack
            if (pushedAny)
            {
                // Popping when nothing was pushed would remove an entry that this call did not
                // add.
                itemContext.AllocationStack.Pop();
            }
        }
    }
}
