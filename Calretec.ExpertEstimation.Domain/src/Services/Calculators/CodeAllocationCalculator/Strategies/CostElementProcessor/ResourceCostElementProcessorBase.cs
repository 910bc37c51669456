/*
 * Wraps resource processing so that the resource's code set allocations are pushed onto the item's
 * allocation stack while a subclass does its work, and are then removed. ShouldProcess and
 * ProcessResourceInternal are left to subclasses.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public abstract class ResourceCostElementProcessorBase : IResourceCostElementProcessorBase
    {
        public abstract bool ShouldProcess(ICodeSetResourceCalculatorContext resourceContext);
        protected abstract void ProcessResourceInternal(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetResourceCalculatorContext resourceContext);

        public void Process(ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceCalculatorContext resourceContext)
        {
            // A null resource context is rejected with an ExpertEstimationException before its
            // Resource is read.
            if (resourceContext == null)
                throw new ExpertEstimationException("Resource Context was null.");

            var codeSetResourceUsageAllocations =
                context.AllocationsContext.GetResourceAllocations(resourceContext.Resource.Id);

            // The boolean from PushAllocations decides the later Pop, so Pop happens only after a
            // push that returned true, and the stack is left as this method found it.
            var result = itemContext.AllocationStack.PushAllocations(codeSetResourceUsageAllocations);

            ProcessResourceInternal(context, itemContext, resourceContext);

            if (result)
                itemContext.AllocationStack.Pop();
        }
    }
}
